using System.Windows.Forms;

namespace ClientInspector
{
    /// <summary>
    /// Asks for the key length and usage of a new key pair.
    /// </summary>
    public partial class KeyPairDialog : Form
    {
        public KeyPairDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The chosen key length in bits, or -1 when none is chosen.
        /// </summary>
        public int Length
        {
            get { return cboLength.SelectedItem == null ? -1 : int.Parse(cboLength.SelectedItem.ToString()); }
        }

        /// <summary>
        /// The chosen usage: 0 signature, 1 encryption, or -1 when none is chosen.
        /// </summary>
        public int Flag
        {
            get { return cboUsage.SelectedIndex; }
        }
    }
}
