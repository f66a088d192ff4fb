namespace Galdalin.Engagement.BL.Features.Sync.Operations.Database
{
    using Infrastructure.Guids;

    /// <summary>
    /// Carries knowledge coach content between the local and remote binder, identified only by
    /// their two KnowledgeCoachBinderGuid values, with no winner recorded.
    /// </summary>
    internal class DatabaseSyncKnowledgeCoachContentForBinderOperation : OperationBase
    {
        /// <summary>
        /// Each operation class returns its own OperationType; reusing another class's value would
        /// make the two indistinguishable.
        /// </summary>
        public override OperationType Type { get { return OperationType.DatabaseSyncKnowledgeCoachContentForBinder; } }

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
