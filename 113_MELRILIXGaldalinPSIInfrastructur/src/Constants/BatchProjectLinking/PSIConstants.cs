namespace MELRILIX.Galdalin.PSI.Infrastructure.Constants.BatchProjectLinking
{
    /// <summary>
    /// This class contains the constant values used for PSI Batch Project Linking Services
    /// </summary>
    public class PSIConstants
    {
        /// <summary>
        /// Key used for registering PSI Batch Project Linking Services specific controller in PSI switchboard
        /// </summary>
        public const string PSI_BATCHPROJECTLINKING_WORKITEM = "PSIBatchProjectLinkingModuleController";

        /// <summary>
        /// Key used for registering PSI Batch Project Linking Services specific controller in the DP adapter
        /// </summary>
        public const string PSI_BATCHPROJECTLINKING_NextGen_ADAPTER_WORKITEM = "PSIBatchProjectLinkingNextGenAdapterModuleController";

        /// <summary>
        /// Key used for registering PSI Batch Project Linking Services specific controller in the DP Adaptors
        /// </summary>
        public const string PSI_BATCHPROJECTLINKING_Foundation_ADAPTER_WORKITEM = "PSIBatchProjectLinkingFoundationAdapterModuleController";
    }
}
