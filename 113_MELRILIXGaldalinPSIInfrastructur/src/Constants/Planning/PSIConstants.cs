namespace MELRILIX.Galdalin.PSI.Infrastructure.Constants.Planning
{
    /// <summary>
    /// This class contains the constant values used for PSI Planning Services
    /// </summary>
    public class PSIConstants
    {
        /// <summary>
        /// Key used for registering PSI Planning Services specific controller in PSI switchboard
        /// </summary>
        public const string PSI_PLANNING_WORKITEM = "PSIPlanningModuleController";

        /// <summary>
        /// Key used for registering PSI Planning Services specific controller in the DP adapter
        /// </summary>
        public const string PSI_PLANNING_ADAPTER_WORKITEM = "PSIPlanningAdapterModuleController";

        /// <summary>
        /// Unity registry key
        /// </summary>
        public const string CLIENTSERVICE_ADDRESS = "WSAddress";
    }
}
