/*
 * Collects a PIN in a masked text box; OK and Cancel close the dialog with matching results.
 */
using System.Windows.Forms;

namespace ClientInspector
{
    /// <summary>
    /// Asks for the token's PIN.
    /// </summary>
    public partial class LoginDialog : Form
    {
        public LoginDialog()
        {
            InitializeComponent();
        }

        public string PINCode
        {
            get { return txtPIN.Text; }
            set { txtPIN.Text = value; }
        }
    }
}
