using System;
using System.Collections.Generic;
using System.Configuration;
using System.Drawing;
using System.Windows.Forms;
using Update.Framework;
using YoutubeGrabber.Controls;

namespace YoutubeGrabber
{
    /// <summary>
    /// Main window. It shows one page at a time and keeps the pages under names, in the order they
    /// were added; it starts on Start, kept as "start".
    /// </summary>
    public class FormsContainer : Form
    {
        private static FormsContainer instance = null;
        public static FormsContainer Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new FormsContainer();
                }
                return instance;
            }
        }

        private List<string> names = new List<string>();
        private List<Control> pages = new List<Control>();

        private FormsContainer()
        {
            this.ClientSize = new Size(308, 468);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = ConfigurationManager.AppSettings["appName"];
            Add("start", new Start());
        }

        /// <summary>
        /// Shows page in place of the current one and keeps it under name.
        /// </summary>
        public void Add(string name, Control page)
        {
            if (pages.Count > 0)
                pages[pages.Count - 1].Hide();
            names.Add(name);
            pages.Add(page);
            Controls.Add(page);
        }

        /// <summary>
        /// Goes back to the page kept under name and drops the pages added after it.
        /// </summary>
        public void Pop(string name)
        {
            int index = names.IndexOf(name);
            while (pages.Count > index + 1)
            {
                Controls.Remove(pages[pages.Count - 1]);
                names.RemoveAt(pages.Count - 1);
                pages.RemoveAt(pages.Count - 1);
            }
            pages[index].Show();
        }

        /// <summary>
        /// When first shown, offers a newer version when the update service has one.
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            UpdateManager updateManager = new UpdateManager();
            if (updateManager.CanUpdate() && GMessageBox.ShowQuestion("A new version is available. Would you like to install it now?") == GMessageBox.Result.Yes)
            {
                updateManager.InstallUpdates(this);
            }
        }
    }
}
