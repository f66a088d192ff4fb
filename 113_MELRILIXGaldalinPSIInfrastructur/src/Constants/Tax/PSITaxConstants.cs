namespace MELRILIX.Galdalin.PSI.Infrastructure.Constants.Tax
{
    /// <summary>
    /// This class contains the constant values used for PSI Tax Services
    /// </summary>
    public class PSITaxConstants
    {
        /// <summary>
        /// Key used for registering PSI Tax Services specific controller in PSI switchboard
        /// </summary>
        public const string PSI_TAXRETURN_WORKITEM = "PSITaxReturnModuleController";

        /// <summary>
        /// Key used for registering PSI Tax Services specific controller in the DP NG adapter
        /// </summary>
        public const string PSI_TAXRETURN_NEXTGEN_ADAPTER_WORKITEM = "PSITaxReturnNextGenAdapterModuleController";

        /// <summary>
        /// Key used for registering PSI Tax Services specific controller in the DP Foundation adapter
        /// </summary>
        public const string PSI_TAXRETURN_FOUNDATION_ADAPTER_WORKITEM = "PSITaxReturnFoundationAdapterModuleController";

        /// <summary>
        /// Key used for registering PSI Tax Services specific controller in the DP  adapters
        /// </summary>
        public const string PSI_TNT_LAUNCH_ADAPTER_WORKITEM = "TNTLaunchAdapterModuleController";

        /// <summary>
        /// The psi TNT integration service workitem
        /// </summary>
        public const string PSI_TNT_INTEGRATION_SERVICE_WORKITEM = "PSITNTIntegrationServiceModule";

        /// <summary>
        /// Common module name for all adapters
        /// </summary>
        public const string PSI_TNTLAUNCH_ADAPTER_MODULE = "TaxNotebookLaunchAdapter";

        /// <summary>
        /// Common Handler name for all adapters
        /// </summary>
        public const string PSI_TNTLAUNCH_ADAPTER_HANDLER = "TNTLaunchAdapterHandler";
    }
}
