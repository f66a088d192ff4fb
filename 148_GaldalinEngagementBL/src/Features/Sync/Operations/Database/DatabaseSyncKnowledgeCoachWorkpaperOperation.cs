namespace Galdalin.Engagement.BL.Features.Sync.Operations.Database
{
    using Infrastructure.Guids;

    /// <summary>
    /// Syncs a single knowledge coach workpaper, named by WorkpaperGuid, between the two binders
    /// and records which side won.
    /// </summary>
    internal class DatabaseSyncKnowledgeCoachWorkpaperOperation : OperationBase
    {
        /// <summary>
        /// Winner is a plain int here, so the meaning of each value is fixed by the code reading
        /// it, not by this class.
        /// </summary>
        public override OperationType Type { get { return OperationType.DatabaseSyncKnowledgeCoachWorkpaper; } }

        /// <summary>
        /// The winning side in the sync
        /// </summary>
        public int Winner { get; set; }
        /// <summary>
        /// The KnowledgeCoachBinderGuid of the local binder
        /// </summary>
        public KnowledgeCoachBinderGuid LocalKnowledgeCoachBinderGuid { get; set; }

        /// <summary>
        /// The KnowledgeCoachBinderGuid of the remote binder
        /// </summary>
        public KnowledgeCoachBinderGuid RemoteKnowledgeCoachBinderGuid { get; set; }

        /// <summary>
        /// The WorkpaperGuid of the knowledge coach workpaper to sync
        /// </summary>
        public WorkpaperGuid WorkpaperGuid { get; set; }
    }
}
