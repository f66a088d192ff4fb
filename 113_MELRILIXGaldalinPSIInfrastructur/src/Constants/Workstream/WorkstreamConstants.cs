namespace MELRILIX.Galdalin.PSI.Infrastructure.Constants.Workstream
{
#pragma warning disable 1591    // disable warnings
    /// <summary>
    /// PSIWorkstreamConstants.
    /// </summary>
    public class PSIWorkstreamConstants
    {
        #region Workstream Constants

        /// <summary>
        /// Workstream WorkItem Name.
        /// </summary>
        public const string PSI_WORKSTREAM_WORKITEM = "PSIWorkstreamModuleController";

        /// <summary>
        /// PSI Work Stream Adapter Workitem.
        /// </summary>
        public const string PSI_WORKSTREAM_ADAPTER_WORKITEM = "PSIWorkStreamAdapterModuleController";

        /// <summary>
        /// Legacy Consumer Work Stream Adapter Workitem.
        /// </summary>
        public const string PSI_LEGACYCONSUMER_WORKSTREAM_DOC_ADAPTER_WORKITEM = "LegacyConsumerWorkstreamAdapterModuleController";

        /// <summary>
        /// Workstream Close event topic, Name
        /// </summary>
        public const string WORKSTREAM_CLOSE_EVENT = "WorkstreamCloseEvent";
        #endregion
    }
#pragma warning restore 1591    // enable warnings
}

namespace MELRILIX.Galdalin.PSI.Infrastructure.Constants.Workstream
{
    /// <summary>
    /// Different kind of Rights available on a work object.
    /// </summary>
    public class WorkObjectRights
    {
        /// <summary>
        /// Gets or sets the value which provides us information to check weather the doc has view permissions.
        /// </summary>
        public bool HasViewPermissions { get; set; }

        /// <summary>
        /// Gets or sets the value which provides us information to check weather the doc has add permissions.
        /// </summary>
        public bool HasAddPermissions { get; set; }

        /// <summary>
        /// Gets or sets the value which provides us information to check weather the doc has edit permissions.
        /// </summary>
        public bool HasEditPermissions { get; set; }

        /// <summary>
        /// Gets or sets the value which provides us information to check weather the doc has delete permissions.
        /// </summary>
        public bool HasDeletePermissions { get; set; }
    }
}
