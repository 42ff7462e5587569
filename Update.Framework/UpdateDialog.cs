/*
 * Shows a small marquee window that, once visible, downloads an update file on a background thread
 * and then starts a separate updater program. Locations and program names come from the
 * updatesPath, updateFile and updateApplication app settings. When the work ends, the dialog
 * closes itself on the UI thread, first showing any error message.
 */
using System;
using System.Drawing;
using System.Net;
using System.Threading;
using System.Windows.Forms;
using System.Configuration;
using System.Diagnostics;

namespace Update.Framework
{
    public class UpdateDialog : Form
    {
        private const int BufferSize = 4096;
        private ProgressBar progressBar;
        private String UpdateFileName = ConfigurationManager.AppSettings["updateFile"];

        public UpdateDialog()
        {
            InitializeComponent();
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);

            if (Visible)
            {
                // Runs every time the form becomes visible, so the download does not block the UI
                // thread and freeze the marquee.
                Thread thread = new Thread(DownloadUpdates);
                thread.Start();
            }
        }

        private void DownloadUpdates()
        {
            string error = null;
            try
            {
                // The URL is updatesPath followed directly by the file name with no separator
                // added, so updatesPath must end with one; the file is saved beside the running
                // executable.
                using (WebClient webClient = new WebClient())
                    webClient.DownloadFile(ConfigurationManager.AppSettings["updatesPath"] + UpdateFileName, Application.StartupPath + "\\" + UpdateFileName);

                // start the configured update application
                ProcessStartInfo updaterInfo = new ProcessStartInfo();
                updaterInfo.CreateNoWindow = true;
                updaterInfo.FileName = ConfigurationManager.AppSettings["updateApplication"];
                updaterInfo.WorkingDirectory = Application.StartupPath;
                Process.Start(updaterInfo);
            }
            catch (Exception ex)
            {
                // Only the message is kept; it is shown to the user on the UI thread below.
                error = ex.Message;
            }
            // Unless the user has closed it, the dialog tells why the update failed, if it did, and closes.
            if (IsHandleCreated)
                BeginInvoke(new MethodInvoker(delegate
                {
                    if (error != null)
                        MessageBox.Show(this, error, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    Close();
                }));
        }

        private void InitializeComponent()
        {
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.SuspendLayout();
            // 
            // progressBar
            // 
            this.progressBar.Location = new System.Drawing.Point(12, 12);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(290, 23);
            this.progressBar.Step = 1;
            this.progressBar.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            this.progressBar.TabIndex = 0;
            this.progressBar.UseWaitCursor = true;
            // 
            // UpdateDialog
            // 
            this.ClientSize = new System.Drawing.Size(314, 47);
            this.Controls.Add(this.progressBar);
            this.Name = "UpdateDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Downloading updates. Please Wait.";
            this.ResumeLayout(false);

        }
    }
}
