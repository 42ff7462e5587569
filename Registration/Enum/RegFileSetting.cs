/*
 * Keys for values kept by the setting store: user identity and activation data first, then
 * trial-period data.
 */
namespace Registration.Enum
{
    public enum RegFileSetting
    {
        #region Registration File Settings

        Email,
        HardwareId,
        Serial,
        ActivationState,
        ActivationDate,

        #endregion

        #region Trial File Settings

        TrialStartDate,
        TrialLastCheckDate,
        TrialDaysTotal,
        TrialOption
        #endregion
    }	
}
