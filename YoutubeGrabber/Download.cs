/*
 * Download_Load starts a background thread that runs DownloadMovie. Every control change from that
 * thread goes through Invoke with UiAction, either directly or through ShowProgress. The steps
 * are: find the video, stream it to the .flv file with percentage updates, then hand the file to
 * Converter, whose ConvertationEnded event adds the Complete page. An exception thrown inside
 * DownloadMovie shows its message and goes back to the start page.
 */
using System;
using System.IO;
using System.Net;
using System.Threading;
using System.Windows.Forms;
using MovieFinder;
using YoutubeGrabber.Controls;
using YoutubeGrabber.Multimedia;

namespace YoutubeGrabber
{
    /// <summary>
    /// Page between Start and Complete. Off the UI thread it finds the video, downloads it as
    /// folder\name.flv and converts it to the chosen format, showing the progress; then it shows
    /// Complete, or on a failure its message and Start again.
    /// </summary>
    public class Download : CommonForm
    {
        private System.Windows.Forms.PictureBox progressPicture;
        private System.Windows.Forms.Label statusLabel;
        private System.Windows.Forms.ProgressBar progressBar;

        private string url;
        private Format format;
        private Resolution resolution;
        private string folder;
        private string name;

        private delegate void UiAction();

        public Download(string url, Format format, Resolution resolution, string folder, string name)
        {
            this.url = url;
            this.format = format;
            this.resolution = resolution;
            this.folder = folder;
            this.name = name;
            InitializeComponent();
        }

        private void Download_Load(object sender, EventArgs e)
        {
            Decorate(this);
            Thread thread = new Thread(DownloadMovie);
            // As a background thread, it does not keep the process alive if the window closes
            // during a download.
            thread.IsBackground = true;
            thread.Start();
        }

        private void DownloadMovie()
        {
            try
            {
                ShowProgress("Looking for the video...", 0);
                Finder finder = new Finder();
                // The address may be typed without its scheme, as the example on Start shows it.
                finder.FindByUrl(url.Contains("://") ? url : "http://" + url);

                string movieFile = Path.Combine(folder, name + ".flv");
                ShowProgress("Downloading the video...", 0);
                // The response, its stream and the output file are all disposed, even when the
                // copy throws.
                using (WebResponse response = WebRequest.Create(finder.Result.MovieUrl).GetResponse())
                using (Stream input = response.GetResponseStream())
                using (Stream output = File.Create(movieFile))
                {
                    // The copy runs in 4096-byte chunks and writes only as many bytes as each Read
                    // returned.
                    byte[] buffer = new byte[4096];
                    long total = 0;
                    int read;
                    while ((read = input.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        output.Write(buffer, 0, read);
                        total += read;
                        // ContentLength is -1 when the server sends no length, and the bar then
                        // stays at 0. Multiplying by 100 before dividing avoids truncating to 0;
                        // for example, 1048576 of 4194304 bytes gives 25.
                        if (response.ContentLength > 0)
                            ShowProgress(null, (int)(total * 100 / response.ContentLength));
                    }
                }

                ShowProgress("Converting the video...", 100);
                string outputFile = Path.Combine(folder, name + format.Extension);
                Converter converter = new Converter();
                converter.InputFile = movieFile;
                converter.OutputFile = outputFile;
                converter.Format = format;
                converter.Resolution = resolution;
                // Invoke moves the adding of the Complete page onto the UI thread, whichever
                // thread raises the event.
                converter.ConvertationEnded += delegate
                {
                    Invoke(new UiAction(delegate { FormsContainer.Instance.Add("complete", new Complete(outputFile, url)); }));
                };
                converter.Convert();
            }
            catch (Exception ex)
            {
                // Pop removes this page and any page added after "start", then shows Start again.
                Invoke(new UiAction(delegate
                {
                    GMessageBox.ShowError(ex.Message);
                    FormsContainer.Instance.Pop("start");
                }));
            }
        }

        /// <summary>
        /// Shows the step (unless null) and the percentage done, on the UI thread.
        /// </summary>
        private void ShowProgress(string step, int percent)
        {
            // Invoke blocks the worker until the UI thread has applied the change, so updates
            // arrive in order.
            Invoke(new UiAction(delegate
            {
                if (step != null)
                    statusLabel.Text = step;
                // ProgressBar.Value throws outside 0 to 100. The copy loop keeps it in range as
                // long as total does not exceed ContentLength.
                progressBar.Value = percent;
            }));
        }

        private void InitializeComponent()
        {
            this.progressPicture = new System.Windows.Forms.PictureBox();
            this.statusLabel = new System.Windows.Forms.Label();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            ((System.ComponentModel.ISupportInitialize)(this.progressPicture)).BeginInit();
            this.SuspendLayout();
            // 
            // progressPicture
            // 
            this.progressPicture.Image = global::YoutubeGrabber.Properties.Resources.progress;
            this.progressPicture.Location = new System.Drawing.Point(38, 27);
            this.progressPicture.Name = "progressPicture";
            this.progressPicture.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.progressPicture.TabStop = false;
            // 
            // statusLabel
            // 
            this.statusLabel.AutoSize = true;
            this.statusLabel.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.statusLabel.ForeColor = System.Drawing.Color.White;
            this.statusLabel.Location = new System.Drawing.Point(17, 100);
            this.statusLabel.Name = "statusLabel";
            // 
            // progressBar
            // 
            this.progressBar.Location = new System.Drawing.Point(17, 125);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(274, 20);
            // 
            // Download
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.statusLabel);
            this.Controls.Add(this.progressPicture);
            this.Name = "Download";
            this.Size = new System.Drawing.Size(308, 468);
            this.Load += new System.EventHandler(this.Download_Load);
            ((System.ComponentModel.ISupportInitialize)(this.progressPicture)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
