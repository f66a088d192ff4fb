namespace MELRILIX.Galdalin.PSI.Infrastructure.Constants.FirmSettings
{
    /// <summary>
    /// This class contains the constant values used for PSI Firm Settings
    /// </summary>
    public class PSIFirmSettingsConstants
    { 
        /// <summary>
        /// Key used for registering PSI Firm Settings specific controller in the DP adapter
        /// </summary>
        public const string PSI_FIRMSETTINGS_WORKITEM = "PSI_FIRMSETTINGS_ADAPTER_WORKITEM";
        

    }
}
