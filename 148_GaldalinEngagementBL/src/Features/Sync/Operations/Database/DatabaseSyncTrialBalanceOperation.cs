namespace Galdalin.Engagement.BL.Features.Sync.Operations.Database
{
    using Infrastructure.Guids;

    /// <summary>
    /// Syncs trial balance data between a local and a remote binder, each in its own Bin database
    /// and FileRoom, while sharing one BinderGuid.
    /// </summary>
    internal class DatabaseSyncTrialBalanceOperation : OperationBase
    {
        /// <summary>
        /// Unlike the knowledge coach operations, this one names both the workpaper and the
        /// conflicting workpaper, and keeps the Winner as an int whose values are set by the code
        /// that reads it.
        /// </summary>
        public override OperationType Type { get { return OperationType.DatabaseSyncTrialBalance; } }

        /// <summary>
        /// The winning side in the sync
        /// </summary>
        public int Winner { get; set; }
        /// <summary>
        /// The Galdalin.Engagement.Data.Bin database containing the local binder with the T/B data.
        /// </summary>
        public string LocalBinDatabaseName { get; set; }
        /// <summary>
        /// The FileRoom GUID of the binder that contains the T/B and is saved locally.
        /// </summary>
        public FileRoomGuid LocalFileRoomGuid { get; set; }
        /// <summary>
        /// The Galdalin.Engagement.Data.Bin database containing the remote binder with the T/B data.
        /// </summary>
        public string RemoteBinDatabaseName { get; set; }
        /// <summary>
        /// The FileRoom GUID of the binder that contains the T/B and is saved remotely (ie, it was synced down from another device).
        /// </summary>
        public FileRoomGuid RemoteFileRoomGuid { get; set; }
        /// <summary>
        /// The Binder GUID of the binder that contains the T/B.
        /// </summary>
        public BinderGuid BinderGuid { get; set; }
        /// <summary>
        /// The Workpaper GUID of the T/B Workpaper to sync.
        /// </summary>
        public WorkpaperGuid WorkpaperGuid { get; set; }
        /// <summary>
        /// The Workpaper GUID of the T/B Workpaper conflicting with the one above.
        /// </summary>
        public WorkpaperGuid ConflictWorkpaperGuid { get; set; }
    }
}
