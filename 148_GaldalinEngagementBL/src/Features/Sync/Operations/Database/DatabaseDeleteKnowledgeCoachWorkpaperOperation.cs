/*
 * Holds the inputs for deleting one workpaper under a binder: a local flag, a binder GUID and a
 * workpaper GUID. The class has no logic of its own. Its fixed Type value is what a consumer
 * checks before casting a general operation to this class, as FileTransferOperationAccessLayer
 * does for its own operation kind.
 */
using System;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.BL.Features.Sync.Operations.Database
{
    internal class DatabaseDeleteKnowledgeCoachWorkpaperOperation : OperationBase
    {
        #region Constructors

        public DatabaseDeleteKnowledgeCoachWorkpaperOperation()
        {

        }

        #endregion

        #region Public Properties

        public override OperationType Type
        {
            // The same value is returned for every instance, so Type tells which operation class
            // it is and never reflects instance state.
            get { return OperationType.DatabaseDeleteKnowledgeCoachWorkpaper; }
        }

        public bool Local
        {
            get { return _local; }
            set { _local = value; }
        }

        public KnowledgeCoachBinderGuid KnowledgeCoachBinderGuid
        {
            get { return _knowledgeCoachBinderGuid; }
            set { _knowledgeCoachBinderGuid = value; }
        }

        public WorkpaperGuid WorkpaperGuid
        {
            get { return _workpaperGuid; }
            set { _workpaperGuid = value; }
        }

        #endregion

        #region Private Data Members

        /// <summary>
        /// Defaults to false until assigned, and nothing in this class reads it.
        /// </summary>
        private bool _local;
        private KnowledgeCoachBinderGuid _knowledgeCoachBinderGuid;
        private WorkpaperGuid _workpaperGuid;

        #endregion
    }
}
