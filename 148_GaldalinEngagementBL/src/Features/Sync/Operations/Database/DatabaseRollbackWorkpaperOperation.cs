namespace Galdalin.Engagement.BL.Features.Sync.Operations.Database
{
    using Infrastructure.Guids;

    /// <summary>
    /// Describes one workpaper rollback in a binder; it is the only operation in this group built
    /// on DatabaseOperationBase rather than OperationBase, so its base behaviour differs from the
    /// others.
    /// </summary>
    internal class DatabaseRollbackWorkpaperOperation : DatabaseOperationBase
    {
        /// <summary>
        /// The Type value must stay unique to this class, since it is what tells this operation
        /// apart from the other sync operations.
        /// </summary>
        public override OperationType Type { get { return OperationType.DatabaseRollbackWorkpaper; } }

        /// <summary>
        /// The Galdalin.Engagement.Data.Bin database containing the binder that contains the WP being rolled back
        /// </summary>
        public string BinDatabaseName { get; set; }
        /// <summary>
        /// The FileRoom GUID of the binder that contains the workpaper being rolled back.
        /// </summary>
        public FileRoomGuid FileRoomGuid { get; set; }
        /// <summary>
        /// The Binder GUID of the binder that contains the workpaper being rolled back.
        /// </summary>
        public BinderGuid BinderGuid { get; set; }
        /// <summary>
        /// The Workpaper GUID of the workpaper that is being rolled back.
        /// </summary>
        public WorkpaperGuid WorkpaperGuid { get; set; }
    }
}
