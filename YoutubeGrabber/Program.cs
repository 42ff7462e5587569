/*
 * Entry point: it first subscribes to UI-thread exceptions. A recognised first argument makes it
 * install or remove a toolbar button and exit. Otherwise it enables visual styles and checks the
 * activation state for the configured app name. It runs the shared main form only if that check
 * passes.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using YoutubeGrabber.Controls;
using Registration.Managers;
using System.Configuration;
using ClipExtractor.Shared.Exceptions;
using ClipExtractor.Shared.IEtoolbar;

namespace YoutubeGrabber
{
    static class Program
    {
        [STAThread]
        static void Main(string[] argv)
        {
            Application.ThreadException += new ThreadExceptionEventHandler(ThreadExceptionHandler);

            // This mode returns before visual styles or the activation check, so no form is run.
            if (InstallOrUninstall(argv))
            {
                return;
            }

            Application.EnableVisualStyles();
            // This must be called before the application creates its first window.
            Application.SetCompatibleTextRenderingDefault(false);
            if (!RegistrationManager.VerifyActivateState(ConfigurationManager.AppSettings["appName"]))
            {
                return;
            }

            StartForm();
        }

        public static void ThreadExceptionHandler(Object sender, System.Threading.ThreadExceptionEventArgs e)
        {
            GMessageBox.ShowError(e.Exception.Message);
            // Every exception's message is shown; only a CriticalException ends the message loop,
            // and other exceptions let the app continue.
            if (e.Exception is CriticalException)
            {
                Application.ExitThread();
            }
        }

        static bool InstallOrUninstall(string[] args)
        {
            // Only the first argument is examined; no arguments or any other value fall through to
            // false and a normal start.
            if (args.Length > 0)
            {
                if (args[0] == "instbut")
                {
                    ButtonManager butMan = new ButtonManager();
                    butMan.InstallButton();
                    return true;
                }
                else if (args[0] == "uninstbut")
                {
                    ButtonManager butMan = new ButtonManager();
                    butMan.UninstallButton();
                    return true;
                }
            }
            return false;
        }

        static void StartForm()
        {
            // Blocks until the shared form closes or ExitThread is called.
            Application.Run(FormsContainer.Instance);
        }
    }
}
