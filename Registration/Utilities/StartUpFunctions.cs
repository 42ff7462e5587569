using Registration.Managers;

namespace Registration.Utilities
{
    public class StartUpFunctions
    {
        public enum ActivationState { NotRegisterd, NotActive, Registered, WaitForActivation }

        /// <summary>
        /// True when the saved user's hardware ID is this machine's.
        /// </summary>
        public static bool CheckHardwareID(bool writeToLog)
        {
            return UserManager.GetUser().HardwareId == HardwareManager.GetHardwareId(writeToLog);
        }

        /// <summary>
        /// Asks the service whether the saved account is active, behind the wait form.
        /// </summary>
        public static bool CheckAccoutStatus()
        {
            WaitFormFunction waitForm = new WaitFormFunction();
            waitForm.StartFunction();
            return waitForm.Result;
        }

        public static string GetHardwareId()
        {
            return HardwareManager.GetHardwareId();
        }
    }
}
