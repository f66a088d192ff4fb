using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.BL.Features.Sync.Operations.Database
{
    /// <summary>
    /// An operation that will insert or delete a KnowledgeCoachBinder in the database.
    /// </summary>
    internal class DatabaseInsertOrDeleteKnowledgeCoachBinderOperation : DatabaseOperationBase
    {
        #region Public Properties

        /// <summary>
        /// Gets the operation type.
        /// </summary>
        /// <value>The type.</value>
        public override OperationType Type => OperationType.DatabaseInsertOrDeleteKnowledgeCoachBinderOperation;
        
        /// <summary>
        /// Name of the binder database the insert or delete targets; the operation carries no
        /// connection of its own, so this name selects the database.
        /// </summary>
        public string BinDatabaseName { get; set; }
        /// <summary>
        /// The file room, binder and coaching-binder identifiers together locate the record being
        /// inserted or deleted.
        /// </summary>
        public FileRoomGuid FileRoomGuid { get; set; }
        public BinderGuid BinderGuid { get; set; }
        public KnowledgeCoachBinderGuid KnowledgeCoachBinderGuid { get; set; }

        #endregion
    }
}
