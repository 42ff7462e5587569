/*
 * Shows the screen that appears once a download has finished, with links to open the saved file,
 * go back to the start screen, or tell friends through TafManager. The constructor stores the file
 * path and video link, then builds the controls. On Load, Decorate styles the whole form.
 * Navigation goes through the shared FormsContainer.Instance. The mail helpers build a mailto
 * string and pass it to the shell.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using System.ComponentModel;
using System.Text;
using YoutubeGrabber.Taf;
using System.Configuration;

namespace YoutubeGrabber
{
    /// <summary>
    /// Complete.
    /// </summary>
    public class Complete : CommonForm
    {
       /// <summary>
       /// Path of the saved video. openLink_LinkClicked hands it to the shell unchanged, so it must
       /// point to an existing file.
       /// </summary>
       private string outputFile;
       private string linkToMovie;
       
       /// <summary>
       /// Takes the saved file path and the video link; both are stored before InitializeComponent
       /// so handlers wired there can read them.
       /// </summary>
       public Complete(string outputFile, string linkToMovie)
       {
          this.outputFile = outputFile;
          this.linkToMovie = linkToMovie;
          InitializeComponent();
       }
	    private System.Windows.Forms.PictureBox completedPicture;
	    private System.Windows.Forms.LinkLabel openLink;
	    private System.Windows.Forms.PictureBox startNewPicture;
	    private System.Windows.Forms.LinkLabel reasonsLink;
	    private System.Windows.Forms.LinkLabel tellFriendsLink;

       /// <summary>
       /// Styling runs on Load, after the designer has added every child control, so Decorate sees
       /// them all.
       /// </summary>
       private void Complete_Load(object sender, EventArgs e)
       {
          this.Decorate(this);	
          
       }

      /// <summary>
      /// Clicking the picture is the only way shown to leave this screen.
      /// </summary>
      private void startNewPicture_Click(object sender, EventArgs e)
      {
         // Returns to the form registered as "start" so another download can begin.
         FormsContainer.Instance.Pop("start");
      }

      private void openLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
      {
         // The saved file is started by path, so the system opens it with the program registered
         // for its type; a missing file or empty path makes Start throw.
         Process p = new Process();
         p.StartInfo.FileName = this.outputFile;
         p.Start();
         // Close frees only the Process component; the program the shell started keeps running.
         p.Close();
      }
      private System.Windows.Forms.LinkLabel linkLabelEmailVideo;
      private System.ComponentModel.IContainer components = null;

      private void EmailVideoClickHandler(object sender, LinkLabelLinkClickedEventArgs e)
      {
      }

      /// <summary>
      /// UseShellExecute is set so a mailto string goes to the default mail client rather than
      /// being run as a program.
      /// </summary>
      private void OpenMailClient(string mailingString)
      {         
         Process p = new Process();
         p.StartInfo.FileName = mailingString;
         p.StartInfo.UseShellExecute = true;
         p.StartInfo.RedirectStandardOutput = false;
         p.Start();
         // Dispose frees only this Process object and does not end the mail client it launched.
         p.Dispose();  
      }

      private string GetMailingString()
      {
         StringBuilder body = new StringBuilder();
         // The string must start with the mailto scheme for the shell to route it to the mail
         // client when it reaches OpenMailClient.
         body.Append("mailto:");
         // The application name is read from appSettings key "appName"; a missing key adds nothing
         // to the subject.
         body.Append("&subject=Get your FREE copy of " + System.Configuration.ConfigurationManager.AppSettings["appName"] + " today at ");
         body.Append("&body=Install ClipExtractor and http://www.video-tool.example");
         return body.ToString();
        
      }

      private void TellAFriendHandler(object sender, LinkLabelLinkClickedEventArgs e)
      {
         // A new TafManager is created on every click, so nothing carries over between clicks.
         TafManager tafManager = new TafManager();
         tafManager.OpenTafLink();
         
      }



      /// <summary>
      /// Clean up any resources being used.
      /// </summary>
      protected override void Dispose(bool disposing)
      {
          // Checking for null avoids a NullReferenceException when no designer container was ever
          // created.
          if (disposing && (components != null))
          {
		        components.Dispose();
          }
	    // The base call runs on both the disposing and finalizer paths, so the form's own handles
	    // are released either way.
	    base.Dispose(disposing);
      }
          
      #region Windows Form Designer generated code
      /// <summary>
      /// Required method for Designer support - do not modify
      /// the contents of this method with the code editor.
      /// </summary>
      private void InitializeComponent()
      {
	       this.openLink = new System.Windows.Forms.LinkLabel();
	       this.startNewPicture = new System.Windows.Forms.PictureBox();
	       this.completedPicture = new System.Windows.Forms.PictureBox();
	       this.reasonsLink = new System.Windows.Forms.LinkLabel();
	       this.tellFriendsLink = new System.Windows.Forms.LinkLabel();
	       this.linkLabelEmailVideo = new System.Windows.Forms.LinkLabel();
	       ((System.ComponentModel.ISupportInitialize)(this.startNewPicture)).BeginInit();
	       ((System.ComponentModel.ISupportInitialize)(this.completedPicture)).BeginInit();
	       this.SuspendLayout();
	       // 
	       // openLink
	       // 
	       this.openLink.AutoSize = true;
	       this.openLink.BackColor = System.Drawing.Color.Transparent;
	       this.openLink.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
	       this.openLink.LinkColor = System.Drawing.Color.White;
	       this.openLink.Location = new System.Drawing.Point(114, 105);
	       this.openLink.Name = "openLink";
	       this.openLink.Size = new System.Drawing.Size(72, 13);
	       this.openLink.TabIndex = 3;
	       this.openLink.TabStop = true;
	       this.openLink.Text = "Open video";
	       this.openLink.VisitedLinkColor = System.Drawing.Color.White;
	       this.openLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.openLink_LinkClicked);
	       // 
	       // startNewPicture
	       // 
	       this.startNewPicture.BackColor = System.Drawing.Color.Transparent;
	       this.startNewPicture.Cursor = System.Windows.Forms.Cursors.Hand;
	       this.startNewPicture.Image = global::YoutubeGrabber.Properties.Resources.start_new_download;
	       this.startNewPicture.Location = new System.Drawing.Point(91, 315);
	       this.startNewPicture.Name = "startNewPicture";
	       this.startNewPicture.Size = new System.Drawing.Size(127, 36);
	       this.startNewPicture.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
	       this.startNewPicture.TabIndex = 4;
	       this.startNewPicture.TabStop = false;
	       this.startNewPicture.Click += new System.EventHandler(this.startNewPicture_Click);
	       // 
	       // completedPicture
	       // 
	       this.completedPicture.Image = global::YoutubeGrabber.Properties.Resources.completed;
	       this.completedPicture.Location = new System.Drawing.Point(38, 27);
	       this.completedPicture.Name = "completedPicture";
	       this.completedPicture.Size = new System.Drawing.Size(225, 46);
	       this.completedPicture.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
	       this.completedPicture.TabIndex = 2;
	       this.completedPicture.TabStop = false;
	       // 
	       // reasonsLink
	       // 
	       this.reasonsLink.AutoSize = true;
	       this.reasonsLink.BackColor = System.Drawing.Color.Transparent;
	       this.reasonsLink.DisabledLinkColor = System.Drawing.Color.Gray;
	       this.reasonsLink.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
	       this.reasonsLink.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
	       this.reasonsLink.ImageKey = "(none)";
	       this.reasonsLink.LinkColor = System.Drawing.Color.White;
	       this.reasonsLink.Location = new System.Drawing.Point(58, 403);
	       this.reasonsLink.Name = "reasonsLink";
	       this.reasonsLink.Size = new System.Drawing.Size(205, 13);
	       this.reasonsLink.TabIndex = 6;
	       this.reasonsLink.TabStop = true;
	       this.reasonsLink.Text = "5 reasons to get Clip Extractor Pro";
	       this.reasonsLink.Visible = false;
	       // 
	       // tellFriendsLink
	       // 
	       this.tellFriendsLink.AutoSize = true;
	       this.tellFriendsLink.BackColor = System.Drawing.Color.Transparent;
	       this.tellFriendsLink.DisabledLinkColor = System.Drawing.Color.Gray;
	       this.tellFriendsLink.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
	       this.tellFriendsLink.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
	       this.tellFriendsLink.ImageKey = "(none)";
	       this.tellFriendsLink.LinkColor = System.Drawing.Color.White;
	       this.tellFriendsLink.Location = new System.Drawing.Point(41, 378);
	       this.tellFriendsLink.Name = "tellFriendsLink";
	       this.tellFriendsLink.Size = new System.Drawing.Size(241, 13);
	       this.tellFriendsLink.TabIndex = 5;
	       this.tellFriendsLink.TabStop = true;
	       this.tellFriendsLink.Text = "Tell friends about YouTube Clip Extractor";
	       this.tellFriendsLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.TellAFriendHandler);
	       // 
	       // linkLabelEmailVideo
	       // 
	       this.linkLabelEmailVideo.AutoSize = true;
	       this.linkLabelEmailVideo.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
	       this.linkLabelEmailVideo.LinkColor = System.Drawing.Color.White;
	       this.linkLabelEmailVideo.Location = new System.Drawing.Point(93, 131);
	       this.linkLabelEmailVideo.Name = "linkLabelEmailVideo";
	       this.linkLabelEmailVideo.Size = new System.Drawing.Size(117, 13);
	       this.linkLabelEmailVideo.TabIndex = 13;
	       this.linkLabelEmailVideo.TabStop = true;
	       this.linkLabelEmailVideo.Text = "E-mail link to video";
	       this.linkLabelEmailVideo.Visible = false;
	       this.linkLabelEmailVideo.VisitedLinkColor = System.Drawing.Color.White;
	       this.linkLabelEmailVideo.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.EmailVideoClickHandler);
	       // 
	       // Complete
	       // 
	       this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
	       this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
	       this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
	       this.Controls.Add(this.linkLabelEmailVideo);
	       this.Controls.Add(this.reasonsLink);
	       this.Controls.Add(this.tellFriendsLink);
	       this.Controls.Add(this.startNewPicture);
	       this.Controls.Add(this.openLink);
	       this.Controls.Add(this.completedPicture);
	       this.Name = "Complete";
	       this.Size = new System.Drawing.Size(308, 468);
	       this.Load += new System.EventHandler(this.Complete_Load);
	       ((System.ComponentModel.ISupportInitialize)(this.startNewPicture)).EndInit();
	       ((System.ComponentModel.ISupportInitialize)(this.completedPicture)).EndInit();
	       this.ResumeLayout(false);
	       this.PerformLayout();

      }
		
      #endregion
   }
}
