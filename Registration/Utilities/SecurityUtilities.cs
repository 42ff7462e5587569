using System.IO;
using Registration.Managers;

namespace Registration.Utilities
{
    /// <summary>
    /// Single instance, created on first access to Current.
    /// </summary>
    public class SecurityUtilities
    {
        #region Singleton

        private static SecurityUtilities current = null;
        public static SecurityUtilities Current
        {
            get
            {
                if (current == null)
                {
                    current = new SecurityUtilities();
                }
                return current;
            }
        }

        private SecurityUtilities()
        {}

        #endregion

        /// <summary>
        /// Makes sure the registration file is there; a new one holds no settings.
        /// </summary>
        public void CheckRegFile()
        {
            if (!File.Exists(SettingManager.RegistrationFile))
            {
                ClearRegInfo();
            }
        }

        /// <summary>
        /// Wipes the stored registration: e-mail, hardware ID, serial, activation state and date.
        /// The trial file stays.
        /// </summary>
        public void ClearRegInfo()
        {
            File.WriteAllText(SettingManager.RegistrationFile, "");
        }
    }
}
