/*
 * Collects a user's name, e-mail and serial in a dialog and registers them with the SecuritySystem
 * service, either online or through a fax form. App settings shape the form when it is built. On
 * each Activate or link click they also decide whether a serial is generated from the e-mail or a
 * recovery URL is opened. Activate validates the fields, starts Register on a background thread,
 * and then blocks in a modal wait form held in the waitForm field. Register calls the service and
 * may follow up with a reregistration. On success it saves the user and the activation status. It
 * then releases the wait form, and on success this dialog too, through Invoke helpers that run on
 * the UI thread.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using System.Drawing.Text;
using Registration.Controls;
using Registration.Managers;
using Registration.WebSecuritySystem;
using Registration.Utilities;
using System.Configuration;
using System.Diagnostics;

namespace Registration.GUI
{
    /// <summary>
    /// Registration dialog. It collects name, e-mail and serial, then registers this copy, tied to
    /// the hardware ID, with the SecuritySystem service.
    /// </summary>
    public class StartForm : Form
    {
        private Label label1;
        private TextBox firstNameTextBox;
        private TextBox lastNameTextBox;
        private Label label2;
        private UTextBox emailTextBox;
        private Label label3;
        private TextBox serialTextBox;
        private Label label4;
        private Button ActivateButton;
        private Button CloseButton;
        private PictureBox pictureBox;
        private Label label5;
        private LinkLabel linkLabelGetCode;
        private Button buttonFaxReg;
        private CheckBox checkBoxAgreeToMails;
        /// <summary>
        /// Null when the parameterless constructor is used. In that case the painted header reads "
        /// Registration", and null is passed as is to GenerateOrRecoverSerial and to the User's
        /// ProjectName.
        /// </summary>
        private string projectCodeName;
        /// <summary>
        /// A new wait form is created on each Activate click. The worker thread closes it through
        /// ReturnToGuiThread or CloseForm, which both read this field.
        /// </summary>
        private WaitForm waitForm;
        private IContainer components = null;

        /// <summary>
        /// Texts for the outer switch in Register. The reactivation branch declares its own local
        /// texts instead of using these fields.
        /// </summary>
        private string badSerial = "Your serial number is incorrect, please provide a correct serial number.";
        private string serverCommunicationError = "A server communication error occured. Please try again later.";
        private string successfullActivation = "You have been successfully registered. An email has been sent to the address you gave us. Please check this account and click the link to activate your software.";
        private string successfullActivationNoDoubleOptin = "You software copy has been successfully registered and activated.";
        private string successfullActivationByPhone = "You have been successfully registered.";        
        private string serverSmtpError = "The server was unable to send you a Confirmation Link. Please try again later.";
        
        /// <summary>
        /// Leaves projectCodeName null and reads no app settings, so the designer layout is kept
        /// unchanged.
        /// </summary>
        public StartForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Reads app settings to adjust the layout. "free" licences hide the serial box and link,
        /// move the buttons and checkbox up, and shrink the client area so no empty space is left
        /// below.
        /// </summary>
        public StartForm(string projectCodeName)
        {
            this.projectCodeName = projectCodeName;
            InitializeComponent();

            // Convert.ToBoolean returns false for a missing key, so fax registration stays hidden
            // unless "offlineVersion" is set. Text other than true/false throws here.
            bool isOfflineVersion = Convert.ToBoolean(ConfigurationManager.AppSettings["offlineVersion"]);
            if (isOfflineVersion)
            {
                this.buttonFaxReg.Visible = true;
            }          

            // The comparison is exact and case-sensitive: "Free" or a missing key leaves the full
            // layout with the serial box and link visible.
            string licenseType = ConfigurationManager.AppSettings["licenseType"];
            if (licenseType == "free")
            {
                this.linkLabelGetCode.Text = "Get my FREE registration number NOW";
                this.linkLabelGetCode.LinkColor = Color.Orange;
                this.linkLabelGetCode.Visible = false;
                this.serialTextBox.Visible = false;                

                // The buttons move up from y=336 to y=260 and the checkbox from y=292 to y=220.
                // This closes the gap left by the hidden serial box (y=236) and link (y=267). The
                // new 300-pixel height then fits the 25-pixel buttons with 15 pixels to spare.
                this.ActivateButton.Location = new Point(54, 260);
                this.CloseButton.Location = new Point(195, 260);   
                this.checkBoxAgreeToMails.Location = new Point(19, 220);

                this.ClientSize = new Size(382, 300);
            }
        }

        /// <summary>
        /// Reactivation variant. The name and e-mail fields are disabled, so ValidateInputData
        /// skips them and Register takes the e-mail from the saved user.
        /// </summary>
        public StartForm(string windowText, string buttonText, string projectCodeName)
        {
            InitializeComponent();
            this.projectCodeName = projectCodeName;

            lastNameTextBox.Enabled = false;
            firstNameTextBox.Enabled = false;
            emailTextBox.Enabled = false;

            // These replace the designer defaults "Software Registration" and "Activate". Both
            // assignments come after InitializeComponent, which would otherwise overwrite them.
            this.Text = windowText;
            ActivateButton.Text = buttonText;
        }   

        /// <summary>
        /// InitializeComponent never creates a container for components, so it stays null and only
        /// the base disposal runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the designer layout: a 382x389 client area with every field and a hidden fax
        /// button. It also wires the Activate, Cancel, link, fax and header-paint handlers. Each
        /// constructor changes controls only after this call, because the control fields are null
        /// until it runs.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.firstNameTextBox = new TextBox();
            this.lastNameTextBox = new TextBox();
            this.label2 = new Label();
            this.label3 = new Label();
            this.serialTextBox = new TextBox();
            this.label4 = new Label();
            this.ActivateButton = new Button();
            this.CloseButton = new Button();
            this.label5 = new Label();
            this.linkLabelGetCode = new LinkLabel();
            this.buttonFaxReg = new Button();
            this.pictureBox = new PictureBox();
            this.checkBoxAgreeToMails = new CheckBox();
            this.emailTextBox = new UTextBox();
            ((ISupportInitialize)(this.pictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.ForeColor = Color.White;
            this.label1.Location = new Point(17, 55);
            this.label1.Name = "label1";
            this.label1.Size = new Size(58, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "First name:";
            // 
            // firstNameTextBox
            // 
            this.firstNameTextBox.Location = new Point(19, 71);
            this.firstNameTextBox.Name = "firstNameTextBox";
            this.firstNameTextBox.Size = new Size(342, 20);
            this.firstNameTextBox.TabIndex = 1;
            // 
            // lastNameTextBox
            // 
            this.lastNameTextBox.Location = new Point(19, 112);
            this.lastNameTextBox.Name = "lastNameTextBox";
            this.lastNameTextBox.Size = new Size(342, 20);
            this.lastNameTextBox.TabIndex = 3;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.ForeColor = Color.White;
            this.label2.Location = new Point(16, 96);
            this.label2.Name = "label2";
            this.label2.Size = new Size(59, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Last name:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.ForeColor = Color.White;
            this.label3.Location = new Point(16, 136);
            this.label3.Name = "label3";
            this.label3.Size = new Size(35, 13);
            this.label3.TabIndex = 4;
            this.label3.Text = "Email:";
            // 
            // serialTextBox
            // 
            this.serialTextBox.Location = new Point(18, 236);
            this.serialTextBox.Name = "serialTextBox";
            this.serialTextBox.Size = new Size(343, 20);
            this.serialTextBox.TabIndex = 7;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.ForeColor = Color.White;
            this.label4.Location = new Point(51, 190);
            this.label4.Name = "label4";
            this.label4.Size = new Size(104, 13);
            this.label4.TabIndex = 6;
            this.label4.Text = "Registration number:";
            // 
            // ActivateButton
            // 
            this.ActivateButton.Location = new Point(54, 336);
            this.ActivateButton.Name = "ActivateButton";
            this.ActivateButton.Size = new Size(121, 25);
            this.ActivateButton.TabIndex = 8;
            this.ActivateButton.Text = "Activate";
            this.ActivateButton.UseVisualStyleBackColor = true;
            this.ActivateButton.Click += new EventHandler(this.ActivateButton_Click);
            // 
            // CloseButton
            // 
            this.CloseButton.Location = new Point(195, 336);
            this.CloseButton.Name = "CloseButton";
            this.CloseButton.Size = new Size(121, 25);
            this.CloseButton.TabIndex = 9;
            this.CloseButton.Text = "Cancel";
            this.CloseButton.UseVisualStyleBackColor = true;
            this.CloseButton.Click += new EventHandler(this.CloseButton_Click);
            // 
            // label5
            // 
            this.label5.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            this.label5.ForeColor = Color.White;
            this.label5.Location = new Point(16, 176);
            this.label5.Name = "label5";
            this.label5.Size = new Size(345, 44);
            this.label5.TabIndex = 10;
            this.label5.Text = "Please provide your valid e-mail address - activation message will be sent there. We HATE SPAM as much as you do. We will never sell or rent your email to anybody.";
            this.label5.TextAlign = ContentAlignment.TopCenter;
            // 
            // linkLabelGetCode
            // 
            this.linkLabelGetCode.ForeColor = Color.White;
            this.linkLabelGetCode.LinkColor = Color.White;
            this.linkLabelGetCode.Location = new Point(18, 267);
            this.linkLabelGetCode.Name = "linkLabelGetCode";
            this.linkLabelGetCode.Size = new Size(343, 13);
            this.linkLabelGetCode.TabIndex = 11;
            this.linkLabelGetCode.TabStop = true;
            this.linkLabelGetCode.Tag = "";
            this.linkLabelGetCode.Text = "Please click here, if you don't have a registration number";
            this.linkLabelGetCode.TextAlign = ContentAlignment.TopCenter;
            this.linkLabelGetCode.VisitedLinkColor = Color.FromArgb(255, 255, 128);
            this.linkLabelGetCode.LinkClicked += new LinkLabelLinkClickedEventHandler(this.RecoveryLinkClickHandler);
            // 
            // buttonFaxReg
            // 
            this.buttonFaxReg.Location = new Point(195, 367);
            this.buttonFaxReg.Name = "buttonFaxReg";
            this.buttonFaxReg.Size = new Size(121, 23);
            this.buttonFaxReg.TabIndex = 12;
            this.buttonFaxReg.Text = "Fax Registration";
            this.buttonFaxReg.UseVisualStyleBackColor = true;
            this.buttonFaxReg.Visible = false;
            this.buttonFaxReg.Click += new EventHandler(this.ActivateByFaxClick);
            // 
            // pictureBox
            // 
            this.pictureBox.BackColor = Color.Transparent;
            this.pictureBox.Location = new Point(0, 0);
            this.pictureBox.Name = "pictureBox";
            this.pictureBox.Size = new Size(383, 42);
            this.pictureBox.SizeMode = PictureBoxSizeMode.Zoom;
            this.pictureBox.TabIndex = 0;
            this.pictureBox.TabStop = false;
            this.pictureBox.Paint += new PaintEventHandler(this.PictureBox1_Paint);
            // 
            // checkBoxAgreeToMails
            // 
            this.checkBoxAgreeToMails.Checked = true;
            this.checkBoxAgreeToMails.CheckState = CheckState.Checked;
            this.checkBoxAgreeToMails.ForeColor = Color.White;
            this.checkBoxAgreeToMails.Location = new Point(19, 292);
            this.checkBoxAgreeToMails.Name = "checkBoxAgreeToMails";
            this.checkBoxAgreeToMails.Size = new Size(343, 36);
            this.checkBoxAgreeToMails.TabIndex = 14;
            this.checkBoxAgreeToMails.Text = "I would like to be notified about upgrades to YouTube Clip Extractor as well as special offers and discounts to other products";
            this.checkBoxAgreeToMails.UseVisualStyleBackColor = true;
            // 
            // emailTextBox
            // 
            this.emailTextBox.BorderStyle = BorderStyle.FixedSingle;
            this.emailTextBox.Filled = false;
            this.emailTextBox.Location = new Point(19, 152);
            this.emailTextBox.MaxLength = 128;
            this.emailTextBox.MinimumSize = new Size(200, 20);
            this.emailTextBox.Mode = TextBoxMode.Email;
            this.emailTextBox.Name = "emailTextBox";
            this.emailTextBox.Required = true;
            this.emailTextBox.Size = new Size(343, 20);
            this.emailTextBox.TabIndex = 5;
            // 
            // StartForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.Maroon;
            this.ClientSize = new Size(382, 389);
            this.Controls.Add(this.checkBoxAgreeToMails);
            this.Controls.Add(this.buttonFaxReg);
            this.Controls.Add(this.linkLabelGetCode);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.pictureBox);
            this.Controls.Add(this.CloseButton);
            this.Controls.Add(this.ActivateButton);
            this.Controls.Add(this.serialTextBox);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.emailTextBox);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.lastNameTextBox);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.firstNameTextBox);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "StartForm";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Software Registration";
            ((ISupportInitialize)(this.pictureBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
      
        /// <summary>
        /// With a "free" licence, the serial is generated or recovered from the e-mail before
        /// validation, so an empty serial box still passes. In every other mode the recovery URL is
        /// opened, and any failure to start it is ignored.
        /// </summary>
        private void ActivateButton_Click(object sender, EventArgs e)
                {                    
            string recoverySerialUrl = ConfigurationManager.AppSettings.Get("RecoverySerialURL");
            string licenseType = ConfigurationManager.AppSettings.Get("licenseType");
            if (licenseType == "free")
            {
                // An empty box is caught before Validate runs. An empty address therefore gets the
                // "provide" message rather than the "invalid" one, and both cases return before
                // any serial is requested.
                if (!emailTextBox.Filled)
                {
                    UMessageBox.ShowError("Please, provide an e-mail address.");
                    return;
                }
                try
                {
                    emailTextBox.Validate();
                }
                catch (Exception)
                {
                    UMessageBox.ShowError("Invalid e-mail address.");
                    return;
                }
                // The returned serial overwrites whatever the user typed. The serial check in
                // ValidateInputData below then tests this generated value.
                serialTextBox.Text = new SecuritySystem().GenerateOrRecoverSerial(emailTextBox.Text, projectCodeName);
            }
            else
            {
                try
                {
                    Process.Start(recoverySerialUrl);
                }
                catch
                {
                }
            }
            if (ValidateInputData())
            {
                // Registration runs on a background thread while the modal wait form blocks this
                // handler. ShowDialog only returns once Register closes the wait form, through
                // ReturnToGuiThread or CloseForm. IsBackground lets the process exit without
                // waiting for this thread.
                Thread registrationThread = new Thread(Register);
                registrationThread.IsBackground = true;
                registrationThread.Start();

                waitForm = new WaitForm();
                waitForm.waitFormLabel.Text = "Registration...";
                waitForm.ShowDialog();
            }
            else
            {
                MessageBox.Show("Please fill in the registration data.");
            }
        }         

        /// <summary>
        /// Runs on the worker thread. Every outcome, including an exception, must end in
        /// ReturnToGuiThread or CloseForm, or the wait form stays open. A response with no matching
        /// case closes neither.
        /// </summary>
        public void Register()
        {
            try
            {                
                // Field values are copied exactly as typed, with surrounding spaces kept. These
                // controls are read from the worker thread.
                User newUser = new User();
                newUser.Email = emailTextBox.Text;
                newUser.FirstName = firstNameTextBox.Text;
                newUser.LastName = lastNameTextBox.Text;
                newUser.Serial = serialTextBox.Text;
                newUser.HardwareId = HardwareManager.GetHardwareId();
                newUser.ProjectName = projectCodeName;
                newUser.AgreeToReceiveMails = checkBoxAgreeToMails.Checked;

                SecuritySystem registrationService = new SecuritySystem();
                // This is a blocking service call on the worker thread. Meanwhile the modal wait
                // form keeps pumping UI messages.
                SecuritySystemResponce activatingResponse = registrationService.Register(newUser);

                switch (activatingResponse)
                {
                    case SecuritySystemResponce.BadSerial:
                        // MessageBox.Show blocks the worker until the user dismisses it. The wait
                        // form therefore stays open behind the message and closes only afterwards.
                        MessageBox.Show(badSerial, "Incorrect serial number.");
                        ReturnToGuiThread();
                        break;
                    case SecuritySystemResponce.UnknownMistake:
                        MessageBox.Show(serverCommunicationError, "Server communication error");
                        ReturnToGuiThread();
                        break;
                    case SecuritySystemResponce.UserAddedWithNoDoubleOptin:
                        // The hardware ID is blanked before the user is saved locally. It is sent
                        // only to the service.
                        newUser.HardwareId = "";
                        // The user is saved only after the hardware ID is blanked. E-mail, names,
                        // serial, project name and the mail preference are kept as sent.
                        UserManager.SaveUser(newUser);
                        MessageBox.Show(successfullActivationNoDoubleOptin, "Successfull activation");
                        // Both success paths store WaitForActivation, including the
                        // no-double-optin case.
                        new SettingManager().SaveActivationStatus(StartUpFunctions.ActivationState.WaitForActivation);
                        CloseForm();
                        break;
                    case SecuritySystemResponce.UserAdded:
                        newUser.HardwareId = "";
                        UserManager.SaveUser(newUser);
                        MessageBox.Show(successfullActivation, "Successfull activation");
                        new SettingManager().SaveActivationStatus(StartUpFunctions.ActivationState.WaitForActivation);
                        CloseForm();
                        break;
                    // The service already knows this user, so the same data is sent again as a
                    // reactivation request.
                    case SecuritySystemResponce.UserAlreadyInDB:
                        // emailTwo holds the same text as the serverSmtpError field. These locals
                        // exist only inside this case.
                        string emailTwo = "The server was unable to send you a Confirmation Link. Please try again later.";
                        string successfullReactivation = "Your software copy has been successfully reactivated. Please check your mailbox and click the link in the confirmation message.";
                        string successfullReactivationNoDoubleOptin = "Your software copy has been successfully reactivated.";
                        string serverComunicationError = "A server communication error occured. Please try again later.";
                        string incorrectSerial = "Your registration information is not correct.";

                        // A disabled e-mail box means the reactivation constructor was used. The
                        // stored user's e-mail replaces the empty box.
                        if (!emailTextBox.Enabled)
                        {
                            newUser.Email = UserManager.GetUser().Email;
                        }

                        // The hardware ID passed here comes from StartUpFunctions, not from
                        // HardwareManager.
                        SecuritySystemResponce reActivatingResponse = registrationService.ReRegister(newUser, StartUpFunctions.GetHardwareId());
                        switch (reActivatingResponse)
                        {
                            case SecuritySystemResponce.EmailWasNotSent:
                                // In this inner switch the wait form closes before the message box
                                // appears, the reverse of the outer switch.
                                ReturnToGuiThread();                                
                                MessageBox.Show(emailTwo);
                                break;
                            case SecuritySystemResponce.UserAddedWithNoDoubleOptin:
                                newUser.HardwareId = "";
                                UserManager.SaveUser(newUser);
                                new SettingManager().SaveActivationStatus(StartUpFunctions.ActivationState.WaitForActivation);
                                // Here the activation status is saved before the message appears.
                                // The outer success cases save it after the message instead.
                                MessageBox.Show(successfullReactivationNoDoubleOptin);
                                CloseForm();
                                break;
                            case SecuritySystemResponce.ReActivationEmailWasSent:
                                newUser.HardwareId = "";
                                UserManager.SaveUser(newUser);
                                new SettingManager().SaveActivationStatus(StartUpFunctions.ActivationState.WaitForActivation);
                                MessageBox.Show(successfullReactivation);
                                CloseForm();
                                break;
                            case SecuritySystemResponce.UnknownMistake:
                                ReturnToGuiThread();
                                MessageBox.Show(serverComunicationError);
                                break;
                            case SecuritySystemResponce.BadSerial:
                                // In reactivation mode a rejected serial also wipes the stored
                                // registration info.
                                if(!emailTextBox.Enabled)
                                {
                                    // This clearing runs on the worker thread before the wait form
                                    // closes. It happens only for the reactivation constructor,
                                    // which is detected by the disabled e-mail box.
                                    SecurityUtilities.Current.ClearRegInfo();
                                }
                                ReturnToGuiThread();                                
                                MessageBox.Show(incorrectSerial);
                                break;
                        }
                        break;
                    case SecuritySystemResponce.EmailWasNotSent:
                        {
                            MessageBox.Show(serverSmtpError, "Confirmation sending error.");
                            ReturnToGuiThread();
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                // An exception thrown while building the user, calling the service or saving
                // locally ends up here. The wait form is released before the exception's message
                // is shown.
                ReturnToGuiThread();
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Closes the dialog without contacting the service or saving anything.
        /// </summary>
        private void CloseButton_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// A parameterless delegate that lets ReturnToGuiThread and CloseForm pass themselves to
        /// Invoke.
        /// </summary>
        private delegate void ReturnFromThread();

        /// <summary>
        /// Invoke blocks the worker until the UI thread has closed the wait form. This releases the
        /// ShowDialog call in ActivateButton_Click.
        /// </summary>
        private void ReturnToGuiThread()
        {
            if (this.InvokeRequired)
            {
                // The same method runs again on the UI thread. There InvokeRequired is false, so
                // the else branch closes the wait form.
                this.Invoke(new ReturnFromThread(ReturnToGuiThread));
            }
            else
                waitForm.Close();
        }

        /// <summary>
        /// Closes the wait form first, then this dialog, both on the UI thread.
        /// </summary>
        private void CloseForm()
        {            
            if (this.InvokeRequired)
            {
                // Invoke waits for the UI thread, so the worker's following code runs only after
                // both forms have been closed.
                this.Invoke(new ReturnFromThread(CloseForm));
            }
            else
            {
                waitForm.Close();
                Close();
            }
        }

        /// <summary>
        /// Same free-serial generation as Activate, but it only fills the serial box and starts no
        /// registration.
        /// </summary>
        private void RecoveryLinkClickHandler(object sender, LinkLabelLinkClickedEventArgs e)
        {
            string recoverySerialUrl = ConfigurationManager.AppSettings.Get("RecoverySerialURL");
            string licenseType = ConfigurationManager.AppSettings.Get("licenseType");
            if (licenseType == "free")
            {
                if (!emailTextBox.Filled)
                {
                    // No return is needed here because the else branch holds all the remaining
                    // work. The handler simply ends after the error.
                    UMessageBox.ShowError("Please, provide an e-mail address.");
                }
                else
                {
                    try
                    {
                        emailTextBox.Validate();
                    }
                    catch (Exception)
                    {
                        UMessageBox.ShowError("Invalid e-mail address.");
                        return;
                    }
                    // Only shows the serial for the user to see. In free mode a later Activate
                    // click generates or recovers it again and overwrites this box.
                    serialTextBox.Text = new SecuritySystem().GenerateOrRecoverSerial(emailTextBox.Text, projectCodeName);
                }
            }
            else
            {
                try
                {
                    Process.Start(recoverySerialUrl);
                }
                catch
                {
                }
            }
        }       

        /// <summary>
        /// The single hook for custom header painting. It currently draws only the title text.
        /// </summary>
        private void UpdatePaintings(Graphics graphics)
        {            
            DrawHeaderText(graphics);
        }

        private void DrawHeaderText(Graphics graphics)
        {
            // A fresh Graphics object comes with each Paint event, so the anti-alias hint has to
            // be set again every time.
            graphics.TextRenderingHint = TextRenderingHint.AntiAlias;
            // The header is painted over the picture box on every Paint, using the project code
            // name.
            graphics.DrawString(projectCodeName + " Registration", new Font("Trebuchet MS", 12), new SolidBrush(Color.White), 13, 10);
        }

        private void PictureBox1_Paint(object sender, PaintEventArgs e)
        {
            UpdatePaintings(e.Graphics);
        }
        
        /// <summary>
        /// Fax registration runs synchronously in PhoneRegForm. Unlike Register, the fields are
        /// trimmed and no hardware ID is set here. This dialog closes only on DialogResult.OK.
        /// </summary>
        private void ActivateByFaxClick(object sender, EventArgs e)
        {
            // Uses the same check as Activate, including the e-mail Validate call and its separate
            // error box.
            if (ValidateInputData())
            {
                User user = new User();
                user.FirstName = firstNameTextBox.Text.Trim();
                user.LastName = lastNameTextBox.Text.Trim();
                user.Email = emailTextBox.Text.Trim();
                user.Serial = serialTextBox.Text.Trim();
                user.AgreeToReceiveMails = checkBoxAgreeToMails.Checked;

                // PhoneRegForm receives the user object and runs its own registration. This form
                // looks only at the dialog result it returns.
                PhoneRegForm registrationService = new PhoneRegForm(user);
                DialogResult dr = registrationService.ShowDialog();
                // Cancel or any other result leaves this dialog open with its fields intact, so
                // the user can try again.
                if (dr == DialogResult.OK)
                {
                    MessageBox.Show(successfullActivationByPhone, "Successfull activation");
                    Close();
                }
            }
            else
            {
                MessageBox.Show("Please fill in the registration data.");
            }
        }
    
        /// <summary>
        /// A serial is always required. Name and e-mail are only required while their boxes are
        /// enabled. The e-mail check runs even when the box is disabled and shows its own error
        /// box, so a failure can produce two messages.
        /// </summary>
        private bool ValidateInputData()
        {
            // Trim makes whitespace-only entries count as empty, so a serial of "   " starts the
            // result as false. Each later check can only turn the result false and never back to
            // true. For example, serial "ABC" with an empty enabled first name gives false.
            bool isValidData = serialTextBox.Text.Trim() != "";
            if(firstNameTextBox.Enabled)
                isValidData = firstNameTextBox.Text.Trim() != "" ? isValidData : false;
            if (lastNameTextBox.Enabled)
                isValidData = lastNameTextBox.Text.Trim() != "" ? isValidData : false;
            if (emailTextBox.Enabled)
                isValidData = emailTextBox.Text.Trim() != "" ? isValidData : false;
            try
            {
                // Validate on the custom e-mail box reports a bad address by throwing. The
                // exception is turned into a false result instead of being passed to the caller.
                emailTextBox.Validate();
            }
            catch (Exception)
            {
                UMessageBox.ShowError("Invalid e-mail address.");
                isValidData = false;
            }

            return isValidData;
        }
    }
}
