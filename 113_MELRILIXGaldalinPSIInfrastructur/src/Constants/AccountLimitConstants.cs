namespace MELRILIX.Galdalin.PSI.Infrastructure.Constants
{
    /// <summary>
    /// Constants for Account Limit
    /// </summary>
    public class AccountLimitConstants
    {
        /// <summary>
        /// Key used for registering AccountLimit-specific controller in PSI switchboard
        /// </summary>
        public const string PSI_ACCOUNTLIMIT_LAUNCH_WORKITEM = "AccountLimitModuleController";

        /// <summary>
        /// Key used for launching AccountLimit module in PSI switchboard
        /// </summary>
        public const string PSI_ACCOUNTLIMIT_LAUNCH_VIEW = "AccountLimitView";
    }
}
