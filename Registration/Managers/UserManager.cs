/*
 * Saves and loads the registered user's email, hardware id and serial through one SettingManager.
 * Saving also sets the activation date to now. Loading turns missing values into empty strings, so
 * callers can compare against "".
 */
using System;
using Registration.WebSecuritySystem;

namespace Registration.Managers
{
    public class UserManager
    {
        /// <summary>
        /// Created once when the class is first used and shared by every call.
        /// </summary>
        private static SettingManager manager = new SettingManager();
        public static void SaveUser(User user)
        {
            manager.SetSetting(Enum.RegFileSetting.Email, user.Email);
            manager.SetSetting(Enum.RegFileSetting.HardwareId, user.HardwareId);
            manager.SetSetting(Enum.RegFileSetting.Serial, user.Serial);
            manager.SetSetting(Enum.RegFileSetting.ActivationDate,DateTime.Now);
        }

        public static User GetUser()
        {
            User user = new User();
            string val = (string)manager.GetSetting(Enum.RegFileSetting.Email);
            user.Email = val != null ? val : "";

            val = (string) manager.GetSetting(Enum.RegFileSetting.HardwareId);
            user.HardwareId = val != null ? val : "";

            val = (string)manager.GetSetting(Enum.RegFileSetting.Serial);
            user.Serial = val != null ? val : "";
          
            return user;
        }

        /// <summary>
        /// True only when all three fields are empty. Any filled field makes it false.
        /// </summary>
        public static bool IsEmpty()
        {
            User user = GetUser();

            bool empty = user.Email == "";
            if(empty)empty = user.HardwareId == "";
            if (empty) empty = user.Serial == "";
            return empty;
        }
    }
}
