/*
 * Shows an error box with only an OK button, titled with appSettings appName, which is read once
 * per program run.
 */
using System.Windows.Forms;
using System.Configuration;

namespace Registration.Controls
{
    public class UMessageBox
    {
        static string caption = ConfigurationManager.AppSettings.Get("appName");

        public static void ShowError(string message)
        {
            MessageBox.Show(message, caption, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
        }
    }
}
