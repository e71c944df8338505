/*
 * Starts the Windows Forms application and shows a main window whose tab control fills the form,
 * with one page per view. Main sets visual styles and text rendering first, then runs the message
 * loop until MainForm closes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ClientInspector
{
    static class Program
    {
        /// <summary>
        /// The main window: a tab page each for the TokenView and the ManageView.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            // This must come before any window is created, or it throws InvalidOperationException.
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainForm());
        }
    }

    public class MainForm : Form
    {
        public MainForm()
        {
            Text = "ClientInspector";
            ClientSize = new Size(800, 560);
            TabControl tabs = new TabControl { Dock = DockStyle.Fill };
            tabs.TabPages.Add(Page("載具檢測", new TokenView()));
            tabs.TabPages.Add(Page("載具管理", new ManageView()));
            Controls.Add(tabs);
        }

        static TabPage Page(string text, Control view)
        {
            TabPage page = new TabPage(text);
            view.Dock = DockStyle.Fill;
            page.Controls.Add(view);
            return page;
        }
    }
}
