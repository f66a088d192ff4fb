/*
 * Builds the ordered stages of work that sync a binder's Knowledge Coach workpapers between a
 * local and a remote side, on top of the general workpaper controller. BuildOperationQueues calls
 * each stage builder in a fixed order. Each builder returns a list of (operation, queue) pairs,
 * and stages that return nothing are dropped. Two stages are specific to this class: the first
 * adds a Knowledge Coach content sync after the exclusive-access test, and a late stage packs all
 * per-workpaper database writes, binder registration and title sync into one database operation.
 * The builders read DocResults and the Parameters of the shared binder operation controller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galdalin.Engagement.BL.Features.Sync.Operations;
using Galdalin.Engagement.BL.Features.Sync.Operations.Database;

namespace Galdalin.Engagement.BL.Features.Sync.Binder.Operations
{
    /// <summary>
    /// KnowledgeCoachWorkpaperOperationController
    /// </summary>
    internal class KnowledgeCoachWorkpaperOperationController : WorkpaperOperationController
    {
        #region Properties

        /// <summary>
        /// The number of operations
        /// </summary>
        public override int Count => DocResults.Count;

        /// <summary>
        /// Whether refresh from local is needed
        /// </summary>
        public override bool RefreshNeeded => DocResults.Any();

        #endregion

        #region Constructie

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="binderOperationController">The BinderOperationController</param>
        public KnowledgeCoachWorkpaperOperationController(IBinderOperationController binderOperationController) 
            : base(binderOperationController)
        {
        }

        #endregion

        #region Methoden

        /// <summary>
        /// Builds the operation queues
        /// </summary>
        protected override List<List<(IOperation, IOperationQueue)>> BuildOperationQueues()
        {
            // The list holds method groups rather than results, so the stage order is set here in
            // one place. Select then invokes each builder once, in this order, giving one inner
            // list per stage. Moving a builder changes its position in the returned stage list.
            var operationQueueCollection = new List<Func<List<(IOperation Operation, IOperationQueue OperationQueue)>>>
            {
                // Local operations

                BuildOperationsQueue_TestExclusiveAccess_SyncKCContent,

                // Local and remote operations

                BuildOperationsQueue_GetFileSize_Zip_Backup,
                BuildOperationsQueue_Transfer,

                // Remote and/or local operations

                BuildOperationsQueue_UnzipOrTestUnzip,
                BuildOperationsQueue_MoveUnzippedFile_DeleteTempZipFile,
                BuildOperationsQueue_GetFileWriteTime_SetFileAttributes,

                // Local operations

                BuildOperationQueue_DeleteOrSyncKCWorkpaper_CommitWorkpaper_InsertOrDeleteKCBinderGuid_SyncKCTitle,
                BuildOperationsQueue_UnlockWorkpaper_DeleteBackup,
            }.Select(f => f()).ToList();

            // Empty stages are removed, and later stages move up a slot. For example, when
            // DocResults is empty the database commit stage returns an empty list and is dropped
            // here.
            return operationQueueCollection.Where(q => q.Any()).ToList();
        }

        /// <summary>
        /// Builds the operation queue (TestExclusiveAccess)
        /// </summary>
        private List<(IOperation Operation, IOperationQueue OperationQueue)> BuildOperationsQueue_TestExclusiveAccess_SyncKCContent() 
        {
            // The base class's exclusive-access test list is the starting point, so the content
            // sync is appended after those operations within the same stage.
            var operationQueue = BuildOperationsQueue_TestExclusiveAccess();

            // This operation is added unconditionally, so this stage is never empty and survives
            // the filter in BuildOperationQueues even when no document changed.
            var databaseOperation = new DatabaseSyncKnowledgeCoachContentForBinderOperation
            {
                LocalKnowledgeCoachBinderGuid = _binderOperationController.Parameters.LocalKnowledgeCoachBinderGuid,
                RemoteKnowledgeCoachBinderGuid = _binderOperationController.Parameters.RemoteKnowledgeCoachBinderGuid,
            };

            // Database operations are paired with the controller's shared database queue, not with
            // a file transfer queue.
            var databasOperationQueue = _binderOperationController.DatabaseOperationQueue;

            operationQueue.Add((databaseOperation, databasOperationQueue));

            return operationQueue;
        }

        /// <summary>
        /// Builds the operation queue (DeleteOrSyncWorkpaper, CommitWorkpaper)
        /// </summary>
        private List<(IOperation Operation, IOperationQueue OperationQueue)> BuildOperationQueue_DeleteOrSyncKCWorkpaper_CommitWorkpaper_InsertOrDeleteKCBinderGuid_SyncKCTitle()
        {
            var operationQueue = new List<(IOperation Operation, IOperationQueue OperationQueue)>();

            // With no document results nothing is built, not even the binder-level operations
            // below, and the empty list is later filtered out of the stages.
            if (!DocResults.Any())
            {
                return operationQueue;
            }

            // Every database write below is enqueued into this one operation in order and
            // submitted as a single queue entry.
            var databaseAtomicOperation = new DatabaseAtomicOperation();

            // Only documents that need a file or other transfer get database writes. For each such
            // document, the delete or sync (when present) is enqueued before its commit.
            foreach (var docResultInfo in DocResults.Where(r => r.FileTransferNeeded || r.OtherTransferNeeded))
            {
                // Documents with only a file transfer skip this block and get just the commit.
                // Otherwise the two checks below are mutually exclusive: deleted documents get a
                // delete, all others get a sync.
                if (docResultInfo.OtherTransferNeeded)
                {
                    if (docResultInfo.Deleted)
                    {
                        // Local is taken from IsRemoteWinner, and the binder guid comes from
                        // GetDestinationKnowledgeCoachBinderGuid, which applies the same test. The
                        // flag and the guid therefore always point at the same side.
                        IOperation databaseDeleteKnowledgeCoachWorkpaperOperation = new DatabaseDeleteKnowledgeCoachWorkpaperOperation
                        {
                            Local = this.IsRemoteWinner(docResultInfo),
                            KnowledgeCoachBinderGuid = this.GetDestinationKnowledgeCoachBinderGuid(docResultInfo),
                            WorkpaperGuid = docResultInfo.WorkpaperGuid
                        };

                        databaseAtomicOperation.OperationQueue.Enqueue(databaseDeleteKnowledgeCoachWorkpaperOperation);
                    }

                    if (!docResultInfo.Deleted)
                    {
                        // In a conflict, the local binder guid is replaced by the document's
                        // ConflictWorkpaperGuid, cast through Guid to the binder guid type.
                        // Otherwise the local guid comes from Parameters.
                        IOperation databaseSyncKnowledgeCoachWorkpaperOperation = new DatabaseSyncKnowledgeCoachWorkpaperOperation
                        {
                            Winner = docResultInfo.Winner,
                            LocalKnowledgeCoachBinderGuid = docResultInfo.IsConflict ? (Engagement.Infrastructure.Guids.KnowledgeCoachBinderGuid)(Guid)docResultInfo.ConflictWorkpaperGuid : this._binderOperationController.Parameters.LocalKnowledgeCoachBinderGuid,
                            RemoteKnowledgeCoachBinderGuid = this._binderOperationController.Parameters.RemoteKnowledgeCoachBinderGuid,
                            WorkpaperGuid = docResultInfo.WorkpaperGuid
                        };

                        databaseAtomicOperation.OperationQueue.Enqueue(databaseSyncKnowledgeCoachWorkpaperOperation);
                    }
                }

                // DatabaseCommitWorkpaperOperation
                // = Normal DatabaseCommitWorkpaperOperation or DatabaseCommitIncomingWorkpaperOperation
                // = SyncDeletedWorkpaperOperation or SyncWorkpaperOperation
                // Either of them will always be enqueued

                IOperation databaseCommitWorkpaperOperation = new DatabaseCommitWorkpaperOperation
                {
                    ComputerName = GetDestinationComputerName(docResultInfo),
                    BinDatabaseName = GetDestinationBinDatabaseName(docResultInfo),
                    FileRoomGuid = GetDestinationFileRoomGuid(docResultInfo),
                    BinderGuid = this._binderOperationController.Parameters.BinderGuid,
                    WorkpaperGuid = docResultInfo.WorkpaperGuid,
                    GetTotalLastWriteTime = () => !docResultInfo.Deleted ? docResultInfo.LastWriteTime : DateTime.FromOADate(0.0)
                };

                // The commit's last-write time is passed as a function rather than a value. A
                // deleted document reports DateTime.FromOADate(0.0), the OLE Automation zero date,
                // instead of its LastWriteTime.
                databaseAtomicOperation.OperationQueue.Enqueue(databaseCommitWorkpaperOperation);
            }

            // The binder's Knowledge Coach guid is registered in the local bin database. This
            // happens whenever any document result exists, even if none passed the transfer filter
            // above.
            IOperation databaseInsertOrDeleteKnowledgeCoachBinderOperation = new DatabaseInsertOrDeleteKnowledgeCoachBinderOperation
            {
                ComputerName = this._binderOperationController.Parameters.LocalComputerName,
                BinDatabaseName = this._binderOperationController.Parameters.LocalWmBinDatabaseName,
                FileRoomGuid = this._binderOperationController.Parameters.LocalFileRoomGuid,
                BinderGuid = this._binderOperationController.Parameters.BinderGuid,
                KnowledgeCoachBinderGuid = this._binderOperationController.Parameters.LocalKnowledgeCoachBinderGuid,
            };

            databaseAtomicOperation.OperationQueue.Enqueue(databaseInsertOrDeleteKnowledgeCoachBinderOperation);

            // The same registration is done for the remote side, with the remote computer, bin
            // database, file room and Knowledge Coach binder guid. The variable is reused, but
            // each object is enqueued before it is replaced.
            databaseInsertOrDeleteKnowledgeCoachBinderOperation = new DatabaseInsertOrDeleteKnowledgeCoachBinderOperation
            {
                ComputerName = this._binderOperationController.Parameters.RemoteComputerName,
                BinDatabaseName = this._binderOperationController.Parameters.RemoteWmBinDatabaseName,
                FileRoomGuid = this._binderOperationController.Parameters.RemoteFileRoomGuid,
                BinderGuid = this._binderOperationController.Parameters.BinderGuid,
                KnowledgeCoachBinderGuid = this._binderOperationController.Parameters.RemoteKnowledgeCoachBinderGuid,
            };

            databaseAtomicOperation.OperationQueue.Enqueue(databaseInsertOrDeleteKnowledgeCoachBinderOperation);

            // The title and version sync is enqueued last, after every workpaper commit and both
            // binder registrations.
            IOperation databaseSyncKnowledgeCoachTitleVersionOperation = new DatabaseSyncKnowledgeCoachTitleVersionOperation
            {
                LocalKnowledgeCoachBinderGuid = this._binderOperationController.Parameters.LocalKnowledgeCoachBinderGuid,
                RemoteKnowledgeCoachBinderGuid = _binderOperationController.Parameters.RemoteKnowledgeCoachBinderGuid,
            };

            databaseAtomicOperation.OperationQueue.Enqueue(databaseSyncKnowledgeCoachTitleVersionOperation);

            var databasOperationQueue = _binderOperationController.DatabaseOperationQueue;

            // The whole group goes in as one pair, so this stage always has exactly one entry when
            // it is not empty.
            operationQueue.Add((databaseAtomicOperation, databasOperationQueue));

            return operationQueue;
        }

        /// <summary>
        /// Returns the destination KnowledgeCoachBinderGuid
        /// </summary>
        /// <param name="docResultInfo">The DocResultInfo</param>
        private Engagement.Infrastructure.Guids.KnowledgeCoachBinderGuid GetDestinationKnowledgeCoachBinderGuid(DocResultInfo docResultInfo) 
        {
            // When local wins, the destination is the remote binder guid. When remote wins, it is
            // the local binder guid, or the conflict workpaper guid if IsConflict. For example, a
            // remote win with a conflict writes under ConflictWorkpaperGuid, which matches the
            // local guid the sync operation uses in the same case.
            return !this.IsRemoteWinner(docResultInfo)
                ? this._binderOperationController.Parameters.RemoteKnowledgeCoachBinderGuid
                : (docResultInfo.IsConflict ? (Engagement.Infrastructure.Guids.KnowledgeCoachBinderGuid)(Guid)docResultInfo.ConflictWorkpaperGuid : this._binderOperationController.Parameters.LocalKnowledgeCoachBinderGuid);
        }

        #endregion
    }
}
