/*
 * Reports whether the given span, counted from the saved activation date, has not yet passed. The
 * exact end moment still counts as valid.
 */
using System;
using Registration.Utilities;

namespace Registration.Managers
{
    public class TrialVersionManager
    {
        public static bool VerifyTermOfUsage(TimeSpan timeSpan)
        {
            SettingManager manager = new SettingManager();
            DateTime activationDate = manager.GetActivationDate();
            DateTime termDate = activationDate.Add(timeSpan);

            if (DateTime.Now > termDate) return false;

            return true;
        }
    }
}
