/*
 * Collects a video address, an output format, a resolution and a save path, then hands them to a
 * new Download registered in FormsContainer. The constructor prefills the address and wires the
 * browse and format handlers. Start_Load then fills the format list, and selecting its first entry
 * runs FormatChangedHandler, which rebuilds the resolution list and swaps the path's extension.
 * currentPath is rewritten together with textBoxFolder by the browse dialog,
 * ChangeFileExtensionInTextBox and SetFilePathInTextBox. On click, the typed path is split into
 * folder and name and checked before the download is added.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using YoutubeGrabber.Taf;
using YoutubeGrabber.Controls;
using Registration.Utilities;
using YoutubeGrabber.Multimedia;

namespace YoutubeGrabber
{
    /// <summary>
    /// Main form: takes the page address, format, size and quality, and output path, then starts a
    /// download.
    /// </summary>
    public class Start : CommonForm
    {
        private System.Windows.Forms.LinkLabel tellFriendsLink;
        private System.Windows.Forms.LinkLabel reasonsLink;
        private System.Windows.Forms.TextBox url;
        private System.Windows.Forms.Label urlLabel;
        private System.Windows.Forms.Label urlExplainLabel;
        private System.Windows.Forms.ComboBox formatCombo;
        private System.Windows.Forms.Label formatLabel;
        private System.Windows.Forms.Label destinationLabel;
        private System.Windows.Forms.PictureBox startPicture;
        private System.Windows.Forms.TextBox textBoxFolder;
        private System.Windows.Forms.Button buttonBrowse;
        private System.Windows.Forms.ComboBox comboBoxResolution;
        private System.Windows.Forms.Label labelSize;

        /// <summary>
        /// Designer container released in Dispose; nothing in this class assigns it, so Dispose
        /// here only reaches the base call.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// The path of textBoxFolder, taken again when Start is clicked, so a path typed by hand
        /// counts too.
        /// </summary>
        private string currentPath;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds and places the controls with layout suspended until all are added. The start
        /// picture, tell a friend link and Load are wired here, while the browse and format
        /// handlers are attached in the constructor.
        /// </summary>
        private void InitializeComponent()
        {
            this.tellFriendsLink = new System.Windows.Forms.LinkLabel();
            this.reasonsLink = new System.Windows.Forms.LinkLabel();
            this.url = new System.Windows.Forms.TextBox();
            this.urlLabel = new System.Windows.Forms.Label();
            this.urlExplainLabel = new System.Windows.Forms.Label();
            this.formatCombo = new System.Windows.Forms.ComboBox();
            this.formatLabel = new System.Windows.Forms.Label();
            this.destinationLabel = new System.Windows.Forms.Label();
            this.startPicture = new System.Windows.Forms.PictureBox();
            this.textBoxFolder = new System.Windows.Forms.TextBox();
            this.buttonBrowse = new System.Windows.Forms.Button();
            this.comboBoxResolution = new System.Windows.Forms.ComboBox();
            this.labelSize = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.startPicture)).BeginInit();
            this.SuspendLayout();
            // 
            // tellFriendsLink
            // 
            this.tellFriendsLink.AutoSize = true;
            this.tellFriendsLink.BackColor = System.Drawing.Color.Transparent;
            this.tellFriendsLink.Cursor = System.Windows.Forms.Cursors.Hand;
            this.tellFriendsLink.DisabledLinkColor = System.Drawing.Color.Gray;
            this.tellFriendsLink.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.tellFriendsLink.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.tellFriendsLink.ImageKey = "(none)";
            this.tellFriendsLink.LinkColor = System.Drawing.Color.White;
            this.tellFriendsLink.Location = new System.Drawing.Point(30, 397);
            this.tellFriendsLink.Name = "tellFriendsLink";
            this.tellFriendsLink.Size = new System.Drawing.Size(241, 13);
            this.tellFriendsLink.TabIndex = 1;
            this.tellFriendsLink.TabStop = true;
            this.tellFriendsLink.Text = "Tell friends about YouTube Clip Extractor";
            this.tellFriendsLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.TellAFriendHandler);
            // 
            // reasonsLink
            // 
            this.reasonsLink.AutoSize = true;
            this.reasonsLink.BackColor = System.Drawing.Color.Transparent;
            this.reasonsLink.Cursor = System.Windows.Forms.Cursors.Hand;
            this.reasonsLink.DisabledLinkColor = System.Drawing.Color.Gray;
            this.reasonsLink.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.reasonsLink.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.reasonsLink.ImageKey = "(none)";
            this.reasonsLink.LinkColor = System.Drawing.Color.White;
            this.reasonsLink.Location = new System.Drawing.Point(47, 422);
            this.reasonsLink.Name = "reasonsLink";
            this.reasonsLink.Size = new System.Drawing.Size(205, 13);
            this.reasonsLink.TabIndex = 1;
            this.reasonsLink.TabStop = true;
            this.reasonsLink.Text = "5 reasons to get Clip Extractor Pro";
            this.reasonsLink.Visible = false;
            // 
            // url
            // 
            this.url.Location = new System.Drawing.Point(17, 36);
            this.url.Name = "url";
            this.url.Size = new System.Drawing.Size(266, 20);
            this.url.TabIndex = 2;
            // 
            // urlLabel
            // 
            this.urlLabel.AutoSize = true;
            this.urlLabel.BackColor = System.Drawing.Color.Transparent;
            this.urlLabel.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.urlLabel.ForeColor = System.Drawing.Color.White;
            this.urlLabel.Location = new System.Drawing.Point(14, 20);
            this.urlLabel.Name = "urlLabel";
            this.urlLabel.Size = new System.Drawing.Size(254, 13);
            this.urlLabel.TabIndex = 3;
            this.urlLabel.Text = "Enter URL of the specific video if necessary";
            // 
            // urlExplainLabel
            // 
            this.urlExplainLabel.AutoSize = true;
            this.urlExplainLabel.BackColor = System.Drawing.Color.Transparent;
            this.urlExplainLabel.Font = new System.Drawing.Font("Verdana", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.urlExplainLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(214)))), ((int)(((byte)(214)))));
            this.urlExplainLabel.Location = new System.Drawing.Point(17, 56);
            this.urlExplainLabel.Name = "urlExplainLabel";
            this.urlExplainLabel.Size = new System.Drawing.Size(243, 12);
            this.urlExplainLabel.TabIndex = 4;
            this.urlExplainLabel.Text = "ex: www.youtube.com/watch?v=2pUlpnJHtg";
            // 
            // formatCombo
            // 
            this.formatCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.formatCombo.FormattingEnabled = true;
            this.formatCombo.Location = new System.Drawing.Point(17, 92);
            this.formatCombo.Name = "formatCombo";
            this.formatCombo.Size = new System.Drawing.Size(266, 21);
            this.formatCombo.TabIndex = 5;
            // 
            // formatLabel
            // 
            this.formatLabel.AutoSize = true;
            this.formatLabel.BackColor = System.Drawing.Color.Transparent;
            this.formatLabel.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.formatLabel.ForeColor = System.Drawing.Color.White;
            this.formatLabel.Location = new System.Drawing.Point(14, 76);
            this.formatLabel.Name = "formatLabel";
            this.formatLabel.Size = new System.Drawing.Size(84, 13);
            this.formatLabel.TabIndex = 6;
            this.formatLabel.Text = "Select format";
            // 
            // destinationLabel
            // 
            this.destinationLabel.AutoSize = true;
            this.destinationLabel.BackColor = System.Drawing.Color.Transparent;
            this.destinationLabel.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.destinationLabel.ForeColor = System.Drawing.Color.White;
            this.destinationLabel.Location = new System.Drawing.Point(16, 182);
            this.destinationLabel.Name = "destinationLabel";
            this.destinationLabel.Size = new System.Drawing.Size(116, 13);
            this.destinationLabel.TabIndex = 6;
            this.destinationLabel.Text = "Choose destination";
            // 
            // startPicture
            // 
            this.startPicture.BackColor = System.Drawing.Color.Transparent;
            this.startPicture.Cursor = System.Windows.Forms.Cursors.Hand;
            this.startPicture.Image = global::YoutubeGrabber.Properties.Resources.start_download;
            this.startPicture.Location = new System.Drawing.Point(78, 337);
            this.startPicture.Name = "startPicture";
            this.startPicture.Size = new System.Drawing.Size(153, 51);
            this.startPicture.TabIndex = 8;
            this.startPicture.TabStop = false;
            this.startPicture.Click += new System.EventHandler(this.StartPicture_Click);
            // 
            // textBoxFolder
            // 
            this.textBoxFolder.Location = new System.Drawing.Point(19, 201);
            this.textBoxFolder.Name = "textBoxFolder";
            this.textBoxFolder.Size = new System.Drawing.Size(195, 20);
            this.textBoxFolder.TabIndex = 3;
            // 
            // buttonBrowse
            // 
            this.buttonBrowse.Location = new System.Drawing.Point(220, 201);
            this.buttonBrowse.Name = "buttonBrowse";
            this.buttonBrowse.Size = new System.Drawing.Size(63, 23);
            this.buttonBrowse.TabIndex = 4;
            this.buttonBrowse.Text = "Browse";
            this.buttonBrowse.UseVisualStyleBackColor = true;
            // 
            // comboBoxResolution
            // 
            this.comboBoxResolution.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxResolution.FormattingEnabled = true;
            this.comboBoxResolution.Location = new System.Drawing.Point(17, 147);
            this.comboBoxResolution.Name = "comboBoxResolution";
            this.comboBoxResolution.Size = new System.Drawing.Size(266, 21);
            this.comboBoxResolution.TabIndex = 11;
            // 
            // labelSize
            // 
            this.labelSize.AutoSize = true;
            this.labelSize.BackColor = System.Drawing.Color.Transparent;
            this.labelSize.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelSize.ForeColor = System.Drawing.Color.White;
            this.labelSize.Location = new System.Drawing.Point(14, 130);
            this.labelSize.Name = "labelSize";
            this.labelSize.Size = new System.Drawing.Size(185, 13);
            this.labelSize.TabIndex = 12;
            this.labelSize.Text = "Choose screen size and quality";
            // 
            // Start
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.Controls.Add(this.labelSize);
            this.Controls.Add(this.comboBoxResolution);
            this.Controls.Add(this.buttonBrowse);
            this.Controls.Add(this.textBoxFolder);
            this.Controls.Add(this.startPicture);
            this.Controls.Add(this.destinationLabel);
            this.Controls.Add(this.formatLabel);
            this.Controls.Add(this.formatCombo);
            this.Controls.Add(this.urlExplainLabel);
            this.Controls.Add(this.urlLabel);
            this.Controls.Add(this.url);
            this.Controls.Add(this.reasonsLink);
            this.Controls.Add(this.tellFriendsLink);
            this.Name = "Start";
            this.Size = new System.Drawing.Size(308, 468);
            this.Load += new System.EventHandler(this.Start_Load);
            ((System.ComponentModel.ISupportInitialize)(this.startPicture)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        public Start()
        {
            InitializeComponent();
            // Prefills the address from the active Internet Explorer page.
            url.Text = ClipExtractor.Shared.Utilities.IEutilities.GetActiveIEUrl();
            // These run before Load, so FormatChangedHandler is already subscribed when Start_Load
            // sets the first format.
            buttonBrowse.Click += new EventHandler(this.ButtonBrowseClickHandler);
            formatCombo.SelectedIndexChanged += new EventHandler(this.FormatChangedHandler);
        }

        private void FormatChangedHandler(object sender, EventArgs e)
        {
            // The extension is updated before the resolution list is rebuilt.
            ChangeFileExtensionInTextBox();
            // After Clear the resolution combo has no selection until one of the branches below
            // sets index 0.
            comboBoxResolution.Items.Clear();
            // Index 4 gets the 3gp sizes and 5 and 6 only the default entry; these indices must
            // match FormatCollection's order.
            if (formatCombo.SelectedIndex == 4)
            {
                comboBoxResolution.Items.AddRange(ResolutionCollection.Instance3gp.ToArray());
                comboBoxResolution.SelectedIndex = 0;
            }
            else if (formatCombo.SelectedIndex != 5 && formatCombo.SelectedIndex != 6)
            {
                comboBoxResolution.Items.AddRange(ResolutionCollection.Instance.ToArray());
                comboBoxResolution.SelectedIndex = 0;
            }
            else
            {
                comboBoxResolution.Items.Add(ResolutionCollection.Instance[0]);
                comboBoxResolution.SelectedIndex = 0;
            }
        }

        private void ButtonBrowseClickHandler(object sender, EventArgs e)
        {
            SaveFileDialog dialog = new SaveFileDialog();
            var format = GetSelectedFormat();
            // The extension begins with a dot, which Remove(0, 1) strips, e.g. ".mp4" gives
            // "*.mp4".
            dialog.Filter = format.ToString() + " | *." + format.Extension.Remove(0, 1);
            // Opens the dialog on the current path so the user starts from the folder and name
            // already shown.
            dialog.FileName = textBoxFolder.Text;

            try
            {
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    currentPath = dialog.FileName;
                    textBoxFolder.Text = currentPath;
                }
            }
            catch (Exception ex)
            {
                // If the dialog fails on the current file name, the path falls back to the
                // default.
                GMessageBox.ShowExclamation(ex.Message);
                SetFilePathInTextBox();
            }
            // Reached whether the dialog succeeds, is cancelled or throws, because the try block
            // catches every exception.
            dialog.Dispose();
        }

        private void Start_Load(object sender, EventArgs e)
        {
            Decorate(this);
            formatCombo.Items.AddRange(FormatCollection.Instance.ToArray());
            // Setting the index raises FormatChangedHandler, which fills the resolution list; the
            // default path is then written anyway.
            formatCombo.SelectedIndex = 0;
            SetFilePathInTextBox();
        }

        private void ChangeFileExtensionInTextBox()
        {
            try
            {
                // currentPath follows only when the replace succeeds; otherwise the catch rewrites
                // both through SetFilePathInTextBox.
                textBoxFolder.Text = FileManager.ReplaceFileExtension(textBoxFolder.Text, GetSelectedFormat().Extension);
                currentPath = textBoxFolder.Text;
            }
            catch (Exception)
            {
                // Any failure replacing the extension falls back to the default path.
                SetFilePathInTextBox();
            }
        }

        private void SetFilePathInTextBox()
        {
            // Default is "new movie" plus the format's extension in the user's Documents folder.
            textBoxFolder.Text = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\new movie" + GetSelectedFormat().Extension;
            currentPath = textBoxFolder.Text;
        }

        private Format GetSelectedFormat()
        {
            // -1 means nothing is selected; callers get null.
            if (formatCombo.SelectedIndex == -1)
                return null;
            // The cast holds because Start_Load fills this combo only from FormatCollection.
            return (Format)formatCombo.Items[formatCombo.SelectedIndex];
        }

        private void StartPicture_Click(object sender, EventArgs e)
        {
            currentPath = textBoxFolder.Text;
            // Both parts come from the text as typed, so an edited path is used even if Browse was
            // never pressed.
            string folder = FileManager.GetFileFolder(currentPath);
            string name = FileManager.GetFileNameWithoutFolderNorExtension(currentPath);

            Format format = GetSelectedFormat();
            Resolution resolution = GetResolution();

            // Checks run in order (address, then folder, then format); only the first failure is
            // shown.
            if (string.Empty == url.Text)
            {
                Blink(urlLabel);
            }
            else if (folder == string.Empty || !Directory.Exists(folder))
            {
                // Fires for an empty folder or one that does not exist on disk; no folder is
                // created.
                Blink(destinationLabel);
            }
            else if (format == null)
            {
                MessageBox.Show("Please select correct video format", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                // The resolution passed may be null if nothing is selected.
                FormsContainer.Instance.Add("download", new Download(url.Text, format, resolution, folder, name));
            }
        }

        private Resolution GetResolution()
        {
            if (comboBoxResolution.SelectedIndex == -1)
                return null;
            // Items come only from ResolutionCollection, added in FormatChangedHandler, so the
            // cast matches.
            return (Resolution)comboBoxResolution.Items[comboBoxResolution.SelectedIndex];
        }

        // Opens the tell a friend link
        private void TellAFriendHandler(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // A new TafManager is created on each click; nothing is kept between clicks.
            new TafManager().OpenTafLink();
        }
    }
}
