/*
 * Drives the main window's first page, the token view, through Ui. Its scan fills one grid row per
 * installed driver. A row click asks for the PIN and shows the token's objects as a tree, and
 * timers watch the connected token and rescan when it no longer opens. Connect waits for the scan
 * and logs into the first row, RemoveToken makes the connected token fail to open, and
 * WatchThenRescan combines the two to check a watcher. The last test serves a local address so the
 * CA page is seen both while it answers and after it stops.
 */
using System;
using System.Collections;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using ClientInspector.Common;
using Xunit;

namespace ClientInspector.Tests
{
    public class TokenViewTests
    {
        static DataGridView Grid(Ui ui)
        {
            return Ui.Control<DataGridView>(ui.Token, "dgList");
        }

        static string Cell(Ui ui, int row, string column)
        {
            // Null when the cell is empty or holds a value that is not a string.
            return Grid(ui).Rows[row].Cells[column].Value as string;
        }

        static void Scanned(Ui ui, int rows)
        {
            // Rows alone are not enough, because the wait cursor stays on until the scan has
            // finished.
            ui.Until(() => Grid(ui).Rows.Count == rows && !Application.UseWaitCursor, "scan");
        }

        /// <summary>
        /// Clicks the first row and logs in with the default PIN, staying on the page it shows.
        /// </summary>
        static void Connect(Ui ui, int rows)
        {
            Scanned(ui, rows);
            ui.Pins.Enqueue("1234567890");
            // Cancel answers the default-PIN message, so the page stays where connecting left it.
            ui.Answer = DialogResult.Cancel;
            ui.ClickRow(0);
            ui.Answer = DialogResult.OK;
            ui.Messages.Clear();
        }

        static string Tree(Ui ui)
        {
            return Ui.Tree(Ui.Control<TreeView>(ui.Token, "treeCert"));
        }

        /// <summary>
        /// Makes the connected driver's token look removed: its slot no longer opens.
        /// </summary>
        static void RemoveToken(Ui ui, int token)
        {
            PKCS11 driver = Ui.Control<PKCS11[]>(ui.Token, "_pkcs11s")[0];
            // Replaces the entry at that index in the driver's token list with one carrying slot
            // 0x7FFFFFF0 and empty texts.
            driver.TokenList[token] = new Token(0x7FFFFFF0, "", "", "", "");
        }

        [Fact]
        public void ScanShowsOneRowPerDriverAndWarnsOfASecondToken()
        {
            Ui.Run(Layout.TW, "TW", ui =>
            {
                // The TW layout has two drivers, so two rows, each showing the same 16-character
                // serial.
                Scanned(ui, 2);
                Assert.Equal("eToken5200", Cell(ui, 0, "colTitle"));
                Assert.Equal("iKey2032", Cell(ui, 1, "colTitle"));
                Assert.Equal(16, Cell(ui, 0, "colSN").Length);
                Assert.Equal(Cell(ui, 0, "colSN"), Cell(ui, 1, "colSN"));
                Assert.Equal("SoftHSM project", Cell(ui, 0, "colManufacturerID"));
                // SoftHSM's blank token is the second one each driver shows.
                Assert.Equal(new[] { "eToken5200偵測到二個以上載具，請移除。", "iKey2032偵測到二個以上載具，請移除。" }, ui.Messages);

                // A second click while the scan runs leaves that scan to fill the list.
                Button scan = Ui.Control<Button>(ui.Token, "btnScan");
                // Messages are not cleared here: the first scan's two warnings plus two from the
                // rescan make four, so the second click starts no scan of its own.
                scan.PerformClick();
                scan.PerformClick();
                Scanned(ui, 2);
                Assert.Equal(4, ui.Messages.Count);
            });
        }

        [Fact]
        public void ConnectAsksForThePinUntilItVerifies()
        {
            Ui.Run(Layout.Make("TW"), "TW", ui =>
            {
                Scanned(ui, 2);
                ui.Messages.Clear();
                // The wrong PIN goes first; the prompt reopens and takes the right one.
                ui.Pins.Enqueue("000000");
                ui.Pins.Enqueue("1234567890");
                ui.ClickRow(0);

                Assert.Equal(new[] { "PIN碼驗證失敗", "請變更預設密碼" }, ui.Messages);
                Assert.Same(Ui.Control<TabPage>(ui.Token, "tabPIN"), Ui.Control<TabControl>(ui.Token, "tabControl1").SelectedTab);
                Assert.True(Ui.Control<TextBox>(ui.Token, "txtOldPIN").Enabled);
                // timer1 is the watcher that WatchThenRescan checks for TW, and it runs once
                // connected.
                Assert.True(Ui.Control<System.Windows.Forms.Timer>(ui.Token, "timer1").Enabled);
            });
        }

        [Fact]
        public void CnConnectsTheLansazoTokenAndSaysThePinVerified()
        {
            Ui.Run(Layout.CN, "CN", ui =>
            {
                // The CN layout shows one driver.
                Scanned(ui, 1);
                Assert.Equal("LANSAZO_USBKEY", Cell(ui, 0, "colTitle"));
                ui.Pins.Enqueue("1234567890");
                // Cancel answers the default-PIN message, leaving the PIN fields enabled; this
                // token has no objects, so the tree stays empty.
                ui.Answer = DialogResult.Cancel;
                ui.ClickRow(0);

                Assert.Equal(new[] { "PIN碼驗證成功", "請變更預設密碼" }, ui.Messages);
                Assert.Empty(Ui.Control<TreeView>(ui.Token, "treeCert").Nodes);
                Assert.True(Ui.Control<TextBox>(ui.Token, "txtNewPIN").Enabled);
            });
        }
    

        [Fact]
        public void InstalledDriverWithoutTokenShowsItsErrorAndWarnsOnConnect()
        {
            string dir = Path.Combine(Layout.Root, "broken");
            Directory.CreateDirectory(Path.Combine(dir, "SysWOW64"));
            // A driver file that holds plain text cannot be loaded, so the row shows the load
            // error with its code.
            File.WriteAllText(Path.Combine(dir, "SysWOW64", "LANSAZO_USBKEY.dll"), "not a library");
            Ui.Run(dir, "CN", ui =>
            {
                Scanned(ui, 1);
                Assert.Equal("Can't initPKCS11: 0x00000005", Cell(ui, 0, "colStatus"));
                // No PIN prompt follows; the click only warns, as the single message shows.
                ui.ClickRow(0);
                Assert.Equal(new[] { "請插入載具" }, ui.Messages);
            });
        }

        [Fact]
        public void TreeShowsCertificateExpiryAndKeysAndRefreshRebuildsIt()
        {
            Ui.Run(Layout.TW, "TW", ui =>
            {
                Connect(ui, 2);
                string tree = Tree(ui);
                // The certificate's expiry line closes the container's entries, and \S+ accepts
                // any date text.
                Assert.Matches(@"^載具\n  Container1\n    Token1 User\n    Public Key \(RSA 2048 bit\)\n    Private Key \(RSA 2048 bit\)\n    有效期限 \S+", tree);

                // Clearing the tree first shows that the refresh rebuilt it to the same text.
                Ui.Control<TreeView>(ui.Token, "treeCert").Nodes.Clear();
                Ui.Control<Button>(ui.Token, "btnRefresh").PerformClick();
                Assert.Equal(tree, Tree(ui));
            });
        }

        [Fact]
        public void KeyPairWithoutCertificateShowsItsKeys()
        {
            Ui.Run(Layout.Make("TW", certificates: false), "TW", ui =>
            {
                Connect(ui, 2);
                // With no certificate, neither a subject nor an expiry line appears.
                Assert.Equal("載具\n  Container1\n    Public Key (RSA 2048 bit)\n    Private Key (RSA 2048 bit)", Tree(ui));
            });
        }

        [Fact]
        public void ChangePinChecksTheFieldsThenChangesIt()
        {
            Ui.Run(Layout.Make("TW"), "TW", ui =>
            {
                Connect(ui, 2);
                Ui.Control<TabControl>(ui.Token, "tabControl1").SelectedTab = Ui.Control<TabPage>(ui.Token, "tabPIN");
                // Five tries in order: empty fields, five digits, a mismatch, a wrong old PIN that
                // reports a code, then a valid change.
                foreach (string[] pins in new[] { new[] { "", "", "" }, new[] { "1234567890", "12345", "12345" }, new[] { "1234567890", "123456", "654321" },
                    new[] { "000000", "654321", "654321" }, new[] { "1234567890", "654321", "654321" } })
                {
                    Ui.Control<TextBox>(ui.Token, "txtOldPIN").Text = pins[0];
                    Ui.Control<TextBox>(ui.Token, "txtNewPIN").Text = pins[1];
                    Ui.Control<TextBox>(ui.Token, "txtConfirmPIN").Text = pins[2];
                    Ui.Control<Button>(ui.Token, "btnOK").PerformClick();
                }
                Assert.Equal(new[] { "請輸入密碼", "密碼長度至少需 6 碼", "新密碼與確認密碼不一致", "密碼變更失敗(0x000000A0)", "密碼變更成功" }, ui.Messages);
            });
        }

        /// <summary>
        /// Connects the first row, lets its watcher tick while the token opens, then makes the
        /// token look removed: the watcher stops and the drivers are scanned again.
        /// </summary>
        static void WatchThenRescan(Ui ui, string watcher, int rows, int token)
        {
            Connect(ui, rows);
            System.Windows.Forms.Timer timer = Ui.Control<System.Windows.Forms.Timer>(ui.Token, watcher);
            // The stand-in counts who holds the driver loaded: the ticks must free what they open.
            IDictionary drivers = (IDictionary)typeof(ActiveX2PKCS11Lib.AX2P11Class).GetField("Libraries", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            // The loaded-library record is looked up by the driver file's path; its Users value is
            // read before the ticks and compared after them.
            object driver = drivers[Ui.Control<PKCS11[]>(ui.Token, "_pkcs11s")[0].FilePath];
            FieldInfo users = driver.GetType().GetField("Users");
            object held = users.GetValue(driver);
            // 4.5 seconds of ticks while connected: the watcher keeps running, timer2 stays off
            // and nothing is shown.
            ui.Pump(4500);
            Assert.True(timer.Enabled);
            Assert.False(Ui.Control<System.Windows.Forms.Timer>(ui.Token, "timer2").Enabled);
            Assert.Empty(ui.Messages);
            Assert.Equal(held, users.GetValue(driver));

            // Once the token no longer opens, the watcher stops, both PIN boxes are disabled and
            // the grid fills again with the same number of rows.
            RemoveToken(ui, token);
            ui.Until(() => !timer.Enabled && !Ui.Control<TextBox>(ui.Token, "txtOldPIN").Enabled
                && !Ui.Control<TextBox>(ui.Token, "txtNewPIN").Enabled && Grid(ui).Rows.Count == rows, "rescan");
        }

        [Fact]
        public void RemovalWatcherRescansWhenTheTokenNoLongerOpens()
        {
            // TW watches with timer1, and its connected token is entry 0.
            Ui.Run(Layout.TW, "TW", ui => WatchThenRescan(ui, "timer1", 2, 0));
        }

        [Fact]
        public void CnRemovalWatcherTicksThenRescansWhenTheTokenNoLongerOpens()
        {
            // CN watches with timer3, and its connected token is entry 1 of the driver's list.
            Ui.Run(Layout.CN, "CN", ui => WatchThenRescan(ui, "timer3", 1, 1));
        }

        [Fact]
        public void CnRemovalWatcherWatchesADriverWithOneToken()
        {
            Ui.Run(Layout.CN, "CN", ui =>
            {
                Scanned(ui, 1);
                // Removes entries 1 and 2, leaving the driver one token, which is then entry 0.
                Ui.Control<PKCS11[]>(ui.Token, "_pkcs11s")[0].TokenList.RemoveRange(1, 2);
                WatchThenRescan(ui, "timer3", 1, 0);
            });
        }

        [Fact]
        public void CaPageShowsTheBrowserWhileTheAddressAnswersElseTheWarning()
        {
            HttpListener server = new HttpListener();
            // Binding port 0 lets the system pick a free port, which the listener takes once the
            // probe is stopped.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            server.Prefixes.Add("http://127.0.0.1:" + port + "/");
            server.Start();
            new Thread(() =>
            {
                try
                {
                    while (true)
                    {
                        HttpListenerContext context = server.GetContext();
                        // Each request gets a one-byte body; GetContext throws once the server
                        // stops, which ends the thread.
                        context.Response.Close(new byte[] { 1 }, false);
                    }
                }
                catch (Exception)
                {
                }
            }) { IsBackground = true }.Start();
            // Two addresses joined by '|': the first at port 1, the second the local server.
            Ui.Setting("CHT", "http://localhost:1/|http://127.0.0.1:" + port + "/");
            try
            {
                Ui.Run(Layout.TW, "TW", ui =>
                {
                    Scanned(ui, 2);
                    TabControl tabs = Ui.Control<TabControl>(ui.Token, "tabControl1");
                    // Each probe lets its connection go, so entering again finds the page again.
                    for (int i = 0; i < 3; i++)
                    {
                        // Leaving for the first tab and coming back enters the CA page again on
                        // each round.
                        tabs.SelectedIndex = 0;
                        tabs.SelectedTab = Ui.Control<TabPage>(ui.Token, "tabCert");
                        ui.Pump(200);
                        Assert.True(Ui.Control<WebBrowser>(ui.Token, "webBrowser1").Visible);
                        Assert.False(Ui.Control<GroupBox>(ui.Token, "groupBox1").Visible);
                    }

                    // With the server stopped, the page shows the warning group in place of the
                    // browser.
                    server.Stop();
                    tabs.SelectedIndex = 0;
                    tabs.SelectedTab = Ui.Control<TabPage>(ui.Token, "tabCert");
                    ui.Pump(200);
                    Assert.False(Ui.Control<WebBrowser>(ui.Token, "webBrowser1").Visible);
                    Assert.True(Ui.Control<GroupBox>(ui.Token, "groupBox1").Visible);
                });
            }
            finally
            {
                server.Close();
                // Puts back a CHT value holding only the port-1 address, so later windows do not
                // reach the closed server.
                Ui.Setting("CHT", "http://localhost:1/");
            }
        }
    }
}
