/*
 * Drives the main window's second page, the reader and token management view, through Ui. The
 * helpers reach its private controls by field name, click its buttons and render its certificate
 * tree as indented text. Readers must run first, since the token page scans at start and its
 * warnings would otherwise mix into Messages; Connect then logs into the first reader. Tests that
 * only read a token use the shared TW layout. Tests that change the PIN, keys or certificates make
 * a fresh one, so the shared layout keeps its default PIN.
 */
using System;
using System.IO;
using System.Reflection;
using System.Security.Cryptography.Pkcs;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace ClientInspector.Tests
{
    public class ManageViewTests
    {
        static T Get<T>(Ui ui, string name)
        {
            return Ui.Control<T>(ui.Manage, name);
        }

        static void Click(Ui ui, string button)
        {
            Get<Button>(ui, button).PerformClick();
        }

        static string Tree(Ui ui)
        {
            return Ui.Tree(Get<TreeView>(ui, "treeCert"));
        }

        /// <summary>
        /// Lets TokenView's first scan end, then opens the ManageView page and lists the readers.
        /// </summary>
        static void Readers(Ui ui)
        {
            // Waits for the token page's scan to finish, then clears the warnings it raised so
            // each test sees only its own messages.
            ui.Until(() => Ui.Control<DataGridView>(ui.Token, "dgList").Rows.Count > 0 && !Application.UseWaitCursor, "first scan");
            ui.Messages.Clear();
            ((TabControl)ui.Window.Controls[0]).SelectedIndex = 1;
            // Lets the page switch settle before the button is clicked.
            ui.Pump(100);
            Click(ui, "btnReader");
            ui.Until(() => !Application.UseWaitCursor, "readers");
        }

        /// <summary>
        /// Lists the readers and connects the first with the default PIN, staying on the first page.
        /// </summary>
        static void Connect(Ui ui)
        {
            Readers(ui);
            ui.Pins.Enqueue("1234567890");
            // Message boxes raised while connecting get Cancel, which keeps the view on its first
            // page; OK is restored and the messages are dropped afterwards.
            ui.Answer = DialogResult.Cancel;
            Click(ui, "btnConnect");
            ui.Answer = DialogResult.OK;
            ui.Messages.Clear();
        }

        [Fact]
        public void ReadersAreListedAndConnectNeedsOne()
        {
            Ui.Run(Layout.TW, "TW", ui =>
            {
                Readers(ui);
                ComboBox readers = Get<ComboBox>(ui, "cboReader");
                // The layout shows two readers, and the first one, a SoftHSM slot, is selected.
                Assert.Equal(2, readers.Items.Count);
                Assert.StartsWith("SoftHSM slot ID 0x", readers.Text);
                Assert.True(Get<Button>(ui, "btnConnect").Enabled);

                // No layout was made in this folder, so no driver is found when the readers are
                // listed again.
                Layout.Use(Path.Combine(Layout.Root, "empty"));
                Click(ui, "btnReader");
                Click(ui, "btnReader");
                // Listing runs in the background, so the test waits for the list to empty before
                // checking the button.
                ui.Until(() => readers.Items.Count == 0, "no readers");
                Assert.False(Get<Button>(ui, "btnConnect").Enabled);
            });
        }

        [Fact]
        public void ConnectAsksForThePinShowsTheTreeAndDisconnectResets()
        {
            Ui.Run(Layout.TW, "TW", ui =>
            {
                Readers(ui);
                // The first PIN is wrong, so the prompt opens again and takes the second.
                ui.Pins.Enqueue("000000");
                ui.Pins.Enqueue("1234567890");
                Click(ui, "btnConnect");

                // With Answer left at OK, the default-PIN message moves the view to the PIN tab.
                Assert.Equal(new[] { "PIN碼不正確", "請變更預設密碼" }, ui.Messages);
                Assert.Same(Get<TabPage>(ui, "tabPIN"), Get<TabControl>(ui, "tabControl1").SelectedTab);
                Assert.Equal("載具\n  Container1\n    Token1 User\n    Public Key (RSA 2048 bit)\n    Private Key (RSA 2048 bit)", Tree(ui));

                // Disconnect clears the tree, hides the tabs and enables Connect again.
                Click(ui, "btnDisconnect");
                Assert.Empty(Get<TreeView>(ui, "treeCert").Nodes);
                Assert.False(Get<TabControl>(ui, "tabControl1").Visible);
                Assert.True(Get<Button>(ui, "btnConnect").Enabled);
            });
        }

        [Fact]
        public void ChangePinChecksTheFieldsThenChangesIt()
        {
            Ui.Run(Layout.Make("TW"), "TW", ui =>
            {
                Connect(ui);
                Get<TabControl>(ui, "tabControl1").SelectedTab = Get<TabPage>(ui, "tabPIN");
                // Four tries in order: both fields empty, five digits, a mismatch, then a valid
                // 654321. Each try adds one message.
                foreach (string[] pins in new[] { new[] { "", "" }, new[] { "12345", "12345" }, new[] { "123456", "654321" }, new[] { "654321", "654321" } })
                {
                    Get<TextBox>(ui, "txtNewPIN").Text = pins[0];
                    Get<TextBox>(ui, "txtConfirmPIN").Text = pins[1];
                    Click(ui, "btnOK");
                }
                Assert.Equal(new[] { "請輸入密碼", "密碼長度至少需 6 碼", "新密碼與確認密碼不一致", "密碼變更成功" }, ui.Messages);
            });
        }

        [Fact]
        public void ImportWritesTheCertificateOfAKeyAndShowsTheCodeOfAFailure()
        {
            // The certificates are gone but the keys remain, so cert1.der matches a key on the
            // token and can be imported.
            string layout = Layout.Make("TW", certificates: false);
            string other = Path.Combine(layout, "work", "other.der");
            // The file dialog opens on the Desktop folder (ManageView_Load), which a new machine may lack.
            Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.Desktop));
            // A self-signed certificate with a new 1024-bit key that the token does not hold, so
            // importing it fails with a code.
            Layout.Shell("openssl", string.Format("req -x509 -newkey rsa:1024 -nodes -days 1 -subj /CN=Other -keyout \"{0}.key\" -outform DER -out \"{0}\"", other));
            Ui.Run(layout, "TW", ui =>
            {
                Connect(ui);
                string file = null;
                // The handler reads file only when the dialog opens, so setting file before each
                // click picks the file to import.
                ui.OnDialog = dialog =>
                {
                    // Types the file name into Mono's file dialog and clicks its Open button.
                    OpenFileDialog open = Get<OpenFileDialog>(ui, "openFileDialog1");
                    ((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(open)).Text = file;
                    typeof(FileDialog).GetMethod("OnClickOpenSaveButton", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(open, new object[] { null, EventArgs.Empty });
                };
                file = Path.Combine(layout, "work", "cert1.der");
                Click(ui, "btnImport");
                file = other;
                Click(ui, "btnImport");

                // The first import succeeds, the second reports its code, and the tree gains the
                // imported certificate's subject.
                Assert.Equal(new[] { "匯入成功", "WriteCertificate fail: 00000060\n" }, ui.Messages);
                Assert.Contains("    Token1 User\n", Tree(ui));
            });
        }

        [Fact]
        public void GenerateKeyPairAddsAContainerOnlyWhenLengthAndUsageAreChosen()
        {
            Ui.Run(Layout.Make("TW"), "TW", ui =>
            {
                Connect(ui);
                // Index -1 leaves both lists unselected, so OK adds nothing and shows no message;
                // index 0 later picks the first entries.
                int length = -1;
                ui.OnDialog = dialog =>
                {
                    Ui.Control<ComboBox>(dialog, "cboLength").SelectedIndex = length;
                    Ui.Control<ComboBox>(dialog, "cboUsage").SelectedIndex = length;
                    Ui.Control<Button>(dialog, "btnOK").PerformClick();
                };
                Click(ui, "btnGenKeyPair");
                Assert.Empty(ui.Messages);
                // Still only the original container under the root.
                Assert.Single(Get<TreeView>(ui, "treeCert").Nodes[0].Nodes);

                length = 0;
                Click(ui, "btnGenKeyPair");
                Assert.Equal(new[] { "產生金錀對成功" }, ui.Messages);
                // The new container is named by 36 hex digits and hyphens and holds 1024-bit keys
                // from the first length entry.
                Assert.Matches(@"\n  [0-9a-f-]{36}\n    Public Key \(RSA 1024 bit\)\n    Private Key \(RSA 1024 bit\)", Tree(ui));
            });
        }

        [Fact]
        public void InitialiseEmptiesTheToken()
        {
            Ui.Run(Layout.Make("TW"), "TW", ui =>
            {
                Connect(ui);
                Click(ui, "btnInit");
                Assert.Equal(new[] { "初始化成功" }, ui.Messages);
                // After initialising, only the root node is left.
                Assert.Equal("載具", Tree(ui));
            });
        }

        [Fact]
        public void SignMakesAPkcs7SignatureAndRefusesEmptyDataOrAWrongPassword()
        {
            string p12 = Path.Combine(Layout.TW, "work", "signer.p12");
            // A PKCS#12 file of the layout's first certificate and key, protected by the password
            // secret.
            Layout.Shell("openssl", string.Format("pkcs12 -export -in \"{0}/cert1.pem\" -inkey \"{0}/key1.pem\" -out \"{1}\" -passout pass:secret -certpbe PBE-SHA1-3DES -keypbe PBE-SHA1-3DES -macalg sha1",
                Path.Combine(Layout.TW, "work"), p12));
            Ui.Run(Layout.TW, "TW", ui =>
            {
                Connect(ui);
                string signature = null;
                ui.OnDialog = dialog =>
                {
                    Ui.Control<TextBox>(dialog, "txtFile").Text = p12;
                    // Three tries on the same open dialog: empty data, a wrong password, then the
                    // right one. Only the first two raise messages, and the last fills txtResult.
                    foreach (string[] input in new[] { new[] { "", "secret" }, new[] { "hello", "wrong" }, new[] { "hello", "secret" } })
                    {
                        Ui.Control<TextBox>(dialog, "txtData").Text = input[0];
                        Ui.Control<TextBox>(dialog, "txtPassword").Text = input[1];
                        Ui.Control<Button>(dialog, "btnSign").PerformClick();
                    }
                    signature = Ui.Control<TextBox>(dialog, "txtResult").Text;
                    // Cancel closes the dialog so that the click returns.
                    dialog.DialogResult = DialogResult.Cancel;
                };
                Click(ui, "btnSign");

                Assert.Equal(new[] { "請輸入簽章資料", "無法讀取簽章憑證或密碼錯誤" }, ui.Messages);
                SignedCms cms = new SignedCms();
                cms.Decode(Convert.FromBase64String(signature));
                // Passing true verifies the signature alone, without building the certificate
                // chain.
                cms.CheckSignature(true);
                // The content is carried inside the signature, and the signer is the token's user
                // certificate.
                Assert.Equal("hello", Encoding.UTF8.GetString(cms.ContentInfo.Content));
                Assert.Equal("CN=Token1 User", cms.SignerInfos[0].Certificate.Subject);
            });
        }
    }
}
