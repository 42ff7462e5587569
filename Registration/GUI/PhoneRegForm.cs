/*
 * The constructor builds the details text after InitializeComponent has created the box. The OK
 * button's Click handler saves first, and its DialogResult then closes the dialog.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Registration.Managers;
using Registration.Utilities;
using Registration.WebSecuritySystem;

namespace Registration.GUI
{
    /// <summary>
    /// Fax registration dialog. It shows the user's details with this computer's hardware ID to be
    /// faxed. OK saves the user and the WaitForActivation state, as the online registration does;
    /// activation still waits for the service. Cancel saves nothing.
    /// </summary>
    public class PhoneRegForm : Form
    {
        private Label infoLabel;
        private TextBox detailsTextBox;
        private Button okButton;
        private Button cancelButton;
        private User user;

        public PhoneRegForm(User user)
        {
            this.user = user;
            // This must run before the details are filled in, since detailsTextBox is created
            // here.
            InitializeComponent();
            detailsTextBox.Text = "First name: " + user.FirstName + "\r\nLast name: " + user.LastName
                + "\r\nE-mail: " + user.Email + "\r\nSerial: " + user.Serial
                + "\r\nHardware ID: " + HardwareManager.GetHardwareId();
        }

        private void OkButton_Click(object sender, EventArgs e)
        {
            // The hardware ID is cleared before saving, while the text shown still carries this
            // machine's ID.
            user.HardwareId = "";
            UserManager.SaveUser(user);
            // Only the state goes to the registration file; no activation date is stored here.
            new SettingManager().SaveActivationStatus(StartUpFunctions.ActivationState.WaitForActivation);
        }

        private void InitializeComponent()
        {
            this.infoLabel = new Label();
            this.detailsTextBox = new TextBox();
            this.okButton = new Button();
            this.cancelButton = new Button();
            this.SuspendLayout();
            // 
            // infoLabel
            // 
            this.infoLabel.Location = new Point(16, 12);
            this.infoLabel.Name = "infoLabel";
            this.infoLabel.Size = new Size(345, 30);
            this.infoLabel.Text = "Please fax the details below to the support service. Your copy is activated once they are confirmed.";
            // 
            // detailsTextBox
            // 
            this.detailsTextBox.Location = new Point(19, 48);
            this.detailsTextBox.Multiline = true;
            this.detailsTextBox.Name = "detailsTextBox";
            this.detailsTextBox.ReadOnly = true;
            this.detailsTextBox.Size = new Size(342, 90);
            this.detailsTextBox.TabIndex = 0;
            // 
            // okButton
            // 
            this.okButton.DialogResult = DialogResult.OK;
            this.okButton.Location = new Point(54, 150);
            this.okButton.Name = "okButton";
            this.okButton.Size = new Size(121, 25);
            this.okButton.TabIndex = 1;
            this.okButton.Text = "OK";
            this.okButton.Click += new EventHandler(this.OkButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = DialogResult.Cancel;
            this.cancelButton.Location = new Point(195, 150);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new Size(121, 25);
            this.cancelButton.TabIndex = 2;
            this.cancelButton.Text = "Cancel";
            // 
            // PhoneRegForm
            // 
            this.AcceptButton = this.okButton;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new Size(382, 190);
            this.Controls.Add(this.infoLabel);
            this.Controls.Add(this.detailsTextBox);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PhoneRegForm";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Fax Registration";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
