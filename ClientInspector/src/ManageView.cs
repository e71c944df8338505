/*
 * Lets the user pick a reader, load the PKCS#11 library listed for it through the AX2P11 COM
 * wrapper, log in with a PIN, and then browse key containers and certificates, change the PIN,
 * write a certificate file, generate a key pair or initialize the token. Reader discovery runs on
 * the BackgroundWorker: getReaders fills _readers off the UI thread, and bw_RunWorkerCompleted
 * copies its keys into the combo box. Connecting loads the library into _atl, opens a session on
 * the reader's slot and verifies the PIN; the later token actions in this class all go through
 * that _atl and the PIN held in _oldPIN. connect(bool) switches the controls between the
 * disconnected and connected layouts, and showCert rebuilds the tree after each change to the
 * token.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.IO;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using System.Windows.Forms;

using Infralution.Localization;

using ActiveX2PKCS11Lib;

using ClientInspector.Common;
using ClientInspector.Properties;

namespace ClientInspector
{
    public partial class ManageView : UserControl
    {
        /// <summary>
        /// Describes where a reader's token lives: the library type, the library file path handed
        /// to InitPKCS11, and the slot ID handed to OpenSession.
        /// </summary>
        public struct Slot
        {
            public PKCSType Type;
            public string PKCS11;
            /// <summary>
            /// Set to -1 on disconnect to mark that no slot is open.
            /// </summary>
            public int ID;
        }

        string eTokenPath;
        /// <summary>
        /// A value copy of the chosen _readers entry, since Slot is a struct, so changing its ID
        /// never alters the dictionary.
        /// </summary>
        Slot _openedSlot;

        /// <summary>
        /// Root node of the tree, using image 2; showCert hangs one child per container under it.
        /// </summary>
        TreeNode _card;
        /// <summary>
        /// Owns the loaded PKCS#11 library while a token is open. It is freed on disconnect, on the
        /// next connect or on handle destruction.
        /// </summary>
        AX2P11 _atl;
        /// <summary>
        /// The PIN that last passed VerifyPIN or ChangePIN; ChangePIN needs it as the current PIN.
        /// </summary>
        string _oldPIN;
        /// <summary>
        /// Reader name to slot. It is written on the worker thread and read in RunWorkerCompleted
        /// and btnConnect_Click, and stays null until the first scan assigns it.
        /// </summary>
        Dictionary<string, Slot> _readers;

        public ManageView()
        {
            InitializeComponent();

            // Frees the loaded library when the control's window goes away, even if Disconnect was
            // never pressed.
            this.HandleDestroyed += new EventHandler(ManageView_HandleDestroyed);
        }

        void ManageView_HandleDestroyed(object sender, EventArgs e)
        {
            if (_atl != null)
            {
                _atl.FreePKCS11();
                _atl = null;
            }
        }

        #region Connect

        /// <summary>
        /// Each step runs only if the one before returned 0: load the library, open a session, then
        /// keep asking for a PIN until it verifies or the dialog is closed without OK. When any
        /// step fails or the login is cancelled, the UI stays disconnected while _atl stays loaded.
        /// </summary>
        void btnConnect_Click(object sender, EventArgs e)
        {
            if (cboReader.SelectedItem == null)
            {
                return;
            }
            string reader = cboReader.SelectedItem.ToString();
            // Combo items come only from _readers keys, so this lookup finds a match as long as
            // the list has not been refilled since.
            _openedSlot = _readers[reader];

            // A library left loaded by a cancelled or failed connect is freed before it is replaced.
            if (_atl != null)
            {
                _atl.FreePKCS11();
            }
            _atl = new AX2P11Class();
            int ret = _atl.InitPKCS11(_openedSlot.PKCS11);
            if (ret == 0)
            {
                // Combines the read-write and serial session flags into one int mask for
                // OpenSession.
                int session = (int)(CKC_Flags.CRYPTOKI_F_RW_SESSION | CKC_Flags.CRYPTOKI_F_SERIAL_SESSION);
                ret = _atl.OpenSession(_openedSlot.ID, session);
                if (ret == 0)
                {
                    LoginDialog login = new LoginDialog();
                    // A wrong PIN shows an error, clears the field and shows the dialog again. The
                    // order after success matters: the layout is switched first, then the tree is
                    // filled, then the PIN check runs.
                    while (login.ShowDialog() == DialogResult.OK)
                    {
                        _oldPIN = login.PINCode;
                        ret = _atl.VerifyPIN(_oldPIN);
                        if (ret == 0)
                        {
                            connect(true);
                            checkFunction(_openedSlot.Type);
                            showCert();
                            checkPassword(_oldPIN);
                            break;
                        }
                        MessageBox.Show("PIN碼不正確", "", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        login.PINCode = "";
                    }
                    login.Close();
                    login.Dispose();
                }
            }
        }

        /// <summary>
        /// Offers to jump to the PIN tab only when the PIN used to log in equals this fixed
        /// literal; any other PIN does nothing.
        /// </summary>
        void checkPassword(string _oldPIN)
        {
            if (_oldPIN == "1234567890")
            {
                if (MessageBox.Show("請變更預設密碼", "", MessageBoxButtons.OKCancel, MessageBoxIcon.Information) == DialogResult.OK)
                {
                    tabControl1.SelectedTab = tabPIN;
                }
            }
        }

        /// <summary>
        /// ListObject returns a two-dimensional array with one row per container. Column 0 is the
        /// name as hex text, 1 and 2 are the private and public key sizes, 3 is the certificate
        /// bytes and 4 the certificate name. If the call returns nonzero, only the root node is
        /// shown.
        /// </summary>
        void showCert()
        {
            Application.UseWaitCursor = true;
            Application.DoEvents();
            treeCert.Nodes.Clear();

            _card = new TreeNode(Resources.Token);
            _card.ImageIndex = _card.SelectedImageIndex = 2;
            treeCert.Nodes.Add(_card);

            object obj = null;
            int ret = _atl.ListObject(ref obj);
            if (ret == 0)
            {
                object[,] data = (object[,])obj;
                for (int i = 0; i < data.GetLength(0); i++)
                {
                    string cn = data[i, 0] as string;
                    // The hex name is turned into bytes and read as ASCII text for the node label.
                    cn = Utility.Bytes2ASCII(Utility.Hex2Bytes(cn));
                    TreeNode node = _card.Nodes.Add("container" + i, cn, 3, 3);

                    byte[] cert = (byte[])data[i, 3];
                    // A certificate node is added only when column 3 holds a nonempty byte array;
                    // key nodes are always added.
                    if (cert != null && cert.Length > 0)
                    {
                        node.Nodes.Add("name" + i, data[i, 4] as string, 4, 4);
                    }

                    // For example, 2048 in column 2 gives "Public Key (RSA 2048 bit)". Node keys
                    // carry the row index so each container's children stay distinct.
                    node.Nodes.Add("public" + i, string.Format("Public Key (RSA {0} bit)", data[i, 2]), 5, 5);
                    node.Nodes.Add("private" + i, string.Format("Private Key (RSA {0} bit)", data[i, 1]), 5, 5);
                }
            }
            treeCert.ExpandAll();
            Application.UseWaitCursor = false;
            Cursor.Current = Cursors.Default;
        }

        #endregion

        #region Apply

        /// <summary>
        /// The status panel replaces the input panel while applyCert runs. Only on success are the
        /// inputs re-enabled and the user sent back to the certificate tab with a fresh tree.
        /// </summary>
        void btnApply_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("是否進行憑證申請", "載具管理", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                panelApply.Enabled = false;
                panelApplyStatus.Visible = true;
                if (applyCert())
                {
                    panelApply.Enabled = true;
                    panelApplyStatus.Visible = false;
                    if (MessageBox.Show("憑證申請完成", "載具管理", MessageBoxButtons.OK, MessageBoxIcon.Information) == DialogResult.OK)
                    {
                        tabControl1.SelectedIndex = 0;
                        showCert();
                    }
                }
            }
        }

        /// <summary>
        /// Steps run in order and stop at the first false, because &amp;&amp; short-circuits.
        /// </summary>
        bool applyCert()
        {
            bool ret = false;
            pgbApply.Value = 0;
            Cursor.Current = Cursors.WaitCursor;
            // Along with the calls inside sendRequest and genP10, these steps make five
            // PerformStep calls; with the designer's Step of 20 that adds 100 to the progress bar.
            if (connectCA() && genP10() && sendRequest())
            {
                ret = true;
            }
            Cursor.Current = Cursors.Default;
            return ret;
        }

        bool sendRequest()
        {
            lblMessage.Text = "申請憑證...";
            Application.DoEvents();
            Thread.Sleep(1000);
            pgbApply.PerformStep();
            lblMessage.Text = "儲存憑證...";
            Application.DoEvents();
            Thread.Sleep(1000);
            pgbApply.PerformStep();
            return true;
        }

        bool genP10()
        {
            lblMessage.Text = "產生金鑰對...";
            Application.DoEvents();
            Thread.Sleep(1000);
            pgbApply.PerformStep();
            lblMessage.Text = "產生憑證申請檔...";
            Application.DoEvents();
            Thread.Sleep(1000);
            pgbApply.PerformStep();
            return true;
        }

        bool connectCA()
        {
            lblMessage.Text = "RA伺服器連線測試...";
            Application.DoEvents();
            Thread.Sleep(1000);
            pgbApply.PerformStep();
            return true;
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// With the combo still empty, connect(false) leaves Connect disabled until a reader scan
        /// fills the list.
        /// </summary>
        private void ManageView_Load(object sender, EventArgs e)
        {
            connect(false);

            // The apply page is taken out of the tab control, so btnApply cannot be reached from
            // the tabs.
            tabControl1.TabPages.Remove(tabApply);

            openFileDialog1.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);

            // Handlers are attached here, so the scan started by btnReader_Click relies on Load
            // having run first.
            bw.DoWork += new DoWorkEventHandler(getReaders);
            bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bw_RunWorkerCompleted);
        }

        /// <summary>
        /// Runs on the UI thread. Selects the first reader when any exist; otherwise, or when the
        /// scan failed, Connect stays disabled.
        /// </summary>
        void bw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            cboReader.Items.Clear();
            if (e.Error == null && _readers.Count > 0)
            {
                foreach (string item in _readers.Keys)
                {
                    cboReader.Items.Add(item);
                }
                cboReader.SelectedIndex = 0;
                btnConnect.Enabled = true;
            }
            else
            {
                btnConnect.Enabled = false;
            }
            Application.UseWaitCursor = false;
        }

        /// <summary>
        /// Runs on the worker thread, so it must not touch controls. An exception here, such as a
        /// missing Country setting, ends up in e.Error for the completed handler.
        /// </summary>
        private void getReaders(object sender, DoWorkEventArgs e)
        {
            var language = CultureManager.ApplicationUICulture;

            // 設置 PKCS#11
            var country = ConfigurationManager.AppSettings["Country"].ToLower();
            var list = Utility.GetPKCSList(country);

            // A fresh dictionary is built on every scan, so readers that have gone away disappear
            // from the list.
            _readers = new Dictionary<string, Slot>();
            if (list != null && list.Length > 0)
            {
                foreach (PKCS11 pkcs11 in list)
                {
                    if (pkcs11.TokenList != null && pkcs11.TokenList.Count > 0)
                    {
                        foreach (Token token in pkcs11.TokenList)
                        {
                            Slot slot = new Slot { PKCS11 = pkcs11.FilePath, ID = token.ID, Type = pkcs11.Name };
                            // When two libraries list the same reader name, the first library's
                            // slot is kept and later ones are skipped.
                            if (!_readers.ContainsKey(token.Reader))
                            {
                                _readers.Add(token.Reader, slot);
                            }
                        }
                    }

                    // Keeps the path of the last listed library whose type is eToken5200.
                    if (pkcs11.Name == PKCSType.eToken5200)
                    {
                        this.eTokenPath = pkcs11.FilePath;
                    }
                }
            }
        }

        private void checkFunction(PKCSType type)
        {
        }

        /// <summary>
        /// True shows Disconnect and the tabs and locks reader selection; false does the opposite.
        /// Both ways it returns to the first tab and clears the PIN fields.
        /// </summary>
        private void connect(bool success)
        {
            btnDisconnect.Enabled = success;
            btnDisconnect.Visible = success;
            btnConnect.Enabled = !success;
            btnConnect.Visible = !success;

            tabControl1.Visible = success;
            tabControl1.SelectedIndex = 0;

            cboReader.Enabled = !success;
            btnReader.Enabled = !success;

            txtNewPIN.Text = "";
            txtConfirmPIN.Text = "";

            // Overrides the line above, so Connect is never enabled with no reader to pick.
            if (cboReader.Items.Count == 0)
            {
                btnConnect.Enabled = false;
            }
        }

        /// <summary>
        /// Frees the library before resetting the layout so no session outlives the connected view.
        /// </summary>
        void btnDisconnect_Click(object sender, EventArgs e)
        {
            if (_atl != null)
            {
                _atl.FreePKCS11();
                _atl = null;
                _openedSlot.ID = -1;
            }
            connect(false);
            treeCert.Nodes.Clear();
        }

        /// <summary>
        /// Checks run in order: both fields filled, both at least 6 characters, then equal. For
        /// example "12345" fails the length check before any match test. Only then is the token
        /// asked to change the PIN.
        /// </summary>
        void btnOK_Click(object sender, EventArgs e)
        {
            string newPIN = txtNewPIN.Text;
            string conf = txtConfirmPIN.Text;

            if (String.IsNullOrEmpty(newPIN) || String.IsNullOrEmpty(conf))
            {
                MessageBox.Show(Resources.Msg_PINNoEnter, "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            if (newPIN.Length < 6 || conf.Length < 6)
            {
                MessageBox.Show(Resources.Msg_PINLenError, "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            if (!newPIN.Equals(conf))
            {
                MessageBox.Show(Resources.Msg_PINConfirm, "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // On success _oldPIN takes the new value, so a second change in the same session
            // starts from the right current PIN.
            int ret = _atl.ChangePIN(_oldPIN, newPIN);
            if (ret == 0)
            {
                _oldPIN = newPIN;
                txtNewPIN.Text = txtConfirmPIN.Text = "";
                MessageBox.Show(Resources.Msg_PINChanged, "", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                // The return code is shown as eight hex digits; for example -1 prints as
                // (0xFFFFFFFF).
                MessageBox.Show(Resources.Msg_PINChangeFailed + string.Format("(0x{0:X8})", ret), "", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        private void btnReader_Click(object sender, EventArgs e)
        {
            // A scan that is still running is left to fill the list, since RunWorkerAsync would
            // throw InvalidOperationException.
            if (bw.IsBusy)
            {
                return;
            }
            Application.UseWaitCursor = true;
            bw.RunWorkerAsync();
        }

        /// <summary>
        /// Reads the chosen file whole and passes its bytes to WriteCertificate. Read and COM
        /// exceptions are caught and shown as messages, and the tree is refreshed only after a 0
        /// result.
        /// </summary>
        private void btnImport_Click(object sender, EventArgs e)
        {
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                string file = openFileDialog1.FileName;
                if (File.Exists(file))
                {
                    try
                    {
                        byte[] data = null;
                        using (FileStream fs = File.OpenRead(file))
                        {
                            long len = fs.Length;
                            // The buffer is sized from the file length, and that length is cast to
                            // int for Read.
                            data = new byte[len];
                            fs.Read(data, 0, (int)len);
                            fs.Close();
                        }
                        if (data != null)
                        {
                            object _certByte = data;
                            // The byte array is boxed into an object because the COM method takes
                            // the data by reference as an object.
                            int result = _atl.WriteCertificate(ref _certByte);
                            if (result != 0)
                            {
                                string msg = string.Format("WriteCertificate fail: {0:X8}\n", result);
                                MessageBox.Show(msg, "", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                            else
                            {
                                MessageBox.Show("匯入成功", "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                showCert();
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message, "", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
        }

        private void btnSign_Click(object sender, EventArgs e)
        {
            P7SignDialog diag = new P7SignDialog();
            diag.ShowDialog();
        }

        private void btnRefresh_Click(object sender, EventArgs e)
        {
            showCert();
        }

        private void btnInit_Click(object sender, EventArgs e)
        {
            // Types other than IC_Card and eToken5200 do nothing.
            switch (_openedSlot.Type)
            {
                case PKCSType.IC_Card: initICCard(); break;

                case PKCSType.eToken5200: initeToken(); break;
            }
        }

        private void initeToken()
        {
            string szAdm = "ADMIN_PIN_PLACEHOLDER";
            string szNormal = "USER_PIN_PLACEHOLDER";

            object objAdm = Encoding.ASCII.GetBytes(szAdm);
            object objNormal = Encoding.ASCII.GetBytes(szNormal);

            string szLabel = "eToken5200";

            int result = _atl.InitToken(objAdm, objNormal, szLabel);
            // A nonzero result is shown as an eight-digit hex code; on success the tree is rebuilt
            // to show the initialized token.
            if (result != 0)
            {
                string msg = string.Format("InitToken fail: 0x{0:X8}\n", result);
                MessageBox.Show(msg, "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                MessageBox.Show("初始化成功", "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                showCert();
            }
        }

        private void initICCard()
        {
            string szAdm = "0000000000000000";
            string szNormal = "0000000000000000";

            object objAdm = Utility.Hex2Bytes( szAdm);
            object objNormal = Utility.Hex2Bytes(szNormal);

            string szLabel = "IC_Card";

            int result = _atl.InitToken(objAdm, objNormal, szLabel);
            // Same handling as initeToken: hex code on failure, tree refresh on success.
            if (result != 0)
            {
                string msg = string.Format("InitToken fail: 0x{0:X8}\n", result);
                MessageBox.Show(msg, "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                MessageBox.Show("初始化成功", "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                showCert();
            }
        }

        /// <summary>
        /// The dialog supplies the key length and a flag; if either is negative, nothing is
        /// generated.
        /// </summary>
        private void btnGenKeyPair_Click(object sender, EventArgs e)
        {
            KeyPairDialog dialog = new KeyPairDialog();
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                if (dialog.Length < 0 || dialog.Flag < 0)
                {
                    return;
                }

                Application.UseWaitCursor = true;
                // DoEvents lets the wait cursor appear before GenerateKeyPair blocks the UI thread
                // until it returns.
                Application.DoEvents();
                int ret = _atl.GenerateKeyPair(dialog.Length, dialog.Flag);
                Application.UseWaitCursor = false;
                if (ret == 0)
                {
                    MessageBox.Show("產生金錀對成功", "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    showCert();
                }
                else
                {
                    MessageBox.Show("產生金錀對失敗" + string.Format("({0:X8})", ret), "", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        #endregion
    }
}
