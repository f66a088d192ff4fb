namespace Galdalin.Engagement.BL.Features.Sync.Operations.Database
{
    using Infrastructure.Guids;

    /// <summary>
    /// Copies the knowledge coach binder title and
    /// version xml from the source to the target
    /// </summary>
    internal class DatabaseSyncKnowledgeCoachTitleVersionOperation : OperationBase
    {
        /// <summary>
        /// Like the content operation, this names both binders by KnowledgeCoachBinderGuid but
        /// holds no Winner, so direction comes from elsewhere.
        /// </summary>
        public override OperationType Type { get { return OperationType.DatabaseSyncKnowledgeCoachTitleVersion; } }

        /// <summary>
        /// The KnowledgeCoachBinderGuid of the local binder
        /// </summary>
        public KnowledgeCoachBinderGuid LocalKnowledgeCoachBinderGuid { get; set; }

        /// <summary>
        /// The KnowledgeCoachBinderGuid of the remote binder
        /// </summary>
        public KnowledgeCoachBinderGuid RemoteKnowledgeCoachBinderGuid { get; set; }
    }
}
