/*
 * Runs the file, database and lock work that syncs a set of workpapers between a local and a
 * remote binder, in ordered stages. Queue collects the DocResultInfo records. Execute builds a
 * list of stages, each a batch of operations paired with the operation queue that runs them, and
 * submits the first stage. Every completed, cancelled or failed event removes its operation from
 * the current stage. When a stage drains, the next stage is submitted. After a failure or
 * QueueStop, the later stages are dropped and rollback stages run before Finished is raised. All
 * stage bookkeeping happens under a lock on _operationQueues.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Galdalin.Engagement.BL.Entities.Enums;
using Galdalin.Engagement.BL.Entities.Helpers;
using Galdalin.Engagement.BL.Features.Sync.Operations;
using Galdalin.Engagement.BL.Features.Sync.Operations.File;
using Galdalin.Engagement.BL.Features.Sync.Operations.FileTransfer;
using Galdalin.Engagement.BL.Features.Sync.Operations.Zip;
using Galdalin.Engagement.BL.Features.Sync.Operations.Database;
using Galdalin.Engagement.BL.Features.Sync.Operations.Logical;
using Galdalin.Engagement.BL.Features.Sync.Operations.Lock;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.BL.Features.Sync.Binder.Operations
{
    /// <summary>
    /// Holds one batch of workpapers and drives their sync operations through the shared queues of
    /// the binder-level controller. It reports progress through DocResults, IsFailed, IsStopped and
    /// the Finished event.
    /// </summary>
    internal class WorkpaperOperationController : IWorkpaperOperationController
    {
        #region Fields

        /// <summary>
        /// Supplies every queue, lock, compression flag and parameter used here. The file, transfer
        /// and zip queues come in local and remote pairs. The database and lock queues are shared
        /// by both sides.
        /// </summary>
        protected readonly IBinderOperationController _binderOperationController;
        /// <summary>
        /// Ordered list of stages, also used as the lock object. Each inner list holds (operation,
        /// queue) pairs that are submitted together. Only the first stage is ever in flight. It is
        /// removed once its last operation reports back, and stages later than it may be removed
        /// early by CancelExistingOperations.
        /// </summary>
        private readonly List<List<(IOperation, IOperationQueue)>> _operationQueues = new List<List<(IOperation, IOperationQueue)>>();

        /// <summary>
        /// Set by Reprioritize. It is passed to every later IOperationQueue.Queue call, so stages
        /// submitted afterwards also go in with priority.
        /// </summary>
        private bool _priorityWorkpaper;

        /// <summary>
        /// Set by Execute. Before it is set, the list holds no running work, so stopping only
        /// discards stages and does not cancel operations or request rollback.
        /// </summary>
        private bool _executeStarted;
        /// <summary>
        /// Set in CancelExistingOperations once execution has started. It makes
        /// ExecuteFirstOperationQueue append the rollback stages when the forward stages run out.
        /// </summary>
        private bool _rollbackNeeded;
        /// <summary>
        /// Set when the rollback stages are appended. It keeps them from being built twice and
        /// makes a failure during rollback leave the remaining rollback stages alone.
        /// </summary>
        private bool _rollbackStarted;
        /// <summary>
        /// Set by QueueStop so that a stop request is processed at most once and IsStopped can
        /// report it.
        /// </summary>
        private bool _stopStarted;
        /// <summary>
        /// Set when any operation reports Cancelled, or when CancelExistingOperations drops a stage
        /// that held an operation not marked IgnoreFailure.
        /// </summary>
        private bool _operationCancelled;

        #endregion

        #region Initialization

        public WorkpaperOperationController(IBinderOperationController binderOperationController)
        {
            // The controller is kept for the whole lifetime and is read by every builder and
            // helper below.
            _binderOperationController = binderOperationController;

            _DocResults = new List<DocResultInfo>();
        }

        #endregion

        #region Events

        /// <summary>
        /// Invoked from ExecuteFirstOperationQueue with a null EventArgs when neither forward nor
        /// rollback stages remain.
        /// </summary>
        private EventHandler _Finished;

        public EventHandler Finished
        {
            get { return _Finished; }
            set { _Finished = value; }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Set only by ExecuteFirstOperationQueue, in the same step that raises Finished.
        /// </summary>
        private bool _IsFinished;

        public bool IsFinished
        {
            get { return _IsFinished; }
            private set { _IsFinished = value; }
        }

        /// <summary>
        /// True only when QueueStop ran, nothing failed, and some work was actually cancelled or
        /// dropped. A stop that arrived after every non-optional operation had run therefore does
        /// not count as stopped.
        /// </summary>
        public bool IsStopped
        {
            get { return _stopStarted && !IsFailed && _operationCancelled; }
        }

        /// <summary>
        /// Derived from FailedOperation, so it stays true once any operation has failed, including
        /// one that fails during rollback.
        /// </summary>
        public bool IsFailed
        {
            get { return FailedOperation != null; }
        }

        /// <summary>
        /// Holds the first operation that raised Failed. Later failures do not overwrite it.
        /// </summary>
        private IOperation _FailedOperation;

        public IOperation FailedOperation
        {
            get { return _FailedOperation; }
            private set { _FailedOperation = value; }
        }

        /// <summary>
        /// Records added by Queue and read by every stage builder. Builders select from it with
        /// filters such as FileTransferNeeded, Deleted, WorkpaperType and IsConflict. The operation
        /// callbacks write results such as sizes, write times and BackupExists back into these same
        /// objects.
        /// </summary>
        private readonly List<DocResultInfo> _DocResults;

        public List<DocResultInfo> DocResults
        {
            get { return _DocResults; }
        }

        #endregion

        #region IWorkpaperOperationController Members

        /// <summary>
        /// Returns the constant 1. Virtual, so a subclass can report a different count.
        /// </summary>
        public virtual int Count
        {
            get { return 1; }
        }

        /// <summary>
        /// Returns the constant false. Virtual, so a subclass can override it.
        /// </summary>
        public virtual bool RefreshNeeded
        {
            get { return false; }
        }

        /// <summary>
        /// Normalizes a record's flags before storing it. Manual and PlaceHolder workpapers never
        /// get a file transfer. Only KnowledgeCoach and trial-balance types keep
        /// OtherTransferNeeded. Every builder reads these flags, so they must be settled here
        /// before Execute runs.
        /// </summary>
        public virtual void Queue(DocResultInfo docResultInfo)
        {
            // A Manual or PlaceHolder record still reaches the commit stage through its type
            // check, even with FileTransferNeeded cleared here.
            if (docResultInfo.WorkpaperType == WorkpaperType.Manual || docResultInfo.WorkpaperType == WorkpaperType.PlaceHolder)
            {
                docResultInfo.FileTransferNeeded = false;
            }

            if (docResultInfo.WorkpaperType != WorkpaperType.KnowledgeCoach && !docResultInfo.WorkpaperType.IsTrialBalance())
            {
                docResultInfo.OtherTransferNeeded = false;
            }

            // Duplicates are not filtered here. The unlock and database-rollback builders group by
            // workpaper GUID themselves.
            DocResults.Add(docResultInfo);
        }

        /// <summary>
        /// Builds every stage from the records queued so far and submits the first one. Records
        /// queued after this call are not part of the already built stages.
        /// </summary>
        public void Execute()
        {
            lock (_operationQueues)
            {
                // Stages are added before _executeStarted is set. Both happen inside the lock, so
                // an event handler can never see the flag without the list.
                _operationQueues.AddRange(BuildOperationQueues());
                _executeStarted = true;
                // Submitting the first stage inside the lock keeps completion handlers from
                // advancing the list before all of that stage's operations are queued.
                ExecuteFirstOperationQueue();
            }
        }

        /// <summary>
        /// Calls the eight stage builders in execution order and drops any that produced nothing.
        /// For example, a batch with only Manual records keeps only the commit and unlock stages.
        /// Virtual, so a subclass can supply a different pipeline.
        /// </summary>
        protected virtual List<List<(IOperation, IOperationQueue)>> BuildOperationQueues()
        {
            return new List<Func<List<(IOperation, IOperationQueue)>>>
                       {
                           BuildOperationsQueue_TestExclusiveAccess,
                           BuildOperationsQueue_GetFileSize_Zip_Backup,
                           BuildOperationsQueue_Transfer,
                           BuildOperationsQueue_UnzipOrTestUnzip,
                           BuildOperationsQueue_MoveUnzippedFile_DeleteTempZipFile,
                           BuildOperationsQueue_GetFileWriteTime_SetFileAttributes,
                           BuildOperationsQueue_CommitWorkpaper,
                           BuildOperationsQueue_UnlockWorkpaper_DeleteBackup
                       }.Select(f => f()).Where(q => q.Any()).ToList();
        }

        /// <summary>
        /// First stage: checks exclusive access to both copies of each file to be transferred,
        /// before anything is moved. A failure here triggers rollback before any file has changed.
        /// </summary>
        protected List<(IOperation, IOperationQueue)> BuildOperationsQueue_TestExclusiveAccess()
        {
            List<(IOperation, IOperationQueue)> queue = new List<(IOperation, IOperationQueue)>();
            IOperation operation;
            IOperationQueue operationQueue;

            foreach (DocResultInfo docResultInfo in DocResults.Where(r => r.FileTransferNeeded))
            {
                // A deleted workpaper has no source copy to check, so only its destination copy is
                // tested.
                if (!docResultInfo.Deleted)
                {
                    operation = new FileTestExclusiveAccessOperation
                                    {
                                        File = GetSourceFilePath(docResultInfo)
                                    };

                    operationQueue = GetSourceOperationQueue(docResultInfo, OperationAccessLayerType.File);
                    queue.Add((operation, operationQueue));
                }

                operation = new FileTestExclusiveAccessOperation
                                {
                                    File = GetDestinationFilePath(docResultInfo)
                                };

                operationQueue = GetDestinationOperationQueue(docResultInfo, OperationAccessLayerType.File);
                queue.Add((operation, operationQueue));
            }

            return queue;
        }

        /// <summary>
        /// Second stage: reads each source file's size, zips the source when only the destination
        /// side is compressed, and moves the existing destination file into the destination's
        /// SyncBAK folder as a backup.
        /// </summary>
        protected List<(IOperation, IOperationQueue)> BuildOperationsQueue_GetFileSize_Zip_Backup()
        {
            List<(IOperation, IOperationQueue)> queue = new List<(IOperation, IOperationQueue)>();
            IOperation operation;
            IOperationQueue operationQueue;

            foreach (DocResultInfo docResultInfo in DocResults.Where(r => r.FileTransferNeeded))
            {
                if (!docResultInfo.Deleted)
                {
                    // When the file is about to be zipped, the measured uncompressed size goes to
                    // EstimatedFileSize. Otherwise it goes to FileSize. The transfer stage later
                    // overwrites FileSize through its own callback.
                    if (!GetSourceCompressed(docResultInfo) && GetDestinationCompressed(docResultInfo))
                    {
                        // IgnoreFailure marks the size lookup as optional. The lambda captures
                        // this iteration's record, so each result lands on its own DocResultInfo.
                        operation = new FileGetSizeOperation
                                        {
                                            File = GetSourceFilePath(docResultInfo),
                                            ResultCallBack = size => docResultInfo.EstimatedFileSize = size,
                                            IgnoreFailure = true
                                        };
                    }
                    else
                    {
                        operation = new FileGetSizeOperation
                                        {
                                            File = GetSourceFilePath(docResultInfo),
                                            ResultCallBack = size => docResultInfo.FileSize = size,
                                            IgnoreFailure = true
                                        };
                    }

                    operationQueue = GetSourceOperationQueue(docResultInfo, OperationAccessLayerType.File);
                    queue.Add((operation, operationQueue));

                    // Only the uncompressed-to-compressed case needs a zip on the source side. For
                    // WorkpaperGuid "A" and extension "xls", the archive is written to
                    // <source>/SyncBAK/ZipTemp/A.xls.szp. The transfer stage then reads that exact
                    // path.
                    if (GetDestinationCompressed(docResultInfo) && !GetSourceCompressed(docResultInfo))
                    {
                        operation = new ZipFileOperation
                                        {
                                            File = GetSourceFilePath(docResultInfo),
                                            ZipFile = Path.Combine(GetSourceDirectory(docResultInfo), "SyncBAK", "ZipTemp", GetSourceFileName(docResultInfo) + ".szp"),
                                            Password = "SyncZip"
                                        };

                        operationQueue = GetSourceOperationQueue(docResultInfo, OperationAccessLayerType.Zip);
                        queue.Add((operation, operationQueue));
                    }
                }

                // Runs for deleted records too, so a deletion becomes a move of the destination
                // file into SyncBAK. The later stages look for it there under
                // GetDestinationFileName, either to delete it on success or to restore it on
                // rollback.
                operation = new FileMoveIfExistOperation
                                {
                                    File = GetDestinationFilePath(docResultInfo),
                                    Destination = Path.Combine(GetDestinationDirectory(docResultInfo), "SyncBAK")
                                };

                operationQueue = GetDestinationOperationQueue(docResultInfo, OperationAccessLayerType.File);
                queue.Add((operation, operationQueue));
            }

            return queue;
        }

        /// <summary>
        /// Third stage: one transfer per non-deleted record, always run on the destination side's
        /// transfer queue. The source and destination paths depend on which sides are compressed.
        /// </summary>
        protected List<(IOperation, IOperationQueue)> BuildOperationsQueue_Transfer()
        {
            List<(IOperation, IOperationQueue)> queue = new List<(IOperation, IOperationQueue)>();
            IOperation operation;
            IOperationQueue operationQueue;

            foreach (DocResultInfo docResultInfo in DocResults.Where(r => r.FileTransferNeeded && !r.Deleted))
            {
                bool sourceCompressed = GetSourceCompressed(docResultInfo);
                bool destinationCompressed = GetDestinationCompressed(docResultInfo);

                // The four cases, traced for GUID "A", extension "xls". Same compression on both
                // sides: plain path to plain path. Only the destination is compressed: the temp
                // archive <source>/SyncBAK/ZipTemp/A.xls.szp goes to <dest>/A.xls.szp, and
                // DeleteSource removes the temp archive. Only the source is compressed:
                // <source>/A.xls.szp goes to <dest>/SyncBAK/ZipTemp/A.xls.szp, using the name
                // without the conflict GUID. Both progress callbacks write into this record.
                operation = new FileTransferOperation
                {
                    SourceFile =
                        (sourceCompressed == destinationCompressed) || !destinationCompressed
                            ? GetSourceFilePath(docResultInfo)
                            : Path.Combine(GetSourceDirectory(docResultInfo), "SyncBAK", "ZipTemp", GetSourceFileName(docResultInfo) + ".szp"),
                    DestinationFile =
                        (sourceCompressed == destinationCompressed) || destinationCompressed
                            ? GetDestinationFilePath(docResultInfo)
                            : Path.Combine(GetDestinationDirectory(docResultInfo), "SyncBAK", "ZipTemp",
                                           GetDestinationFileName(docResultInfo, true) + ".szp"),

                    SetSizeCallBack = size => docResultInfo.FileSize = size,
                    SetBytesTransferredCallBack = bytesTransferred => docResultInfo.BytesTransferred = bytesTransferred,
                    DeleteSource = !(sourceCompressed == destinationCompressed) && destinationCompressed,
                };

                operationQueue = GetDestinationOperationQueue(docResultInfo, OperationAccessLayerType.FileTransfer);
                queue.Add((operation, operationQueue));
            }

            return queue;
        }

        /// <summary>
        /// Fourth stage: on the destination side, extracts a received archive when only the source
        /// is compressed. When only the destination is compressed, it can verify the new archive
        /// instead.
        /// </summary>
        protected List<(IOperation, IOperationQueue)> BuildOperationsQueue_UnzipOrTestUnzip()
        {
            List<(IOperation, IOperationQueue)> queue = new List<(IOperation, IOperationQueue)>();

            foreach (DocResultInfo docResultInfo in DocResults.Where(r => r.FileTransferNeeded && !r.Deleted))
            {
                bool sourceCompressed = GetSourceCompressed(docResultInfo);
                bool destinationCompressed = GetDestinationCompressed(docResultInfo);
                string destinationDirectory = GetDestinationDirectory(docResultInfo);

                IOperation operation;
                IOperationQueue operationQueue;


                // The archive path uses the source file name, which for GUID "A" and extension
                // "xls" is A.xls.szp. That matches the temp name the transfer stage wrote.
                // Extraction goes into the same ZipTemp folder, takes every entry, and does not
                // recurse.
                if (!destinationCompressed && sourceCompressed)
                {
                    operation = new ZipUnzipOperation
                                    {
                                        ZipFile = Path.Combine(destinationDirectory, "SyncBAK", "ZipTemp", GetSourceFileName(docResultInfo)),
                                        Destination = Path.Combine(destinationDirectory, "SyncBAK", "ZipTemp"),
                                        Password = "SyncZip",
                                        FileSpec = "*",
                                        Recursive = false
                                    };

                    operationQueue = GetDestinationOperationQueue(docResultInfo, OperationAccessLayerType.Zip);
                    queue.Add((operation, operationQueue));
                }
                else if (destinationCompressed && !sourceCompressed && Settings.TestExtractAfterTransfer)
                {
                    // Runs only when the TestExtractAfterTransfer setting is on. It checks that
                    // the archive now at the destination path can extract the entry named after
                    // the uncompressed source file.
                    operation = new ZipTestUnzipOperation
                                    {
                                        ZipFile = GetDestinationFilePath(docResultInfo),
                                        FileSpec = GetSourceFileName(docResultInfo),
                                        Password = "SyncZip"
                                    };

                    operationQueue = GetDestinationOperationQueue(docResultInfo, OperationAccessLayerType.Zip);
                    queue.Add((operation, operationQueue));
                }
            }

            return queue;
        }

        /// <summary>
        /// Fifth stage: after an extraction, moves the extracted file out of ZipTemp to its final
        /// destination path and deletes the temp archive. It produces nothing unless the source is
        /// compressed and the destination is not.
        /// </summary>
        protected List<(IOperation, IOperationQueue)> BuildOperationsQueue_MoveUnzippedFile_DeleteTempZipFile()
        {
            List<(IOperation, IOperationQueue)> queue = new List<(IOperation, IOperationQueue)>();
            IOperation operation;
            IOperationQueue operationQueue;

            foreach (DocResultInfo docResultInfo in DocResults.Where(r => r.FileTransferNeeded && !r.Deleted))
            {
                bool sourceCompressed = GetSourceCompressed(docResultInfo);

                if (!GetDestinationCompressed(docResultInfo))
                {
                    if (sourceCompressed)
                    {
                        // The extracted file is looked up under the name without the conflict
                        // GUID, for example ZipTemp/A.xls. It is then renamed to the real
                        // destination path, which becomes B.xls when the record is a conflict with
                        // ConflictWorkpaperGuid "B".
                        operation = new FileMoveOperation
                                        {
                                            File = Path.Combine(GetDestinationDirectory(docResultInfo), "SyncBAK", "ZipTemp", GetDestinationFileName(docResultInfo, true)),
                                            DestinationFile = GetDestinationFilePath(docResultInfo)
                                        };

                        operationQueue = GetDestinationOperationQueue(docResultInfo, OperationAccessLayerType.File);
                        queue.Add((operation, operationQueue));

                        // Removes the received archive A.xls.szp. IgnoreFailure marks this cleanup
                        // as optional.
                        operation = new FileDeleteOperation
                                        {
                                            File = Path.Combine(GetDestinationDirectory(docResultInfo), "SyncBAK", "ZipTemp", GetSourceFileName(docResultInfo)),
                                            IgnoreFailure = true
                                        };

                        operationQueue = GetDestinationOperationQueue(docResultInfo, OperationAccessLayerType.File);
                        queue.Add((operation, operationQueue));
                    }
                }
            }

            return queue;
        }

        /// <summary>
        /// Sixth stage: reads the final destination write time for later use in the commit, and
        /// sets read-only or normal attributes on each side that is a local file room. Virtual, so
        /// a subclass can change this step.
        /// </summary>
        protected virtual List<(IOperation, IOperationQueue)> BuildOperationsQueue_GetFileWriteTime_SetFileAttributes()
        {
            List<(IOperation, IOperationQueue)> queue = new List<(IOperation, IOperationQueue)>();
            IOperation operation;
            IOperationQueue operationQueue;

            // Deleted, Manual and PlaceHolder records have no file on disk to inspect, so they are
            // skipped entirely.
            foreach (DocResultInfo docResultInfo in DocResults.Where(r => !r.Deleted && r.WorkpaperType != WorkpaperType.Manual && r.WorkpaperType != WorkpaperType.PlaceHolder))
            {
                // OtherTransferNeeded also qualifies here, so a KnowledgeCoach or trial-balance
                // record with no file transfer still reports its destination write time.
                if (docResultInfo.FileTransferNeeded || docResultInfo.OtherTransferNeeded)
                {
                    operation = new FileGetWriteTimeOperation
                                    {
                                        File = GetDestinationFilePath(docResultInfo),
                                        ResultCallBack = lastWriteTime => docResultInfo.LastWriteTime = lastWriteTime
                                    };

                    operationQueue = GetDestinationOperationQueue(docResultInfo, OperationAccessLayerType.File);
                    queue.Add((operation, operationQueue));
                }

                // The attributes follow the side rather than the winner. The local copy always
                // uses SetLocalReadWrite and the remote copy always uses SetRemoteReadWrite. When
                // remote wins, the source is remote, so the source gets SetRemoteReadWrite. True
                // gives Normal and false gives ReadOnly.
                if (GetSourceIsLocalFileRoom(docResultInfo))
                {
                    operation = new FileSetAttributesOperation
                                    {
                                        File = GetSourceFilePath(docResultInfo),
                                        Attributes =
                                            IsRemoteWinner(docResultInfo)
                                                ? docResultInfo.SetRemoteReadWrite
                                                      ? FileAttributes.Normal
                                                      : FileAttributes.ReadOnly
                                                : docResultInfo.SetLocalReadWrite
                                                      ? FileAttributes.Normal
                                                      : FileAttributes.ReadOnly,
                                        IgnoreFailure = true
                                    };

                    operationQueue = GetSourceOperationQueue(docResultInfo, OperationAccessLayerType.File);
                    queue.Add((operation, operationQueue));
                }

                // Mirror of the source case. With remote as winner, the destination is local and
                // so uses SetLocalReadWrite.
                if (GetDestinationIsLocalFileRoom(docResultInfo))
                {
                    operation = new FileSetAttributesOperation
                                    {
                                        File = GetDestinationFilePath(docResultInfo),
                                        Attributes =
                                            IsRemoteWinner(docResultInfo)
                                                ? docResultInfo.SetLocalReadWrite
                                                      ? FileAttributes.Normal
                                                      : FileAttributes.ReadOnly
                                                : docResultInfo.SetRemoteReadWrite
                                                      ? FileAttributes.Normal
                                                      : FileAttributes.ReadOnly,
                                        IgnoreFailure = true
                                    };

                    operationQueue = GetDestinationOperationQueue(docResultInfo, OperationAccessLayerType.File);
                    queue.Add((operation, operationQueue));
                }
            }

            return queue;
        }

        /// <summary>
        /// Seventh stage: wraps one commit per qualifying record into a single
        /// DatabaseAtomicOperation on the shared database queue, so the stage holds at most one
        /// operation.
        /// </summary>
        protected List<(IOperation, IOperationQueue)> BuildOperationsQueue_CommitWorkpaper()
        {
            List<(IOperation, IOperationQueue)> queue = new List<(IOperation, IOperationQueue)>();
            DatabaseAtomicOperation databaseOperation = new DatabaseAtomicOperation();
            DatabaseOperationBase operation;
            IOperationQueue operationQueue;

            // Manual and PlaceHolder records are committed even though Queue cleared their
            // FileTransferNeeded.
            foreach (DocResultInfo docResultInfo in DocResults.Where(r => r.FileTransferNeeded || r.WorkpaperType == WorkpaperType.Manual || r.WorkpaperType == WorkpaperType.PlaceHolder))
            {
                // GetTotalLastWriteTime is a delegate, so it reads LastWriteTime when the commit
                // runs. By then the write-time stage has filled it in. Deleted, Manual and
                // PlaceHolder records get DateTime.FromOADate(0) instead.
                operation = new DatabaseCommitWorkpaperOperation
                                {
                                    ComputerName = GetDestinationComputerName(docResultInfo),
                                    BinDatabaseName = GetDestinationBinDatabaseName(docResultInfo),
                                    FileRoomGuid = GetDestinationFileRoomGuid(docResultInfo),
                                    BinderGuid = _binderOperationController.Parameters.BinderGuid,
                                    WorkpaperGuid = docResultInfo.WorkpaperGuid,
                                    GetTotalLastWriteTime =
                                        () =>
                                        !docResultInfo.Deleted &&
                                         docResultInfo.WorkpaperType != WorkpaperType.Manual &&
                                         docResultInfo.WorkpaperType != WorkpaperType.PlaceHolder
                                            ? docResultInfo.LastWriteTime
                                            : DateTime.FromOADate(0)
                                };

                databaseOperation.OperationQueue.Enqueue(operation);
            }

            // When no record qualifies, the atomic operation is dropped, and BuildOperationQueues
            // then discards this empty stage.
            if (databaseOperation.OperationQueue.Any())
            {
                operationQueue = _binderOperationController.DatabaseOperationQueue;
                queue.Add((databaseOperation, operationQueue));
            }

            return queue;
        }

        /// <summary>
        /// Final forward stage: releases the per-workpaper bulk locks on each side that has one,
        /// deletes the SyncBAK backups made in the second stage, and deletes the backed-up side
        /// files of conflict workpapers. Every operation here is marked IgnoreFailure.
        /// </summary>
        protected List<(IOperation, IOperationQueue)> BuildOperationsQueue_UnlockWorkpaper_DeleteBackup()
        {
            List<(IOperation, IOperationQueue)> queue = new List<(IOperation, IOperationQueue)>();
            IOperation operation;
            IOperationQueue operationQueue;

            // Distinct GUIDs ensure that a workpaper with several records is unlocked only once
            // per side.
            foreach (WorkpaperGuid workpaperGuid in DocResults.Select(d => d.WorkpaperGuid).Distinct())
            {
                if (_binderOperationController.LocalBulkWorkpaperLock != null)
                {
                    // The lock key is the uppercased concatenation of file room GUID, binder GUID
                    // and workpaper GUID. Any code that takes these locks must build the same
                    // string for the unlock to match.
                    operation = new LockUnlockOperation
                                    {
                                        ResourceLock = _binderOperationController.LocalBulkWorkpaperLock,
                                        LockDescription = (_binderOperationController.Parameters.LocalFileRoomGuid + _binderOperationController.Parameters.BinderGuid + workpaperGuid).ToUpper(),
                                        IgnoreFailure = true
                                    };

                    queue.Add((operation, _binderOperationController.LockOperationQueue));
                }

                if (_binderOperationController.RemoteBulkWorkpaperLock != null)
                {
                    operation = new LockUnlockOperation
                                    {
                                        ResourceLock = _binderOperationController.RemoteBulkWorkpaperLock,
                                        LockDescription = (_binderOperationController.Parameters.RemoteFileRoomGuid + _binderOperationController.Parameters.BinderGuid + workpaperGuid).ToUpper(),
                                        IgnoreFailure = true
                                    };

                    queue.Add((operation, _binderOperationController.LockOperationQueue));
                }
            }

            // Deletes the backup copy that the second stage moved into SyncBAK. The name includes
            // the conflict GUID when the record is a conflict.
            foreach (DocResultInfo docResultInfo in DocResults.Where(r => r.FileTransferNeeded))
            {
                operation = new FileDeleteOperation
                                {
                                    File = Path.Combine(GetDestinationDirectory(docResultInfo), "SyncBAK", GetDestinationFileName(docResultInfo)),
                                    IgnoreFailure = true
                                };

                operationQueue = GetDestinationOperationQueue(docResultInfo, OperationAccessLayerType.File);
                queue.Add((operation, operationQueue));
            }

            // Grouping keeps one record per conflict GUID, so each set of four files is deleted
            // once even when several records share that conflict.
            foreach (DocResultInfo docResultInfo in DocResults.Where(r => r.IsConflict).GroupBy(r => r.ConflictWorkpaperGuid).Select(g => g.First()))
            {
                List<string> fileNames = new List<string>();

                fileNames.Add($"{docResultInfo.ConflictWorkpaperGuid}_doc_hist.srs");
                fileNames.Add($"{docResultInfo.ConflictWorkpaperGuid}_doc_note.srs");
                fileNames.Add($"{docResultInfo.ConflictWorkpaperGuid}_doc_noteto.srs");
                fileNames.Add($"{docResultInfo.ConflictWorkpaperGuid}_doc_signoff.srs");

                foreach (string fileName in fileNames)
                {
                    operation = new FileDeleteOperation
                                    {
                                        File = Path.Combine(GetDestinationDirectory(docResultInfo), "SyncBAK", fileName),
                                        IgnoreFailure = true
                                    };

                    operationQueue = GetDestinationOperationQueue(docResultInfo, OperationAccessLayerType.File);
                    queue.Add((operation, operationQueue));
                }
            }

            return queue;
        }

        /// <summary>
        /// Submits every operation of the first stage to its paired queue and wires the three
        /// outcome events. Callers hold the lock on _operationQueues.
        /// </summary>
        private void ExecuteFirstOperationQueue()
        {
            // An empty list means the forward stages are done. If a rollback is needed and has not
            // started, the rollback stages take their place once. If none remain, the run is finished.
            // Because _rollbackStarted is set here, a failure during rollback does not trigger a
            // second rollback.
            if (!_operationQueues.Any())
            {
                if (_rollbackNeeded && !_rollbackStarted)
                {
                    _operationQueues.AddRange(BuildRollbackOperationQueues());
                    _rollbackStarted = true;
                }

                if (!_operationQueues.Any())
                {
                    IsFinished = true;
                    Finished?.Invoke(this, null);
                    return;
                }
            }

            // Each operation is queued without waiting. Ordering is guaranteed only between
            // stages, not within one.
            _operationQueues.First().ForEach(o =>
                                                 {
                                                     IOperation operation = o.Item1;
                                                     IOperationQueue operationQueue = o.Item2;

                                                     // The handlers are attached before Queue so that an
                                                     // outcome raised right after queueing is not missed.
                                                     operation.Completed += OperationFinished;
                                                     operation.Cancelled += OperationCancelled;
                                                     operation.Failed += OperationFailed;

                                                     operationQueue.Queue(operation, _priorityWorkpaper);
                                                 });
        }

        /// <summary>
        /// Handles a successful operation. It removes the operation from the current stage and,
        /// when that stage is empty, moves on to the next stage, to rollback, or to Finished.
        /// </summary>
        private void OperationFinished(object sender, EventArgs e)
        {
            IOperation operation = sender as IOperation;

            lock (_operationQueues)
            {
                List<(IOperation, IOperationQueue)> queue = _operationQueues.First();
                // The sender is matched by reference against the first stage, which assumes the
                // reporting operation belongs to the stage currently in flight.
                queue.Remove(queue.First(qo => qo.Item1 == operation));

                if (!queue.Any())
                {
                    _operationQueues.Remove(queue);
                    ExecuteFirstOperationQueue();
                }
            }
        }

        /// <summary>
        /// Treated like a completion for stage advancement. It also records that cancellation
        /// happened, which IsStopped needs.
        /// </summary>
        private void OperationCancelled(object sender, EventArgs e)
        {
            IOperation operation = sender as IOperation;

            // Written before taking the lock, so it is set even while another handler holds the
            // lock.
            _operationCancelled = true;

            lock (_operationQueues)
            {
                List<(IOperation, IOperationQueue)> queue = _operationQueues.First();
                queue.Remove(queue.First(qo => qo.Item1 == operation));

                if (!queue.Any())
                {
                    _operationQueues.Remove(queue);
                    ExecuteFirstOperationQueue();
                }
            }
        }

        /// <summary>
        /// Handles a failed operation. It records the first failure, cancels the rest of the
        /// forward run, and advances just as the other handlers do.
        /// </summary>
        private void OperationFailed(object sender, EventArgs e)
        {
            IOperation operation = sender as IOperation;

            lock (_operationQueues)
            {
                if (FailedOperation == null)
                {
                    FailedOperation = operation;
                }

                List<(IOperation, IOperationQueue)> queue = _operationQueues.First();
                queue.Remove(queue.First(qo => qo.Item1 == operation));

                // Outside rollback, this runs before the empty check, so the stages that follow are
                // already gone. When this stage drains, the next step is rollback rather than the
                // next forward stage. During rollback, the remaining rollback stages still run.
                if (!_rollbackStarted)
                {
                    CancelExistingOperations();
                }

                if (!queue.Any())
                {
                    _operationQueues.Remove(queue);
                    ExecuteFirstOperationQueue();
                }
            }
        }

        /// <summary>
        /// Four rollback stages, in order: check for database backups, restore or discard the file
        /// backups based on that check, roll back the database, then release the locks. Empty
        /// stages are dropped. Virtual, so a subclass can change the sequence.
        /// </summary>
        protected virtual IEnumerable<List<(IOperation, IOperationQueue)>> BuildRollbackOperationQueues()
        {
            return new List<Func<List<(IOperation, IOperationQueue)>>>
                       {
                           BuildRollbackOperationsQueue_GetWorkpaperBackupExists,
                           BuildRollbackOperationsQueue_MoveOrDeleteFileBackup,
                           BuildRollbackOperationsQueue_RollbackWorkpaper,
                           BuildRollbackOperationsQueue_UnlockWorkpaper
                       }.Select(f => f()).Where(q => q.Any()).ToList();
        }

        /// <summary>
        /// Asks the destination database whether each record's workpaper has a backup. The answer
        /// goes into BackupExists, which decides the branches in the next two rollback stages.
        /// </summary>
        protected List<(IOperation, IOperationQueue)> BuildRollbackOperationsQueue_GetWorkpaperBackupExists()
        {
            List<(IOperation, IOperationQueue)> queue = new List<(IOperation, IOperationQueue)>();
            IOperation operation;

            foreach (DocResultInfo docResultInfo in DocResults.Where(r => r.FileTransferNeeded || r.OtherTransferNeeded))
            {
                operation = new DatabaseWorkpaperBackupExistsOperation
                                {
                                    ComputerName = GetDestinationComputerName(docResultInfo),
                                    BinDatabaseName = GetDestinationBinDatabaseName(docResultInfo),
                                    FileRoomGuid = GetDestinationFileRoomGuid(docResultInfo),
                                    BinderGuid = _binderOperationController.Parameters.BinderGuid,
                                    WorkpaperGuid = docResultInfo.WorkpaperGuid,
                                    ResultCallback = backupExists => docResultInfo.BackupExists = backupExists
                                };

                queue.Add((operation, _binderOperationController.DatabaseOperationQueue));
            }

            return queue;
        }

        /// <summary>
        /// For each transferred file, moves the SyncBAK backup back into the destination directory
        /// when BackupExists is true, and deletes it otherwise. The same choice is made for the
        /// four side files of each conflict workpaper.
        /// </summary>
        protected List<(IOperation, IOperationQueue)> BuildRollbackOperationsQueue_MoveOrDeleteFileBackup()
        {
            List<(IOperation, IOperationQueue)> queue = new List<(IOperation, IOperationQueue)>();
            IOperation operation;
            IOperationQueue operationQueue;

            foreach (DocResultInfo docResultInfo in DocResults.Where(r => r.FileTransferNeeded))
            {
                // The condition is a delegate, so it reads BackupExists when the operation runs.
                // The earlier rollback stage has set it by then.
                operation = new LogicalIfElseOperation
                                {
                                    Condition = () => docResultInfo.BackupExists,
                                    IfOperation = new FileMoveIfExistOperation
                                                      {
                                                          File = Path.Combine(GetDestinationDirectory(docResultInfo), "SyncBAK", GetDestinationFileName(docResultInfo)),
                                                          Destination = GetDestinationDirectory(docResultInfo)
                                                      },
                                    ElseOperation = new FileDeleteOperation
                                                        {
                                                            File = Path.Combine(GetDestinationDirectory(docResultInfo), "SyncBAK", GetDestinationFileName(docResultInfo)),
                                                            IgnoreFailure = true
                                                        }
                                };

                operationQueue = GetDestinationOperationQueue(docResultInfo, OperationAccessLayerType.File);
                queue.Add((operation, operationQueue));
            }

            // One record per conflict GUID. Its BackupExists flag decides the branch for all four
            // of that conflict's files.
            foreach (DocResultInfo docResultInfo in DocResults.Where(r => r.IsConflict).GroupBy(r => r.ConflictWorkpaperGuid).Select(g => g.First()))
            {
                List<string> fileNames = new List<string>();

                fileNames.Add($"{docResultInfo.ConflictWorkpaperGuid}_doc_hist.srs");
                fileNames.Add($"{docResultInfo.ConflictWorkpaperGuid}_doc_note.srs");
                fileNames.Add($"{docResultInfo.ConflictWorkpaperGuid}_doc_noteto.srs");
                fileNames.Add($"{docResultInfo.ConflictWorkpaperGuid}_doc_signoff.srs");

                foreach (string fileName in fileNames)
                {
                    operation = new LogicalIfElseOperation
                                    {
                                        Condition = () => docResultInfo.BackupExists,
                                        IfOperation = new FileMoveIfExistOperation
                                                          {
                                                              File = Path.Combine(GetDestinationDirectory(docResultInfo), "SyncBAK", fileName),
                                                              Destination = GetDestinationDirectory(docResultInfo)
                                                          },
                                        ElseOperation = new FileDeleteOperation
                                                            {
                                                                File = Path.Combine(GetDestinationDirectory(docResultInfo), "SyncBAK", fileName),
                                                                IgnoreFailure = true
                                                            }
                                    };

                    operationQueue = GetDestinationOperationQueue(docResultInfo, OperationAccessLayerType.File);
                    queue.Add((operation, operationQueue));
                }
            }

            return queue;
        }

        /// <summary>
        /// Builds one atomic database operation that rolls back each distinct workpaper, but only
        /// those whose BackupExists is true.
        /// </summary>
        protected List<(IOperation, IOperationQueue)> BuildRollbackOperationsQueue_RollbackWorkpaper()
        {
            List<(IOperation, IOperationQueue)> queue = new List<(IOperation, IOperationQueue)>();
            DatabaseAtomicOperation databaseOperation = new DatabaseAtomicOperation();
            IOperation operation;

            // Grouping by workpaper GUID issues one rollback per workpaper even when several
            // records share it. The first record's BackupExists decides for the whole group.
            foreach (DocResultInfo docResultInfo in DocResults.Where(r => r.FileTransferNeeded || r.OtherTransferNeeded).GroupBy(r => r.WorkpaperGuid).Select(g => g.First()))
            {
                operation = new LogicalIfOperation
                                {
                                    Condition = () => docResultInfo.BackupExists,
                                    IfOperation = new DatabaseRollbackWorkpaperOperation
                                                      {
                                                          ComputerName = GetDestinationComputerName(docResultInfo),
                                                          BinDatabaseName = GetDestinationBinDatabaseName(docResultInfo),
                                                          FileRoomGuid = GetDestinationFileRoomGuid(docResultInfo),
                                                          BinderGuid = _binderOperationController.Parameters.BinderGuid,
                                                          WorkpaperGuid = docResultInfo.WorkpaperGuid
                                                      }
                                };

                databaseOperation.OperationQueue.Enqueue(operation);
            }

            if (databaseOperation.OperationQueue.Any())
            {
                queue.Add((databaseOperation, _binderOperationController.DatabaseOperationQueue));
            }

            return queue;
        }

        /// <summary>
        /// Same unlocks as the last forward stage, so the locks are released when the run is rolled
        /// back. The forward unlock stage is dropped whenever rollback is triggered before it
        /// starts.
        /// </summary>
        protected List<(IOperation, IOperationQueue)> BuildRollbackOperationsQueue_UnlockWorkpaper()
        {
            List<(IOperation, IOperationQueue)> queue = new List<(IOperation, IOperationQueue)>();
            IOperation operation;

            foreach (WorkpaperGuid workpaperGuid in DocResults.Select(d => d.WorkpaperGuid).Distinct())
            {
                if (_binderOperationController.LocalBulkWorkpaperLock != null)
                {
                    operation = new LockUnlockOperation
                                    {
                                        ResourceLock = _binderOperationController.LocalBulkWorkpaperLock,
                                        LockDescription = (_binderOperationController.Parameters.LocalFileRoomGuid + _binderOperationController.Parameters.BinderGuid + workpaperGuid).ToUpper(),
                                        IgnoreFailure = true
                                    };

                    queue.Add((operation, _binderOperationController.LockOperationQueue));
                }

                if (_binderOperationController.RemoteBulkWorkpaperLock != null)
                {
                    operation = new LockUnlockOperation
                                    {
                                        ResourceLock = _binderOperationController.RemoteBulkWorkpaperLock,
                                        LockDescription = (_binderOperationController.Parameters.RemoteFileRoomGuid + _binderOperationController.Parameters.BinderGuid + workpaperGuid).ToUpper(),
                                        IgnoreFailure = true
                                    };

                    queue.Add((operation, _binderOperationController.LockOperationQueue));
                }
            }

            return queue;
        }

        /// <summary>
        /// Raises the priority of the operations already queued for the current stage. It also
        /// makes every later stage queue with priority. Before Execute, it only sets the flag.
        /// </summary>
        public void Reprioritize()
        {
            lock (_operationQueues)
            {
                if (_executeStarted)
                {
                    // FirstOrDefault avoids an exception when no stage remains.
                    _operationQueues.FirstOrDefault()?.ForEach(o => o.Item2.Reprioritize(o.Item1));
                }

                _priorityWorkpaper = true;
            }
        }

        /// <summary>
        /// Requests a stop. It cancels the running stage, drops the rest, and lets rollback run. It
        /// does nothing once the run is finished or a stop is already under way.
        /// </summary>
        public void QueueStop()
        {
            if (!IsFinished && !_stopStarted)
            {
                lock (_operationQueues)
                {
                    // Checked again under the lock, because the last handler may have finished the
                    // run between the outer check and acquiring the lock.
                    if (IsFinished)
                    {
                        return;
                    }

                    _stopStarted = true;
                    CancelExistingOperations();

                    // With no stage left, no operation will report back to advance the list. This
                    // call starts the rollback that CancelExistingOperations just requested, or
                    // raises Finished when there is nothing to roll back.
                    if (!_operationQueues.Any())
                    {
                        if (_executeStarted)
                        {
                            ExecuteFirstOperationQueue();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Cancels the stage in flight and removes every stage after it. Before Execute, it removes
        /// every built stage instead.
        /// </summary>
        private void CancelExistingOperations()
        {
            // Once Execute has started, setting this flag is what makes ExecuteFirstOperationQueue
            // build the rollback stages once the list drains. It is set even when no stages remain.
            // Before Execute, nothing has run yet, so there is nothing to roll back.
            if (_executeStarted)
            {
                _rollbackNeeded = true;
            }

            if (!_operationQueues.Any())
            {
                return;
            }

            if (_executeStarted)
            {
                // Operations in the running stage stay in the list. Each is still expected to
                // raise Completed, Cancelled or Failed so that the stage drains and the rollback
                // stages can start.
                _operationQueues.First().ForEach(o => o.Item1.Cancel());
            }

            // Worked case: if the dropped stages hold only the IgnoreFailure unlock and delete
            // operations, this leaves _operationCancelled unchanged. A stop arriving at that point
            // then may not show as IsStopped.
            _operationCancelled |= _operationQueues.Skip(_executeStarted ? 1 : 0).Any(q => q.Any(o => !o.Item1.IgnoreFailure));
            // ToList copies the stages first, so the removals do not modify the sequence being
            // enumerated.
            _operationQueues.Skip(_executeStarted ? 1 : 0).ToList().ForEach(q => _operationQueues.Remove(q));
        }

        #endregion

        #region Convenience Helpers

        /// <summary>
        /// A Winner value of -1 means the remote copy wins. The remote side is then the source and
        /// the local side the destination. Any other value makes local the source.
        /// </summary>
        protected bool IsRemoteWinner(DocResultInfo docResultInfo)
        {
            return docResultInfo.Winner == -1;
        }

        /// <summary>
        /// Every GetDestination helper picks the local side when remote wins and the remote side
        /// otherwise. The GetSource helpers pick the opposite side.
        /// </summary>
        protected string GetDestinationComputerName(DocResultInfo docResultInfo)
        {
            return IsRemoteWinner(docResultInfo) ? _binderOperationController.Parameters.LocalComputerName : _binderOperationController.Parameters.RemoteComputerName;
        }

        protected string GetDestinationBinDatabaseName(DocResultInfo docResultInfo)
        {
            return IsRemoteWinner(docResultInfo) ? _binderOperationController.Parameters.LocalWmBinDatabaseName : _binderOperationController.Parameters.RemoteWmBinDatabaseName;
        }

        protected FileRoomGuid GetDestinationFileRoomGuid(DocResultInfo docResultInfo)
        {
            return IsRemoteWinner(docResultInfo) ? _binderOperationController.Parameters.LocalFileRoomGuid : _binderOperationController.Parameters.RemoteFileRoomGuid;
        }

        /// <summary>
        /// Decides whether the attributes stage touches the destination file at all.
        /// </summary>
        protected bool GetDestinationIsLocalFileRoom(DocResultInfo docResultInfo)
        {
            return IsRemoteWinner(docResultInfo) ? _binderOperationController.Parameters.LocalIsLocalFileRoom : _binderOperationController.Parameters.RemoteIsLocalFileRoom;
        }

        /// <summary>
        /// Compression is a per-side setting of the binder controller, not of the record. It
        /// decides the .szp suffix and which zip steps are built.
        /// </summary>
        protected bool GetDestinationCompressed(DocResultInfo docResultInfo)
        {
            return IsRemoteWinner(docResultInfo) ? _binderOperationController.LocalIsCompressed : _binderOperationController.RemoteIsCompressed;
        }

        protected string GetDestinationDirectory(DocResultInfo docResultInfo)
        {
            return IsRemoteWinner(docResultInfo) ? _binderOperationController.Parameters.LocalBinderPath : _binderOperationController.Parameters.RemoteBinderPath;
        }

        /// <summary>
        /// Builds &lt;guid&gt;[.&lt;extension&gt;][.szp]. A conflict record uses
        /// ConflictWorkpaperGuid unless ignoreConflict is set. For GUID "A", conflict GUID "B",
        /// extension "xls" and a compressed destination, the result is B.xls.szp, or A.xls.szp with
        /// ignoreConflict. An empty extension gives B.szp.
        /// </summary>
        protected string GetDestinationFileName(DocResultInfo docResultInfo, bool ignoreConflict = false)
        {
            bool compressed = GetDestinationCompressed(docResultInfo);

            return $"{(docResultInfo.IsConflict && !ignoreConflict ? docResultInfo.ConflictWorkpaperGuid : docResultInfo.WorkpaperGuid)}{(!string.IsNullOrEmpty(docResultInfo.FileExtension) ? "." + docResultInfo.FileExtension : string.Empty)}{(compressed ? ".szp" : string.Empty)}";
        }

        protected string GetDestinationFilePath(DocResultInfo docResultInfo)
        {
            string destinationDirectory = GetDestinationDirectory(docResultInfo);
            string destinationFileName = GetDestinationFileName(docResultInfo);

            return Path.Combine(destinationDirectory, destinationFileName);
        }

        /// <summary>
        /// Maps an access layer to the queue that runs it. File, FileTransfer and Zip go to the
        /// destination side's queue. Database and Lock always go to the shared queues.
        /// </summary>
        protected IOperationQueue GetDestinationOperationQueue(DocResultInfo docResultInfo, OperationAccessLayerType operationAccessLayerType)
        {
            switch (operationAccessLayerType)
            {
                case OperationAccessLayerType.File:
                    return IsRemoteWinner(docResultInfo) ? _binderOperationController.LocalFileOperationQueue : _binderOperationController.RemoteFileOperationQueue;
                case OperationAccessLayerType.Database:
                    return _binderOperationController.DatabaseOperationQueue;
                case OperationAccessLayerType.Lock:
                    return _binderOperationController.LockOperationQueue;
                case OperationAccessLayerType.FileTransfer:
                    return IsRemoteWinner(docResultInfo) ? _binderOperationController.LocalFileTransferOperationQueue : _binderOperationController.RemoteFileTransferOperationQueue;
                case OperationAccessLayerType.Zip:
                    return IsRemoteWinner(docResultInfo) ? _binderOperationController.LocalZipOperationQueue : _binderOperationController.RemoteZipOperationQueue;
                // Any other enum value throws ArgumentOutOfRangeException.
                default:
                    throw new ArgumentOutOfRangeException(nameof(operationAccessLayerType), operationAccessLayerType, null);
            }
        }

        /// <summary>
        /// True when the source side is a local file room. It decides whether the source file's
        /// attributes are set.
        /// </summary>
        protected bool GetSourceIsLocalFileRoom(DocResultInfo docResultInfo)
        {
            return IsRemoteWinner(docResultInfo) ? _binderOperationController.Parameters.RemoteIsLocalFileRoom : _binderOperationController.Parameters.LocalIsLocalFileRoom;
        }

        protected bool GetSourceCompressed(DocResultInfo docResultInfo)
        {
            return IsRemoteWinner(docResultInfo) ? _binderOperationController.RemoteIsCompressed : _binderOperationController.LocalIsCompressed;
        }

        protected string GetSourceDirectory(DocResultInfo docResultInfo)
        {
            return IsRemoteWinner(docResultInfo) ? _binderOperationController.Parameters.RemoteBinderPath : _binderOperationController.Parameters.LocalBinderPath;
        }

        /// <summary>
        /// Same pattern as GetDestinationFileName, but always with WorkpaperGuid and never with the
        /// conflict GUID, since the source copy keeps its own name. GUID "A", extension "xls" and a
        /// compressed source give A.xls.szp.
        /// </summary>
        protected string GetSourceFileName(DocResultInfo docResultInfo)
        {
            bool compressed = GetSourceCompressed(docResultInfo);

            return $"{docResultInfo.WorkpaperGuid}{(!string.IsNullOrEmpty(docResultInfo.FileExtension) ? "." + docResultInfo.FileExtension : string.Empty)}{(compressed ? ".szp" : string.Empty)}";
        }

        protected string GetSourceFilePath(DocResultInfo docResultInfo)
        {
            string sourceDirectory = GetSourceDirectory(docResultInfo);
            string sourceFileName = GetSourceFileName(docResultInfo);

            return Path.Combine(sourceDirectory, sourceFileName);
        }

        /// <summary>
        /// Mirror of GetDestinationOperationQueue. File, FileTransfer and Zip go to the source
        /// side's queue, and other values throw.
        /// </summary>
        protected IOperationQueue GetSourceOperationQueue(DocResultInfo docResultInfo, OperationAccessLayerType operationAccessLayerType)
        {
            switch (operationAccessLayerType)
            {
                case OperationAccessLayerType.File:
                    return IsRemoteWinner(docResultInfo) ? _binderOperationController.RemoteFileOperationQueue : _binderOperationController.LocalFileOperationQueue;
                case OperationAccessLayerType.Database:
                    return _binderOperationController.DatabaseOperationQueue;
                case OperationAccessLayerType.Lock:
                    return _binderOperationController.LockOperationQueue;
                case OperationAccessLayerType.FileTransfer:
                    return IsRemoteWinner(docResultInfo) ? _binderOperationController.RemoteFileTransferOperationQueue : _binderOperationController.LocalFileTransferOperationQueue;
                case OperationAccessLayerType.Zip:
                    return IsRemoteWinner(docResultInfo) ? _binderOperationController.RemoteZipOperationQueue : _binderOperationController.LocalZipOperationQueue;
                default:
                    throw new ArgumentOutOfRangeException(nameof(operationAccessLayerType), operationAccessLayerType, null);
            }
        }

        #endregion
    }
}
