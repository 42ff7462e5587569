/*
 * Static helpers that show standard message boxes, each titled with the appName setting read from
 * the application configuration. The question dialog maps the user's answer onto the two-value
 * Result enum. The other three show a single OK button and differ only in their icon.
 */
using System.Windows.Forms;
using System.Configuration;

namespace YoutubeGrabber.Controls
{
    public class GMessageBox
    {
        public enum Result
        {
            Yes,
            No
        }

        /// <summary>
        /// Read once, when the class is first used, so later configuration changes are not picked
        /// up.
        /// </summary>
        static string caption = ConfigurationManager.AppSettings.Get("appName");

        public static Result ShowQuestion(string message)
        {
            // Button2 makes No the default, so pressing Enter declines.
            DialogResult dialogResult = MessageBox.Show(message, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
            // Any result other than Yes becomes Result.No.
            return dialogResult == DialogResult.Yes ? Result.Yes : Result.No;
        }

        public static void ShowInfo(string message)
        {
            MessageBox.Show(message, caption, MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
        }

        public static void ShowError(string message)
        {
            MessageBox.Show(message, caption, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
        }

        public static void ShowExclamation(string message)
        {
            MessageBox.Show(message, caption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
        }
    }
}
