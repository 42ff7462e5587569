using System.Windows.Forms;
using System.Threading;
using Registration.WebSecuritySystem;
using Registration.Managers;
using Registration.Utilities;
using Registration.GUI;


namespace Registration.Utilities
{
    public class WaitFormFunction : WaitForm
    {
        bool result;
        public bool Result
        {
            set
            {
                result = value;
            }
            get
            {
                return result;
            }
        }
        
        Thread thread;
		
		
        delegate void ReturnFromThread(bool resultz);
		
        /// <summary>
        /// Called from the worker thread to send results back to GUI thread
        /// </summary>
        /// <param name="resultz">Result of the account status check</param>
        private void ReturnToGuiThread(bool resultz)
        {
            if (this.InvokeRequired)
            {
                ReturnFromThread retCon = new ReturnFromThread(ReturnToGuiThread);
                this.Invoke(retCon, new object[] { resultz });
            }
            else
            {
                result = resultz;
                Close();
            }
        }
		
        public void StartFunction()
        {
            StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            thread = new Thread(CheckAccountState);
            thread.IsBackground = true;
            // The check starts once the dialog is shown, so its handle exists when the result comes back.
            Shown += delegate { thread.Start(); };
            ShowDialog();			
        }
		
        private void CheckAccountState()
        {
           SecuritySystem system = new SecuritySystem();
            User user = UserManager.GetUser();

            bool val = false;
            try
            {
                val = system.CheckActiveStatus(user.Serial, StartUpFunctions.GetHardwareId());
            }
            catch (System.Exception)
            {
                // A service that can't be reached counts as an account not yet active.
            }
            if (val)
            {
                user.HardwareId = StartUpFunctions.GetHardwareId();
                UserManager.SaveUser(user);

            }
            ReturnToGuiThread(val);
        }
    }
}
