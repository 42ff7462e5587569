/*
 * Tests the registration library against the licence server, which refuses everything: no trial,
 * inactive accounts, bad serials and no serial. xUnit builds a new RegistrationTests for each
 * test, so each test clears the stored registration, starts its own server on Support.LicencePort,
 * and stops it and clears again in Dispose. Dialog tests run the code through Support.RunUi. Its
 * callback receives the forms shown and fills, clicks or closes them, and its returned list is
 * compared against dialog and message texts. Some tests stop the server midway to check how the
 * code behaves without a connection.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Registration.Controls;
using Registration.Enum;
using Registration.GUI;
using Registration.Managers;
using Registration.Utilities;
using Registration.WebSecuritySystem;
using Servers;
using Xunit;

namespace Tests
{
    public class RegistrationTests : IDisposable
    {
        private HttpServer licenceServer;

        public RegistrationTests()
        {
            // Cleared before starting as well, so registration left by an aborted earlier run does
            // not change the outcome.
            Support.ClearRegistration();
            licenceServer = Support.Start(LicenceServer.Create(Support.LicencePort));
        }

        public void Dispose()
        {
            licenceServer.Stop();
            Support.ClearRegistration();
        }

        [Fact]
        public void VerifyActivateState_OnAMachineWithNoRegistration_IsRefusedAndOpensTheRegistrationDialog()
        {
            // Starting at true makes the false below show that the call ran and refused.
            bool result = true;
            // Every form shown is closed, and the only one seen is the registration dialog.
            List<string> seen = Support.RunUi(() => result = RegistrationManager.VerifyActivateState("Clip Extractor"), form => form.Close());

            Assert.False(result);
            Assert.Equal(new[] { "Software Registration" }, seen);
            // The server answered CannotTry, so no trial start date was stored.
            Assert.Equal(DateTime.MinValue, new SettingManager().GetTrialStartDate());

            // Without the server the user is told so, and the dialog opens all the same.
            licenceServer.Stop();
            List<string> messages = new List<string>();
            seen = Support.RunUi(() => result = RegistrationManager.VerifyActivateState("Clip Extractor"), form =>
            {
                messages.Add(Support.MessageText(form));
                form.Close();
            });
            Assert.False(result);
            Assert.Contains("Software Registration", seen);
            // The error message is given, and the dialog is still expected among the forms seen.
            Assert.Contains("Error connecting to the server. You need an active Internet connection in order to activate this product.", messages);
        }

        [Theory]
        [InlineData("Ann", "ann@mail.example", "Your serial number is incorrect, please provide a correct serial number.")]
        [InlineData("", "ann@mail.example", "Please fill in the registration data.")]
        [InlineData("Ann", "ann@mail", "Invalid e-mail address.")]
        public void Activate_RegistersOverSoapOrSaysWhatIsWrong(string firstName, string email, string expected)
        {
            List<string> messages = new List<string>();
            bool clicked = false;
            Support.RunUi(() => new StartForm("Clip Extractor").ShowDialog(), form =>
            {
                string message = Support.MessageText(form);
                if (message != null)
                {
                    messages.Add(message);
                    form.Close();
                }
                else if (form is StartForm && !clicked)
                {
                    clicked = true;
                    Support.Field<TextBox>(form, "firstNameTextBox").Text = firstName;
                    Support.Field<TextBox>(form, "lastNameTextBox").Text = "Lee";
                    Support.Field<UTextBox>(form, "emailTextBox").Text = email;
                    Support.Field<TextBox>(form, "serialTextBox").Text = "AB-12";
                    Support.Field<Button>(form, "ActivateButton").PerformClick();
                }
                else if (form is StartForm && messages.Count > 0)
                {
                    form.Close();
                }
            });

            Assert.Contains(expected, messages);
            // After each of the three failures nothing is stored: the state stays NotRegisterd and
            // there is no user.
            Assert.Equal(StartUpFunctions.ActivationState.NotRegisterd, new SettingManager().GetActivationState());
            Assert.True(UserManager.IsEmpty());
        }

        [Fact]
        public void FaxRegistration_StoresTheUserToAwaitActivation_WhichTheServiceRefuses_OfferingReactivation()
        {
            User user = new User { FirstName = "Ann", LastName = "Lee", Email = "ann@mail.example", Serial = "AB-12" };
            // Cancelling the fax form alone stores no user.
            Support.RunUi(() => new PhoneRegForm(user).ShowDialog(), form => Support.Field<Button>(form, "cancelButton").PerformClick());
            Assert.True(UserManager.IsEmpty());

            List<string> messages = new List<string>();
            Support.RunUi(() => new StartForm("Clip Extractor").ShowDialog(), form =>
            {
                if (Support.MessageText(form) != null)
                {
                    messages.Add(Support.MessageText(form));
                    form.Close();
                }
                else if (form is PhoneRegForm)
                {
                    // Confirming the fax form that the start form's fax button opens is what
                    // stores the user.
                    Support.Field<Button>(form, "okButton").PerformClick();
                }
                else if (messages.Count == 0)
                {
                    Support.Field<TextBox>(form, "firstNameTextBox").Text = user.FirstName;
                    Support.Field<TextBox>(form, "lastNameTextBox").Text = user.LastName;
                    Support.Field<UTextBox>(form, "emailTextBox").Text = user.Email;
                    Support.Field<TextBox>(form, "serialTextBox").Text = user.Serial;
                    Support.Field<Button>(form, "buttonFaxReg").PerformClick();
                }
            });
            Assert.Equal(new[] { "You have been successfully registered." }, messages);
            Assert.Equal("ann@mail.example", UserManager.GetUser().Email);
            Assert.Equal("AB-12", UserManager.GetUser().Serial);
            // Fax registration leaves the account waiting for activation.
            Assert.Equal(StartUpFunctions.ActivationState.WaitForActivation, new SettingManager().GetActivationState());

            // The next start asks the service behind the wait form; yes to reactivation opens it.
            bool verified = true;
            // verified starts at true so the false below shows the call returned. The service
            // answers CheckActiveStatus with false, which produces the wait form and then the
            // hardware question. Yes opens the start form, which is closed.
            List<string> seen = Support.RunUi(() => verified = RegistrationManager.VerifyActivateState("Clip Extractor"), form =>
            {
                if (Support.MessageText(form) != null)
                    form.Controls.OfType<Button>().First(button => button.Text.Contains("Yes")).PerformClick();
                else if (form is StartForm)
                    form.Close();
            });
            Assert.False(verified);
            Assert.Contains("Awaiting confirmation...", seen);
            Assert.Contains("It looks like your computer hardware has been modified. Please fill-in the reactivation form in order to confirm your identity.", seen);
            // The refused check leaves the state unchanged.
            Assert.Equal(StartUpFunctions.ActivationState.WaitForActivation, new SettingManager().GetActivationState());

            // Without the server the account counts as not yet active.
            licenceServer.Stop();
            seen = Support.RunUi(() => verified = RegistrationManager.VerifyActivateState("Clip Extractor"), form =>
            {
                if (Support.MessageText(form) != null)
                    form.Close();
            });
            Assert.False(verified);
            Assert.Contains("Awaiting confirmation...", seen);
        }

        [Fact]
        public void SettingManager_KeepsRegistrationAndTrialSettingsInTheirOwnFiles()
        {
            // A fresh manager with nothing stored gives these defaults: empty serial,
            // DateTime.MinValue, 0 days and NotRegisterd.
            SettingManager manager = new SettingManager();
            Assert.Equal("", manager.GetSetting(RegFileSetting.Serial));
            Assert.Equal(DateTime.MinValue, manager.GetActivationDate());
            Assert.Equal(0, manager.GetTrialDaysTotal());
            Assert.Equal(StartUpFunctions.ActivationState.NotRegisterd, manager.GetActivationState());

            DateTime start = new DateTime(2026, 3, 4, 5, 6, 7, 890);
            manager.SetTrialPeriodStartData(start, 30, (int)TrialOptionResponse.StoppsAfterTrial);
            manager.SetSetting(RegFileSetting.Serial, "AB-12");
            manager.SaveActivationStatus(StartUpFunctions.ActivationState.Registered);

            // A new manager reads back what the first wrote, so the values were stored, not just
            // held in memory.
            SettingManager reread = new SettingManager();
            Assert.Equal(start, reread.GetTrialStartDate());
            // Starting a trial sets the last-check date to the start date, and both keep the
            // milliseconds.
            Assert.Equal(start, reread.GetTrialLastCheckDate());
            Assert.Equal(30, reread.GetTrialDaysTotal());
            Assert.Equal((int)TrialOptionResponse.StoppsAfterTrial, reread.GetTrialOption());
            Assert.Equal("AB-12", reread.GetSetting(RegFileSetting.Serial));
            Assert.Equal(StartUpFunctions.ActivationState.Registered, reread.GetActivationState());

            // reread was created before the clearing yet sees it, so its getters read the stored
            // values each time. The trial start date survives because it is kept apart from the
            // registration data.
            SecurityUtilities.Current.ClearRegInfo();
            Assert.Equal("", reread.GetSetting(RegFileSetting.Serial));
            Assert.Equal(StartUpFunctions.ActivationState.NotRegisterd, reread.GetActivationState());
            Assert.Equal(start, reread.GetTrialStartDate());
        }

        [Fact]
        public void TrialAndTermChecks_RefuseExpiredPeriods()
        {
            SettingManager manager = new SettingManager();
            // With no activation date stored, any term fails.
            Assert.False(TrialVersionManager.VerifyTermOfUsage(TimeSpan.FromDays(30)));
            manager.SetSetting(RegFileSetting.ActivationDate, DateTime.Now.AddDays(-10));
            // An activation 10 days ago fails a 5-day term and passes a 30-day one.
            Assert.False(TrialVersionManager.VerifyTermOfUsage(TimeSpan.FromDays(5)));
            Assert.True(TrialVersionManager.VerifyTermOfUsage(TimeSpan.FromDays(30)));

            // A trial that stops the program after its period fails the check; a normal one does not.
            manager.SetTrialPeriodStartData(DateTime.Now, 30, (int)TrialOptionResponse.StoppsAfterTrial);
            // Both trials start now and run 30 days, so only the option differs: StoppsAfterTrial
            // fails the check and Normal passes.
            Assert.True(RegistrationManager.CheckTrialVersionWithRegistrationFailed());
            manager.SetTrialPeriodStartData(DateTime.Now, 30, (int)TrialOptionResponse.Normal);
            Assert.False(RegistrationManager.CheckTrialVersionWithRegistrationFailed());
        }

        [Fact]
        public void UTextBox_ValidatesItsTextByItsMode()
        {
            UTextBox box = new UTextBox();
            box.Mode = TextBoxMode.Email;
            // An empty e-mail box passes Validate without throwing but counts as not filled.
            box.Validate();
            Assert.False(box.Filled);

            box.Text = "ann@mail.example";
            box.Validate();
            Assert.True(box.Filled);

            // The rejected texts lack an @, lack a dot in the domain, contain a space, and contain
            // a doubled @.
            foreach (string wrong in new[] { "ann", "ann@mail", "a nn@mail.example", "ann@@mail.example" })
            {
                box.Text = wrong;
                Assert.Throws<FormatException>(() => box.Validate());
            }
            box.Mode = TextBoxMode.Text;
            // In text mode the last rejected e-mail text passes.
            box.Validate();
        }

        [Fact]
        public void SecuritySystem_RoundTripsEachCallOverSoap()
        {
            SecuritySystem service = new SecuritySystem();
            // -1 shows that the out parameter is written from the reply's days element.
            int days = -1;
            User user = new User { Email = "ann@mail.example", Serial = "AB-12", HardwareId = "ID" };

            Assert.Equal(TrialOptionResponse.CannotTry, service.CanStartTrialPeriod("ID", "Clip Extractor", out days));
            Assert.Equal(0, days);
            Assert.False(service.CheckActiveStatus("AB-12", "ID"));
            Assert.Equal(SecuritySystemResponce.BadSerial, service.Register(user));
            Assert.Equal(SecuritySystemResponce.BadSerial, service.ReRegister(user, "ID"));
            // GenerateOrRecoverSerial gets an empty reply body and gives null.
            Assert.Null(service.GenerateOrRecoverSerial("ann@mail.example", "Clip Extractor"));
        }

        [Fact]
        public void FileManager_FindsTheCallersFolderAndSplitsPaths()
        {
            // The file name is joined to the bin folder with a backslash.
            Assert.Equal(Support.BinFolder + "\\ffmpeg.exe", FileManager.GetFileInAppDirectory("ffmpeg.exe"));
            // Only the last extension is replaced. ".gz" with "" gives report.tar, and a name with
            // no extension gets the new one appended.
            Assert.Equal("/videos/report.tar", FileManager.ReplaceFileExtension("/videos/report.tar.gz", ""));
            Assert.Equal("/videos/clip.avi", FileManager.ReplaceFileExtension("/videos/clip", ".avi"));
            Assert.Equal("report.tar", FileManager.GetFileNameWithoutFolderNorExtension("/videos/report.tar.gz"));
            // The folder comes back without a trailing slash.
            Assert.Equal("/videos", FileManager.GetFileFolder("/videos/clip.flv"));
        }

        [Fact]
        public void GetHardwareId_ReadsThisMachineAndWritesItsBlockToTheLog()
        {
            string log = Application.StartupPath + "\\log.txt";
            // The log is deleted first, so its lines can only come from this call.
            File.Delete(log);
            try
            {
                string id = HardwareManager.GetHardwareId(true);

                // Called without the argument it gives the same id, and so does StartUpFunctions.
                Assert.Equal(id, HardwareManager.GetHardwareId());
                Assert.Equal(id, StartUpFunctions.GetHardwareId());
                // The id starts with eight uppercase hex digits followed by CPU0.
                Assert.Matches("^[0-9A-F]{8}CPU0", id);
                Assert.Contains("Hardware ID: " + id, File.ReadAllLines(log));
                Assert.Contains("SocketDesignation: CPU 0", File.ReadAllLines(log));
            }
            finally
            {
                // The log is removed again so it does not affect other tests.
                File.Delete(log);
            }
        }
    }
}
