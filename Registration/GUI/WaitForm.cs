/*
 * Defines a small fixed tool window with a label and a marquee progress bar, shown under a wait
 * cursor, without a taskbar entry and centred on its parent. The label is public so callers can
 * change its text. The form itself starts no work and closes only when code calls Close.
 */
using System.Windows.Forms;
using Registration.WebSecuritySystem;
using Registration.Managers;
using Registration.Utilities;

namespace Registration.GUI
{
    public class WaitForm : Form
    {
        private System.Windows.Forms.ProgressBar progressBar1;
        public System.Windows.Forms.Label waitFormLabel;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public WaitForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Designer components are disposed only on an explicit Dispose, not from the finalizer
            // path.
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            
			this.progressBar1 = new System.Windows.Forms.ProgressBar();
			this.waitFormLabel = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// progressBar1
			// 
			this.progressBar1.Location = new System.Drawing.Point(115, 12);
			this.progressBar1.Name = "progressBar1";
			this.progressBar1.Size = new System.Drawing.Size(202, 15);
			this.progressBar1.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
			this.progressBar1.TabIndex = 0;
			this.progressBar1.UseWaitCursor = true;
			this.progressBar1.Value = 1;
			// 
			// waitFormLabel
			// 
			this.waitFormLabel.AutoSize = true;
			this.waitFormLabel.Location = new System.Drawing.Point(18, 13);
			this.waitFormLabel.Name = "waitFormLabel";
			this.waitFormLabel.Size = new System.Drawing.Size(70, 13);
			this.waitFormLabel.TabIndex = 1;
			this.waitFormLabel.Text = "Please wait...";
			this.waitFormLabel.UseWaitCursor = true;
			// 
			// WaitForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(329, 39);
			this.Controls.Add(this.waitFormLabel);
			this.Controls.Add(this.progressBar1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "WaitForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Please wait";
			this.UseWaitCursor = true;
			this.ResumeLayout(false);
			this.PerformLayout();
			
        }
        #endregion
    }
}
