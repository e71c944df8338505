using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;

namespace ClientInspector.Tests
{
    /// <summary>
    /// Runs a test on a UI thread of its own with the program's main window, and answers the modal
    /// dialogs it opens as a user would, from a timer on that thread: PIN prompts from Pins (Cancel
    /// when none is left), message boxes with Answer (their texts go to Messages), any other dialog
    /// through OnDialog.
    /// </summary>
    public sealed class Ui
    {
        public readonly Queue<string> Pins = new Queue<string>();
        public readonly List<string> Messages = new List<string>();
        public readonly List<Exception> Errors = new List<Exception>();
        public DialogResult Answer = DialogResult.OK;
        public Action<Form> OnDialog = dialog => dialog.DialogResult = DialogResult.Cancel;
        public MainForm Window;
        readonly Dictionary<Form, DateTime> answered = new Dictionary<Form, DateTime>();
        readonly HashSet<Form> busy = new HashSet<Form>();

        public TokenView Token { get { return (TokenView)Window.Controls[0].Controls[0].Controls[0]; } }
        public ManageView Manage { get { return (ManageView)Window.Controls[0].Controls[1].Controls[0]; } }

        /// <summary>
        /// Sets one of the program's appSettings (Country, CHT, ...) for the views made after this.
        /// </summary>
        public static void Setting(string key, string value)
        {
            Configuration config = ConfigurationManager.OpenMappedExeConfiguration(
                new ExeConfigurationFileMap { ExeConfigFilename = AppDomain.CurrentDomain.SetupInformation.ConfigurationFile }, ConfigurationUserLevel.None);
            config.AppSettings.Settings.Remove(key);
            config.AppSettings.Settings.Add(key, value);
            config.Save();
            // Mono keeps the configuration it read first and ignores RefreshSection: drop it so the file is read again.
            object system = typeof(ConfigurationManager).GetField("configSystem", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            system.GetType().GetField("cfg", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(system, null);
        }

        /// <summary>
        /// Mono's Windows Forms stays with the first thread that used it, so every test runs on this one.
        /// </summary>
        static readonly BlockingCollection<Action> Work = new BlockingCollection<Action>();
        static Ui current;

        static Ui()
        {
            Thread thread = new Thread(() =>
            {
                Application.ThreadException += (s, e) => current.Errors.Add(e.Exception);
                foreach (Action action in Work.GetConsumingEnumerable())
                {
                    action();
                }
            });
            thread.IsBackground = true;
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
        }

        /// <summary>
        /// Opens the main window on the layout given, as the program does, and runs the test with it.
        /// </summary>
        public static void Run(string layout, string country, Action<Ui> test)
        {
            Layout.Use(layout);
            Setting("Country", country);
            Exception failure = null;
            ManualResetEvent done = new ManualResetEvent(false);
            Work.Add(() =>
            {
                Ui ui = current = new Ui();
                System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
                timer.Tick += (s, e) => ui.AnswerDialogs();
                timer.Start();
                try
                {
                    ui.Window = new MainForm();
                    ui.Window.Show();
                    test(ui);
                    ui.Pump(300);
                    if (ui.Errors.Count > 0)
                    {
                        throw ui.Errors[0];
                    }
                }
                catch (Exception ex)
                {
                    failure = ex;
                }
                finally
                {
                    timer.Dispose();
                    if (ui.Window != null)
                    {
                        ui.Window.Dispose();
                    }
                    done.Set();
                }
            });
            if (!done.WaitOne(TimeSpan.FromMinutes(2)))
            {
                throw new TimeoutException("the window did not finish the test");
            }
            if (failure != null)
            {
                ExceptionDispatchInfo.Capture(failure).Throw();
            }
        }

        /// <summary>
        /// Answers each open modal dialog; one still open a second after its answer, with nothing
        /// opened over it, is answered again.
        /// </summary>
        void AnswerDialogs()
        {
            foreach (Form closed in answered.Keys.Where(f => !f.Visible).ToList())
            {
                answered.Remove(closed);
            }
            List<Form> open = Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible).ToList();
            Form dialog = open.LastOrDefault();
            if (dialog == null || busy.Contains(dialog) || (answered.ContainsKey(dialog) && DateTime.Now - answered[dialog] < TimeSpan.FromSeconds(1)))
            {
                return;
            }
            bool again = answered.ContainsKey(dialog);
            answered[dialog] = DateTime.Now;
            if (dialog is LoginDialog)
            {
                if (!again && Pins.Count == 0)
                {
                    dialog.DialogResult = DialogResult.Cancel;
                    return;
                }
                if (!again)
                {
                    Control<TextBox>(dialog, "txtPIN").Text = Pins.Dequeue();
                }
                Control<Button>(dialog, "btnOK").PerformClick();
            }
            else if (dialog.GetType().Name == "MessageBoxForm")
            {
                if (!again)
                {
                    Messages.Add((string)dialog.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog));
                }
                dialog.DialogResult = Answer;
            }
            else
            {
                // Posted, so that a message box it opens is answered by a later tick.
                busy.Add(dialog);
                dialog.BeginInvoke((Action)(() =>
                {
                    try
                    {
                        OnDialog(dialog);
                    }
                    finally
                    {
                        busy.Remove(dialog);
                    }
                }));
            }
        }

        /// <summary>
        /// Lets the window work (workers, timers, dialogs) until the condition holds.
        /// </summary>
        public void Until(Func<bool> condition, string what, int milliseconds = 15000)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!condition())
            {
                if (watch.ElapsedMilliseconds > milliseconds)
                {
                    throw new TimeoutException(what + "; messages: " + string.Join(" | ", Messages));
                }
                Pump(20);
            }
        }

        public void Pump(int milliseconds)
        {
            Stopwatch watch = Stopwatch.StartNew();
            do
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            while (watch.ElapsedMilliseconds < milliseconds);
        }

        /// <summary>
        /// A field of a view or dialog: one of its controls, timers or other parts.
        /// </summary>
        public static T Control<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        /// <summary>
        /// Clicks a cell of the driver grid.
        /// </summary>
        public void ClickRow(int row)
        {
            DataGridView grid = Control<DataGridView>(Token, "dgList");
            typeof(DataGridView).GetMethod("OnCellClick", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(grid, new object[] { new DataGridViewCellEventArgs(0, row) });
        }

        /// <summary>
        /// The tree's nodes, one line each, indented by depth.
        /// </summary>
        public static string Tree(TreeView tree)
        {
            return string.Join("\n", Nodes(tree.Nodes, ""));
        }

        static IEnumerable<string> Nodes(TreeNodeCollection nodes, string indent)
        {
            foreach (TreeNode node in nodes)
            {
                yield return indent + node.Text;
                foreach (string child in Nodes(node.Nodes, indent + "  "))
                {
                    yield return child;
                }
            }
        }
    }
}
