/*
 * Scans PKCS#11 drivers for tokens, shows each driver as a grid row with a pass or fail icon, and
 * lets the user log in to one token, view its key containers and change its PIN. The constructor
 * reads the Country setting, which switches between CN and non-CN behavior, and probes a list of
 * URLs for the certificate tab. Loading the control starts a background scan: the worker fills
 * _pkcs11s and the completion handler builds grid rows from it on the UI thread. Clicking a row
 * runs connect, which loads the driver through AX2P11, opens a session, asks for the PIN and, on
 * success, starts the timer that matches the driver name. Each timer tick opens a separate probe
 * session and rescans when that fails.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Net;
using ActiveX2PKCS11Lib;
using ClientInspector.Common;
using System.Windows.Forms;
using Infralution.Localization;
using System.Globalization;
using System.Configuration;

namespace ClientInspector
{
    public partial class TokenView : UserControl
    {
        /// <summary>
        /// Written by the background worker and read on the UI thread only after
        /// RunWorkerCompleted. Timer ticks index it as [0] and [1] (TW) or [0] (CN), so they rely on
        /// the order returned by GetPKCSList.
        /// </summary>
        PKCS11[] _pkcs11s;
        /// <summary>
        /// Root "Token" node built by showCert; each key container hangs under it as a child.
        /// </summary>
        TreeNode _card;
        CultureInfo culture = CultureManager.ApplicationUICulture;

        /// <summary>
        /// Session object for the connected driver. connect frees and replaces it, and null means
        /// no connection, which showCert and btnRefresh_Click check before using it.
        /// </summary>
        AX2P11 _atl = null;
        /// <summary>
        /// PIN verified at login, replaced by the new PIN after a successful change.
        /// </summary>
        string _oldPIN;

        /// <summary>
        /// Title of the row last connected; a click on a row with the same title does not
        /// reconnect.
        /// </summary>
        string _current;

        /// <summary>
        /// Pipe-separated URL list from the CHT_CN or CHT setting, chosen by Country.
        /// </summary>
        string _cht;
        /// <summary>
        /// First URL from _cht that answered during construction; stays empty if none did.
        /// </summary>
        string realURL = "";

        /// <summary>
        /// True when Country is CN. It selects a token by non-empty ManufacturerID, hides the
        /// object tab and shows a message instead of the certificate tree.
        /// </summary>
        bool zh = false;
        public TokenView()
        {
            // Must run first, because every later line in the constructor touches controls it
            // creates.
            InitializeComponent();


            // Images are sized 15x15 before the error and check icons are added; addPKCSRow picks
            // from this list by index, passing 0 for failure rows and 1 for success rows.
            imageICON.ImageSize = new Size(15, 15);
            imageICON.Images.Add(Properties.Resources.error);
            imageICON.Images.Add(Properties.Resources.check);



            // Country is upper-cased first, so "cn" and "CN" both turn on the zh behavior.
            if (ConfigurationManager.AppSettings["Country"].ToUpper() == "CN")
            {
                zh = true;
            }
            // The scan itself runs off the UI thread in getPKCSes; rows are added only in the
            // completion handler, which runs back on the UI thread.
            this.bw.DoWork += new System.ComponentModel.DoWorkEventHandler(this.getPKCSes);
            this.bw.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bw_RunWorkerCompleted);

            if (ConfigurationManager.AppSettings["Country"].ToUpper() == "CN")
            {
                _cht = ConfigurationManager.AppSettings["CHT_CN"];
            }
            else
            {
                _cht = ConfigurationManager.AppSettings["CHT"];
            }


            // Probes each URL in order with a 5 second timeout and keeps the first that returns a
            // response. For "a|b" where a fails and b answers, realURL becomes b after up to 5
            // seconds spent on a. A WebException, which GetResponse also raises for error status
            // codes, moves on to the next URL.
            foreach (string url in _cht.Split('|'))
            {
                try
                {
                    HttpWebRequest HttpWReq = (HttpWebRequest)WebRequest.Create(url);
                    HttpWReq.Timeout = 5000;
                    HttpWebResponse HttpWResp = (HttpWebResponse)HttpWReq.GetResponse();
                    HttpWResp.Close();
                    realURL = url;
                }
                catch (WebException)
                {
                    continue;
                }
                break;
            }
            // With no answering URL the browser keeps the empty relative Url set by the designer.
            if (!string.IsNullOrEmpty(realURL))
            {
                this.webBrowser1.Url = new Uri(realURL);
            }

            this.splitContainer2.IsSplitterFixed = true;
            this.splitContainer3.IsSplitterFixed = true;

            // In CN mode the certificate tree and its buttons are not reachable.
            if (zh)
            {
                this.tabControl1.TabPages.Remove(this.tabObject);
            }

            // The PIN fields stay disabled until connect verifies a PIN.
            this.txtOldPIN.Enabled = false;
            this.txtNewPIN.Enabled = false;
            this.txtConfirmPIN.Enabled = false;

        }

        /// <summary>
        /// True shows the browser. False hides it and lays the group box, with the first warning
        /// image from imageList2, over the browser's area.
        /// </summary>
        private void webBrowserError(bool webStatus) 
        {
            if (webStatus == true)
            {
                this.groupBox1.Visible = false;
                this.webBrowser1.Visible = true;
            }
            else {
                this.pictureBox1.SizeMode = (System.Windows.Forms.PictureBoxSizeMode.AutoSize);
                this.pictureBox1.Image = this.imageList2.Images[0];
                this.webBrowser1.Visible = false;
                this.groupBox1.Text = string.Empty;
                // The group box starts 3 pixels right of the browser and is 20 pixels wider, with
                // the same top and height.
                this.groupBox1.Left = this.webBrowser1.Left + 3;
                this.groupBox1.Top = this.webBrowser1.Top;
                this.groupBox1.Width = this.webBrowser1.Width + 20;
                this.groupBox1.Height = this.webBrowser1.Height;
                this.groupBox1.Visible = true;
               
            }
        }

        /// <summary>
        /// Rechecks realURL with a 5 second timeout on each call, so a site that stopped answering
        /// after construction shows the warning panel. An empty realURL goes straight to the
        /// warning panel.
        /// </summary>
        private void webBrowserUrl()
        {
            if (!string.IsNullOrEmpty(realURL))
            {

                try
                {
                    HttpWebRequest request = (HttpWebRequest)WebRequest.Create(realURL);
                    request.Timeout = 5000;
                    HttpWebResponse response = (HttpWebResponse)request.GetResponse();
                    response.Close();
                    webBrowserError(true);

                }
                catch (WebException)
                {
                    webBrowserError(false);
                }
            }
            else
            {
                webBrowserError(false);
            }
        }
        /// <summary>
        /// Enter fires each time the tab gains focus, so the reachability check repeats on every
        /// visit.
        /// </summary>
        private void tabCert_Enter(object sender, EventArgs e)
        {
            webBrowserUrl();
        }
        /// <summary>
        /// Adds one row per driver. A success row needs the driver installed, no error message and
        /// at least one token. Any other driver gets a failure row showing its version if it has
        /// one, otherwise its error message.
        /// </summary>
        private void bw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            Application.UseWaitCursor = false;
            if (_pkcs11s != null && _pkcs11s.Length > 0)
            {
                foreach (PKCS11 pkcs11 in _pkcs11s)
                {
                    // Starts as an empty Token, so failure rows have blank SN, manufacturer and
                    // firmware cells.
                    Token item = new Token();
                    if (pkcs11.IsInstalled && string.IsNullOrEmpty(pkcs11.ErrMsg) && pkcs11.TokenList != null && pkcs11.TokenList.Count > 0)
                    {
                        try
                        {
                            // Takes the first token with a non-empty ManufacturerID. If none has
                            // one, the loop ends with item set to the last token. Example:
                            // manufacturer IDs "" and "X" select the second token.
                            if (zh)
                            {
                                for (int i = 0; i < pkcs11.TokenList.Count; i++)
                                {
                                    item = pkcs11.TokenList[i];
                                    if (!"".Equals(item.ManufacturerID))
                                    {
                                        break;
                                    }
                                }                                
                            }
                            else
                            {
                                // Uses the first token and warns when more than one is present,
                                // but still lists the driver as a success.
                                item = pkcs11.TokenList[0];
                                if (pkcs11.TokenList.Count > 1)
                                {
                                    MessageBox.Show(string.Format("{0}偵測到二個以上載具，請移除。", pkcs11.Name), "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                }
                            }
                            // An exception while picking or adding turns the entry into a failure
                            // row, which may still carry the token chosen before the exception.
                            addPKCSRow(1, pkcs11.Name.ToString(), pkcs11.Version,item);
                        }
                        catch (Exception)
                        {
                            if (!string.IsNullOrEmpty(pkcs11.Version))
                            {
                                addPKCSRow(0, pkcs11.Name.ToString(), pkcs11.Version, item);
                            }
                            else
                            {
                                addPKCSRow(0, pkcs11.Name.ToString(), pkcs11.ErrMsg, item);
                            }
                        }
                    }
                    else if (!string.IsNullOrEmpty(pkcs11.Version))
                    {
                        addPKCSRow(0, pkcs11.Name.ToString(), pkcs11.Version, item);
                    }
                    else
                    {
                        addPKCSRow(0, pkcs11.Name.ToString(), pkcs11.ErrMsg, item);
                    }

                }
                // Leaves no row selected, so connecting always starts with a deliberate click.
                dgList.ClearSelection();
            }
        }
        
        private void btnStart_Click(object sender, EventArgs e)
        {
            startScan();
        }

        /// <summary>
        /// Runs on the worker thread. It only assigns _pkcs11s and touches no controls, passing
        /// Country in lower case.
        /// </summary>
        private void getPKCSes(object sender, DoWorkEventArgs e)
        {
            _pkcs11s = Utility.GetPKCSList(ConfigurationManager.AppSettings["Country"].ToLower());
        }
        /// <summary>
        /// A scan that is still running is left to fill the list, since RunWorkerAsync would throw.
        /// Clearing _current lets the same row reconnect after the rescan.
        /// </summary>
        private void startScan()
        {
            if (bw.IsBusy)
                return;
            _current = "";

            // Rows are cleared before the worker starts, and the completion handler only appends
            // to the grid.
            dgList.Rows.Clear();

            reset();

            // Cleared again in bw_RunWorkerCompleted.
            Application.UseWaitCursor = true;
            bw.RunWorkerAsync();
            
        }
        /// <summary>
        /// Cells are added in the designer's column order: title, status text, SN, manufacturer ID,
        /// firmware and icon. Reordering either side would put values under the wrong headers. icon
        /// indexes imageICON.
        /// </summary>
        DataGridViewRow addPKCSRow(int icon, string title, string desc, Token token)
        {
            DataGridViewRow row = new DataGridViewRow();
            DataGridViewImageCell statusCell = new DataGridViewImageCell();
            statusCell.Value = imageICON.Images[icon];

            row.Cells.Add(new DataGridViewTextBoxCell { Value = title });
            row.Cells.Add(new DataGridViewTextBoxCell { Value = desc });
            row.Cells.Add(new DataGridViewTextBoxCell { Value = token.SN });
            row.Cells.Add(new DataGridViewTextBoxCell { Value = token.ManufacturerID });
            row.Cells.Add(new DataGridViewTextBoxCell { Value = token.FirmwareVersion });
            row.Cells.Add(statusCell);
            dgList.Rows.Add(row);

            return row;
        }

        private void dgList_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
        }
        
        private void TokenView_Load(object sender, EventArgs e)
        {
            startScan();
        }

        private void dgList_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // Header clicks arrive with RowIndex -1 and are ignored.
            if (e.RowIndex < 0)
                return;

            // PIN controls are disabled before any connect; only a verified PIN in connect enables
            // them again.
            btnOK.Enabled = false;
                this.txtOldPIN.Enabled = false;
                this.txtNewPIN.Enabled = false;
                this.txtConfirmPIN.Enabled = false;

            DataGridViewRow selectedRow = dgList.Rows[e.RowIndex];
            string title = selectedRow.Cells["colTitle"].Value as string;
            // Clicking the already connected row keeps its session; startScan clears _current so
            // the row can connect again.
            if (!title.Equals(_current))
            {
                _current = title;
                connect(title);
            }
           
        }

        private void reset()
        {
            this.txtNewPIN.Text = this.txtConfirmPIN.Text = this.txtOldPIN.Text = "";
            this.treeCert.Nodes.Clear();
        }
        /// <summary>
        /// Walks _pkcs11s and frees any open _atl on the first pass, before the name check. For the
        /// matching driver it warns and returns if the driver is installed but has no tokens.
        /// Otherwise it loads the driver, opens a session and loops on the PIN dialog. A nonzero
        /// return from InitPKCS11 or OpenSession ends the method without a message.
        /// </summary>
        private void connect(string p11Name)
        {
            reset();
            
            for (int i = 0; i < _pkcs11s.Length; i++)
            {
                PKCS11 pkcs11 = _pkcs11s[i];
         
                if (_atl != null)
                {
                    _atl.FreePKCS11();
                    _atl = null;
                }
                if (pkcs11.Name.ToString() != p11Name) { continue; }
                // A driver that is not installed and has no tokens passes this check and goes on
                // to InitPKCS11.
                if (pkcs11.TokenList == null || pkcs11.TokenList.Count == 0)
                {
                    if (pkcs11.IsInstalled)
                    {
                        MessageBox.Show(Properties.Resources.Msg_TokenNoInput, "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                }

                tabControl1.Enabled = true;

                _atl = new AX2P11();

                int ret = _atl.InitPKCS11(pkcs11.FilePath);
                if (ret != 0) { break; }
                Token token;
                // LANSAZO_USBKEY uses the second token when there is more than one; every other
                // driver uses the first.
                if (p11Name == "LANSAZO_USBKEY" && pkcs11.TokenList.Count > 1) {
                    token = pkcs11.TokenList[1];
                }else{
                token = pkcs11.TokenList[0];
                }
                // Opens a read-write serial session.
                int flags = (int)(CKC_Flags.CRYPTOKI_F_RW_SESSION | CKC_Flags.CRYPTOKI_F_SERIAL_SESSION);
                ret = _atl.OpenSession(token.ID, flags);
                if (ret != 0) { break; }

                LoginDialog dlg = new LoginDialog();
                // Repeats until a PIN verifies or the dialog is closed without OK; each wrong PIN
                // shows a message and reopens the dialog with the PIN cleared.
                while (dlg.ShowDialog() == DialogResult.OK)
                {
                    _oldPIN = dlg.PINCode;

                    ret = _atl.VerifyPIN(_oldPIN);

                    if (ret == 0)
                    {
                        this.btnOK.Enabled = true;
                        this.txtOldPIN.Enabled = true;
                        this.txtNewPIN.Enabled = true;
                        this.txtConfirmPIN.Enabled = true;
                        // Non-CN mode fills the certificate tree; CN mode, which has no object
                        // tab, only confirms the PIN.
                        if (zh == false) {
                        showCert();
                        }
                        else
                        {
                            MessageBox.Show(Properties.Resources.Msg_PINVerifyOK, "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        // May switch to the PIN tab.
                        checkPassword(_oldPIN);
                            this.btnOK.Enabled = true;
                            this.txtOldPIN.Enabled = true;
                            this.txtNewPIN.Enabled = true;
                            this.txtConfirmPIN.Enabled = true;
                            // Starts the removal-watch timer that matches the driver name. Each
                            // timer ticks every 2000 ms, and any other driver name gets no watch.
                            if (p11Name == "eToken5200")
                            {
                                this.timer1.Enabled = true;
                            }
                            else if (p11Name == "iKey2032")
                            {
                                this.timer2.Enabled = true;
                            }
                            else if (p11Name == "LANSAZO_USBKEY")
                            {
                                this.timer3.Enabled = true;
                            }
                       
                        break;
                    }
                    else if(ret == 0xA4)
                    {
                        MessageBox.Show(Properties.Resources.Msg_PINLocked, "", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    }                    
                    else
                        MessageBox.Show(Properties.Resources.Msg_PINVerifyError, "", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    dlg.PINCode = "";
                }

                // Reached after success and after cancel, so the dialog is released on both paths.
                dlg.Close();
                dlg.Dispose();

                // Only the first driver with a matching name is handled.
                break;
            }

        }

        /// <summary>
        /// startScan does not touch the PIN controls, so they are disabled here after the rescan
        /// starts.
        /// </summary>
        private void btnScan_Click(object sender, EventArgs e)
        {
            startScan();
                this.btnOK.Enabled = false;
                this.txtOldPIN.Enabled = false;
                this.txtNewPIN.Enabled = false;
                this.txtConfirmPIN.Enabled = false;
            
        }

        /// <summary>
        /// Compares the verified PIN with a fixed literal; when it matches and the user clicks OK,
        /// the PIN tab is shown. The parameter hides the field of the same name.
        /// </summary>
        private void checkPassword(string _oldPIN)
        { 
            if ( _oldPIN == "1234567890"){
                if (MessageBox.Show("請變更預設密碼", "", MessageBoxButtons.OKCancel, MessageBoxIcon.Information) == DialogResult.OK){
                    tabControl1.SelectedTab = tabPIN;
                }
            }
        }
        /// <summary>
        /// ListObject returns a two-dimensional array with one row per container. Column 0 holds
        /// the hex-encoded name, 1 the private key bit size, 2 the public key bit size, 3 the
        /// certificate bytes and 4 the certificate name.
        /// </summary>
        private void showCert()
        {
            if (_atl == null)
                return;

            object command = null;
            int ret = _atl.ListObject(ref command);
            // A null result returns before the wait cursor is set and leaves the tree as it was.
            if (command == null)
                return;

            Application.UseWaitCursor = true;
            // Lets the wait cursor paint before the tree is rebuilt.
            Application.DoEvents();

            treeCert.Nodes.Clear();
            _card = new TreeNode(Properties.Resources.Token);
            _card.ImageIndex = _card.SelectedImageIndex = 2;
            treeCert.Nodes.Add(_card);
            // A nonzero ret leaves only the root node in the tree.
            if (ret == 0)
            {
                Object[,] data = command as Object[,];
                for(int i=0; i<data.GetLength(0); i++)
                {         
                    string container = data[i, 0] as string;
                    // The container name arrives as hex text and is decoded to ASCII for display.
                    container = Utility.Bytes2ASCII(Utility.Hex2Bytes(container));

                    // Images 3 to 5 are the box, certificate and key icons named in imageList1.
                    // With a certificate, the name node and the expiry node share the key "name" +
                    // i.
                    TreeNode node = _card.Nodes.Add("container" + i, container, 3, 3);
                    byte[] cert = data[i,3] as byte[];
                    if (cert != null && cert.Length > 0)
                        node.Nodes.Add("name" + i, data[i, 4] as string, 4, 4);
                    node.Nodes.Add("public" + i, string.Format("Public Key (RSA {0} bit)", data[i, 2]), 5, 5);
                    node.Nodes.Add("private" + i, string.Format("Private Key (RSA {0} bit)", data[i, 1]), 5, 5);

                    if (cert != null && cert.Length > 0)
                    {
                        // The expiry date comes from X509Certificate's string form in the local
                        // format.
                        X509Certificate x509 = new X509Certificate(cert);
                        string date = x509.GetExpirationDateString();
                        node.Nodes.Add("name" + i, string.Format("{0} {1}", Properties.Resources.Msg_NotAfter, date), 4, 4);
                    }
                }
            }
            treeCert.ExpandAll();

            Application.UseWaitCursor = false;
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Without a session there is nothing to list.
        /// </summary>
        private void btnRefresh_Click(object sender, EventArgs e)
        {
            if (_atl != null)
                showCert();
        }

        /// <summary>
        /// Checks run in order: all three fields filled, new and confirm PINs at least 6
        /// characters, then new equal to confirm. Example: new "12345" fails the length check. The
        /// finally block re-enables the button and fields, early returns included.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            btnOK.Enabled = false;
            string oldPIN = this.txtOldPIN.Text;
            string newPIN = this.txtNewPIN.Text;
            string confirmPIN = this.txtConfirmPIN.Text;

            try{
            if (string.IsNullOrEmpty(newPIN) || string.IsNullOrEmpty(confirmPIN) || string.IsNullOrEmpty(oldPIN) )
            {
                MessageBox.Show(Properties.Resources.Msg_PINNoEnter, "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            if (newPIN.Length < 6 || confirmPIN.Length < 6)
            {
                MessageBox.Show(Properties.Resources.Msg_PINLenError, "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            if (!newPIN.Equals(confirmPIN))
            {
                MessageBox.Show(Properties.Resources.Msg_PINConfirm, "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // The change uses the old PIN typed in the field, not the PIN verified at login.
            _oldPIN = oldPIN;
                int ret = _atl.ChangePIN(_oldPIN, newPIN);
                if (ret == 0)
                {
                    _oldPIN = newPIN;
                    MessageBox.Show(Properties.Resources.Msg_PINChanged, "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    // The code is shown as 8 hex digits; ret 160 shows "(0x000000A0)".
                    MessageBox.Show(Properties.Resources.Msg_PINChangeFailed + string.Format("(0x{0:X8})", ret), "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }

            // Fields are cleared only after ChangePIN returns; the validation returns keep what
            // was typed.
            this.txtNewPIN.Text = this.txtConfirmPIN.Text = this.txtOldPIN.Text = "";
        }
        catch (Exception ex)
        {
            MessageBox.Show(ex.ToString(), "Exception");
        }
         finally
        {
            btnOK.Enabled = true;
            this.txtOldPIN.Enabled = true;
            this.txtNewPIN.Enabled = true;
            this.txtConfirmPIN.Enabled = true;
        }



        }

        private void timer1_Tick(object sender, EventArgs e)
        {
           // Stopping first means a slow check or an open message box cannot stack ticks; the
           // timer restarts only when the check passes.
           timer1.Stop();
            
            // 判斷Token是否插入
            PKCS11 p11 = _pkcs11s[0];
            try
            {
                // Uses the token ID from the last scan. With an empty token list, or an InitPKCS11
                // failure, the timer stays stopped and nothing else happens.
                if (p11.TokenList != null && p11.TokenList.Count > 0)
                {
                    AX2P11 _atlNew = new AX2P11();

                    int ret = _atlNew.InitPKCS11(p11.FilePath);
                    if (ret == 0)
                    {
                        Token token = p11.TokenList[0];
                        int flags = (int)(CKC_Flags.CRYPTOKI_F_RW_SESSION | CKC_Flags.CRYPTOKI_F_SERIAL_SESSION);
                        ret = _atlNew.OpenSession(token.ID, flags);
                        // The probe instance is freed before ret is checked, so it is released
                        // whether the open worked or not.
                        _atlNew.FreePKCS11();
                        if (ret == 0)
                        {
                            timer1.Start();
                        }
                        else
                        {
                            // A failed open is treated as removal: the watch ends and a rescan
                            // clears the rows and _current, so the user must click the row again
                            // to reconnect.
                            timer1.Enabled = false;
                            startScan();
                            this.btnOK.Enabled = false;
                            this.txtOldPIN.Enabled = false;
                            this.txtNewPIN.Enabled = false;
                            this.txtConfirmPIN.Enabled = false;

                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // After an exception the timer stays stopped.
                MessageBox.Show(ex.Message);
            }

        }

        private void timer2_Tick(object sender, EventArgs e)
        { 
            // Same removal check as timer1_Tick, but for the second driver entry and its first
            // token.
            timer2.Stop();
            
            // 判斷Token是否插入
            PKCS11 p11 = _pkcs11s[1];
            try
            {
                if (p11.TokenList != null && p11.TokenList.Count > 0)
                {
                    AX2P11 _atlNew = new AX2P11();

                    int ret = _atlNew.InitPKCS11(p11.FilePath);
                    if (ret == 0)
                    {
                        Token token = p11.TokenList[0];
                        int flags = (int)(CKC_Flags.CRYPTOKI_F_RW_SESSION | CKC_Flags.CRYPTOKI_F_SERIAL_SESSION);
                        ret = _atlNew.OpenSession(token.ID, flags);
                        _atlNew.FreePKCS11();
                        if (ret == 0)
                        {
                            timer2.Start();
                        }
                        else
                        {
                            timer2.Enabled = false;
                            startScan();
                            this.btnOK.Enabled = false;
                            this.txtOldPIN.Enabled = false;
                            this.txtNewPIN.Enabled = false;
                            this.txtConfirmPIN.Enabled = false;

                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Same removal check for the LANSAZO_USBKEY driver, the only entry of the CN list at
        /// position 0. It uses token index 1 when there is more than one, the same choice connect
        /// makes for this driver.
        /// </summary>
        private void timer3_Tick(object sender, EventArgs e)
        {
            timer3.Stop();
            
            // 判斷Token是否插入
            PKCS11 p11 = _pkcs11s[0];
            try
            {
                if (p11.TokenList != null && p11.TokenList.Count > 0)
                {
                    AX2P11 _atlNew = new AX2P11();

                    int ret = _atlNew.InitPKCS11(p11.FilePath);
                    if (ret == 0)
                    {
                        Token token = p11.TokenList.Count > 1 ? p11.TokenList[1] : p11.TokenList[0];
                        int flags = (int)(CKC_Flags.CRYPTOKI_F_RW_SESSION | CKC_Flags.CRYPTOKI_F_SERIAL_SESSION);
                        ret = _atlNew.OpenSession(token.ID, flags);
                        _atlNew.FreePKCS11();
                        if (ret == 0)
                        {
                            timer3.Start();
                        }
                        else
                        {
                            // As in timer1_Tick, a failed open ends the watch and rescans with the
                            // PIN controls disabled.
                            timer3.Enabled = false;
                            startScan();
                            this.btnOK.Enabled = false;
                            this.txtOldPIN.Enabled = false;
                            this.txtNewPIN.Enabled = false;
                            this.txtConfirmPIN.Enabled = false;
                           
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
    }
}
