/*
 * Decides at start-up whether the application may run, using the activation state kept by
 * SettingManager. VerifyActivateState is the entry point. Unregistered users go through CanTry,
 * which asks the web service on a first run and saves the trial start, and otherwise checks the
 * saved trial dates locally. Registered users are checked for a hardware change, then an expired
 * stop-after-trial option, and then, if enabled, a check against the service every 14 days.
 * Refusals show a message or a StartForm, and several paths call Application.Exit. The two static
 * flags are shared by every call.
 */
using System;
using Registration.WebSecuritySystem;
using Registration.Utilities;
using Registration.GUI;
using Registration.Enum;
using System.Windows.Forms;
using Registration.Managers;
using System.Web.Services.Protocols;
using System.Net.Security;
using System.Net;

namespace Registration.Managers
{
    public class RegistrationManager
    {
        /// <summary>
        /// When true, a registered user whose saved activation date is more than 14 days old is
        /// checked again against the service in VerifyActivateState.
        /// </summary>
        static bool checkEveryTwoWeek = false;
        /// <summary>
        /// The day count and " days." are appended to this text, giving for example "...trial
        /// period is: 30 days."
        /// </summary>
        static string trialWelcomeMessage = "This is a trial version. The trial period is: ";
        /// <summary>
        /// Only passed on to StartUpFunctions.CheckHardwareID.
        /// </summary>
        static bool writeToLog = false;

        public static bool CheckEveryTwoWeek
        {
            set { checkEveryTwoWeek = value; }
            get { return checkEveryTwoWeek; }
        }

        public static bool WriteToLog
        {
            get { return writeToLog; }
            set { writeToLog = value; }
        }

        /// <summary>
        /// Returns whether the trial lets the app run. A start date of 1 January of year 1 (the
        /// date of DateTime's default value) or an empty serial is treated as a first run and sent
        /// to the server. Otherwise the saved dates are checked locally, and the last-check date is
        /// refreshed on success.
        /// </summary>
        static bool CanTry(string projectCodeName)
        {            
            SettingManager manager = new SettingManager();            
            DateTime trialStartDate = manager.GetTrialStartDate();
            DateTime trialLastCheckDate = manager.GetTrialLastCheckDate();
            string serial = manager.GetSetting(RegFileSetting.Serial).ToString();
            // On the server path this local value is replaced by the day count the server returns.
            int trialDays= manager.GetTrialDaysTotal();

            if ((trialStartDate.Year == 1 && trialStartDate.Month == 1 && trialStartDate.Day == 1) || serial == "")
            {                   
                // A network failure raises WebException, which VerifyActivateState catches before
                // it opens the registration window.
                TrialOptionResponse responce = CanTryByServer(projectCodeName, out trialDays);
                   
                if (responce == TrialOptionResponse.Normal)
                {
                    manager.SetTrialPeriodStartData(DateTime.Now, trialDays, (int)responce);
                    MessageBox.Show(trialWelcomeMessage + trialDays.ToString() + " days.");
                    return true;
                }
                else if (responce == TrialOptionResponse.StoppsAfterTrial)
                {
                    // The option is saved, yet this run is refused, so VerifyActivateState goes on
                    // to show the registration window.
                    manager.SetTrialPeriodStartData(DateTime.Now, trialDays, (int)responce);
                    return false;
                }
                else
                {                     
                    // For CannotTry nothing is saved, so the next start asks the server again.
                    return false;
                }
            }
            else
            {
                if (!AreTrialDatesOk(trialStartDate, trialLastCheckDate, trialDays))
                {                    
                    return false;
                }
                else
                {
                    // Moving the last-check date forward lets a later run catch a clock that has
                    // been set back before it.
                    manager.SetTrialPeriodLastCheckDate();
                    return true;
                }
            }
        }

        /// <summary>
        /// Fails if the clock is earlier than the last recorded check or if the trial has ended.
        /// Example: a start on 1 March with 30 days gives 31 March, and any later Now returns
        /// false. Exactly at the end moment the result is still true.
        /// </summary>
        static bool AreTrialDatesOk(DateTime startDate,DateTime lastCheckDate,int trialDays)
        {
            if (lastCheckDate > DateTime.Now)
            {
                return false;
            }
            else if (startDate.AddDays(trialDays) < DateTime.Now)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns true, meaning the app must stop, only when the saved option is StoppsAfterTrial
        /// and the date check fails. Any other option gives false.
        /// </summary>
        public static bool CheckTrialVersionWithRegistrationFailed()
        {
            SettingManager manager = new SettingManager();

            TrialOptionResponse option = (TrialOptionResponse)manager.GetTrialOption();

            if (option == TrialOptionResponse.StoppsAfterTrial)
            {
                if (AreTrialDatesOk(new DateTime(2007, 10, 1), manager.GetTrialLastCheckDate(),manager.GetTrialDaysTotal()))
                {
                    manager.SetTrialPeriodLastCheckDate();
                    return false;
                }
                else
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Sends the hardware id and project name to the service. The out value comes from the
        /// second SOAP result.
        /// </summary>
        static TrialOptionResponse CanTryByServer(string projectCodeName, out int days)
        {
            SecuritySystem system = new SecuritySystem();
            return system.CanStartTrialPeriod(HardwareManager.GetHardwareId(), projectCodeName, out days);
        }

        /// <summary>
        /// Application.Exit is called after the modal form closes, whatever the user did there.
        /// Callers still return normally afterwards.
        /// </summary>
        public static void ShowRegistrationWindow(string projectCodeName)
        {
            StartForm form = new StartForm(projectCodeName);
            form.ShowDialog();            
            Application.Exit();
        }

        /// <summary>
        /// Returns true only on the explicit paths that allow a run. Every other case, including
        /// after Application.Exit, reaches the final return false.
        /// </summary>
        public static bool VerifyActivateState(string projectCodeName)
        {
            string msg = "Your account is de-activated. Please contact the support service.";
            string msg1 = "It looks like your computer hardware has been modified. Please fill-in the reactivation form in order to confirm your identity.";
            string msg2 = "A confirmation link has been sent to the e-mail address you have provided. Please check your mailbox. You can also try to activate your software copy again. Would you like to proceed with reactivation?";
            string msg3 = "The application can't contact the server to check your registraton data or your license has expired. Please try to re-activate your software or connect to the Internet if you are not connected. Do you want to proceed with re-activation?";
            string msg4 = "The evaluation period of this copy has expired.";
            string err1 = "Error connecting to the server. You need an active Internet connection in order to activate this product.";

            SecurityUtilities.Current.CheckRegFile();

            SettingManager manager = new SettingManager();

            switch (manager.GetActivationState())
            {
                case StartUpFunctions.ActivationState.NotRegisterd:
                    {
                        try
                        {
                            if (CanTry(projectCodeName))
                            {
                                return true;
                            }
                        }
                        catch (WebException)
                        {
                            // After this warning, control still falls through to the registration
                            // window.
                            MessageBox.Show(err1,
                                projectCodeName, MessageBoxButtons.OK, MessageBoxIcon.Warning,
                                MessageBoxDefaultButton.Button1);
                        }
                        ShowRegistrationWindow(projectCodeName);
                    }
                    break;

                case StartUpFunctions.ActivationState.NotActive:
                    MessageBox.Show(msg);
                    break;

                case StartUpFunctions.ActivationState.Registered:
                    {
                        // A hardware mismatch opens the reactivation form and then ends the app.
                        if (!StartUpFunctions.CheckHardwareID(WriteToLog))
                        {
                            StartForm form = new StartForm(msg1, "Reactivation", projectCodeName);
                            form.ShowDialog();
                            Application.Exit();
                        }
                        else if (CheckTrialVersionWithRegistrationFailed())
                        {
                            MessageBox.Show(msg4, projectCodeName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            Application.Exit();
                        }
                        else
                        {
                            if (checkEveryTwoWeek)
                            {                           
                                try
                                {                              
                                    SettingManager man = new SettingManager();
                                    DateTime date = man.GetActivationDate();

                                    // Example: an activation on 1 May makes the check due once Now
                                    // passes 15 May at the same time of day.
                                    if (date.AddDays(14) < DateTime.Now)
                                    {
                                        User user = UserManager.GetUser();
                                        SecuritySystem system = new SecuritySystem();
                               
                                        // On success the activation date is reset to now, so the
                                        // next check is due 14 days later.
                                        if (system.CheckActiveStatus(user.Serial, user.HardwareId))
                                        {                                        
                                            man.SetSetting(RegFileSetting.ActivationDate, DateTime.Now);
                                            return true;
                                        }
                                        // The dialog defaults to No. Either answer leads to return
                                        // false, so the app does not run this time.
                                        if (MessageBox.Show(msg3, projectCodeName,
                                            MessageBoxButtons.YesNo, MessageBoxIcon.Question,
                                            MessageBoxDefaultButton.Button2,
                                            MessageBoxOptions.DefaultDesktopOnly) == DialogResult.Yes)
                                        {
                                            StartForm form = new StartForm(msg3, "Reactivation",projectCodeName);
                                            form.ShowDialog();
                                        }
                                        return false;
                                    }
                                }
                                catch
                                {
                                    // Any failure in the periodic check, such as no network, still
                                    // lets the app run.
                                    return true;
                                }
                            }
                            
                            return true;
                        }
                    }
                    break;

                case StartUpFunctions.ActivationState.WaitForActivation:
                {
                    // Once the account is confirmed, the state is saved as Registered, so later
                    // starts take the Registered path.
                    if (StartUpFunctions.CheckAccoutStatus())
                    {
                        new SettingManager().SaveActivationStatus(StartUpFunctions.ActivationState.Registered);
                        return true;
                    }
                    else
                    {
                        if (MessageBox.Show(msg2, "Awaiting confirmation...",
                            MessageBoxButtons.YesNo) == DialogResult.Yes)
                        {
                            StartForm form = new StartForm(msg1, "Reactivation",projectCodeName);
                            form.ShowDialog();
                            Application.Exit();
                        }
                    }
                }
                    break;
            }
            return false;
        }
    }
}
