/*
 * Signs the UTF-8 bytes of the typed text as attached PKCS#7 with the certificate and key from a
 * chosen PKCS#12 file, and shows the encoded signature as base64. Browse only fills the path box;
 * each signing reads the path and password again.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Security.Cryptography.Pkcs;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Windows.Forms;

namespace ClientInspector
{
    /// <summary>
    /// Signs the entered data as PKCS#7 (SignedCms) with a PKCS#12 signing-certificate file and
    /// shows the result in base64.
    /// </summary>
    public partial class P7SignDialog : Form
    {
        public P7SignDialog()
        {
            InitializeComponent();
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                txtFile.Text = openFileDialog1.FileName;
            }
        }

        private void btnSign_Click(object sender, EventArgs e)
        {
            // Empty text stops here, before any file is opened.
            if (string.IsNullOrEmpty(txtData.Text))
            {
                MessageBox.Show("請輸入簽章資料", "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            try
            {
                // A wrong password or unreadable file throws here and is handled by the catch
                // below.
                X509Certificate2 cert = new X509Certificate2(txtFile.Text, txtPassword.Text);
                SignedCms cms = new SignedCms(new ContentInfo(Encoding.UTF8.GetBytes(txtData.Text)));
                cms.ComputeSignature(new CmsSigner(cert));
                txtResult.Text = Convert.ToBase64String(cms.Encode());
            }
            catch (Exception ex) when (ex is CryptographicException || ex is IOException || ex is ArgumentException)
            {
                // Clearing the result keeps an earlier signature from staying on screen after a
                // failed attempt.
                txtResult.Text = "";
                MessageBox.Show("無法讀取簽章憑證或密碼錯誤", "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
