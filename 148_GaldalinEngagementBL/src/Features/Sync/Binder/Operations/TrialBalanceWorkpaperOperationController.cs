/*
 * Expands each queued workpaper result into a main entry plus xml and duf companion entries, then
 * builds the ordered batches of sync operations for a trial-balance workpaper. Queue fills the
 * inherited DocResults list and records whether any transfer needs a client index update.
 * BuildOperationQueues later runs a fixed list of stage builders over that same list. The database
 * stage groups the delete or sync steps for trial-balance data with one commit step per main entry
 * into a single atomic operation. Its commit time is computed lazily from every non-deleted entry
 * in DocResults, companions included.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WMToKCAPILib;
using Galdalin.Engagement.Infrastructure;
using Galdalin.Engagement.BL.Features.Sync.Binder.Operations.Database;
using Galdalin.Engagement.BL.Features.Sync.Operations;
using Galdalin.Engagement.BL.Features.Sync.Operations.Database;
using Galdalin.Engagement.BL.Features.Sync.Operations.ZipUnzip;
using Galdalin.Engagement.BL.Features.Sync.Operations.FileSystem;
using Galdalin.Engagement.BL.Features.Sync.Operations.KC_API;
using Galdalin.Engagement.BL.Entities.Classes.WorkpaperSync;
using Galdalin.CommonLibrary.Release.Attributes;
using WKIAM24;
using Galdalin.CommonLibrary.Release.Logging;

namespace Galdalin.Engagement.BL.Features.Sync.Binder.Operations
{
    [LogAspect(AttributePriority = int.MaxValue)]
    internal class TrialBalanceWorkpaperOperationController : WorkpaperOperationController
    {
        /// <summary>
        /// Read by callers after queuing; only Queue sets it, and nothing in this class sets it
        /// back to false.
        /// </summary>
        public bool ClientIndexUpdateNeeded { get; private set; } = false;

        public TrialBalanceWorkpaperOperationController(IBinderOperationController binderOperationController) : base(binderOperationController)
        {

        }

        /// <summary>
        /// Adds the entry as given, and only when it needs a file transfer also adds two companions
        /// built from it. Each companion is marked deleted unless its flag bit is set. Example:
        /// DbFlag 2048 on a live entry keeps the xml companion live and marks the duf companion
        /// deleted; DbFlag 34816 (2048 + 32768) keeps both live.
        /// </summary>
        public override void Queue(DocResultInfo docResultInfo)
        {
            DocResults.Add(docResultInfo);
            if (docResultInfo.FileTransferNeeded)
            {
                var IsClientIndexUpdateNeeded = (docResultInfo.DbFlag & 2048) == 2048;
                // Clearing OtherTransferNeeded keeps the companion out of the database delete or
                // sync branch, which also filters xml and duf out by extension.
                DocResults.Add(new DocResultInfo(docResultInfo)
                {
                    FileExtension = "xml",
                    OtherTransferNeeded = false,
                    Deleted = docResultInfo.Deleted || !IsClientIndexUpdateNeeded
                });
                var IsTrialBalanceUpdateNeeded = (docResultInfo.DbFlag & 32768) == 32768;
                DocResults.Add(new DocResultInfo(docResultInfo)
                {
                    FileExtension = "duf",
                    OtherTransferNeeded = false,
                    Deleted = docResultInfo.Deleted || !IsTrialBalanceUpdateNeeded
                });
                // Stays set once any queued transfer needs a client index update.
                ClientIndexUpdateNeeded = ClientIndexUpdateNeeded || IsClientIndexUpdateNeeded;
            }
        }

        /// <summary>
        /// Calls each builder in list order and keeps only the non-empty results, so the returned
        /// stages keep this order and a builder that yields nothing is dropped.
        /// </summary>
        protected override List<List<(IOperation, IOperationQueue)>> BuildOperationQueues()
        {
            List<Func<List<(IOperation, IOperationQueue)>>> operationFuncs = new List<Func<List<(IOperation, IOperationQueue)>>>()
            {
                BuildOperationsQueue_TestExclusiveAccess,
                BuildOperationsQueue_GetFileSize_Zip_Backup,
                BuildOperationsQueue_Transfer,
                BuildOperationsQueue_UnzipOrTestUnzip,
                BuildOperationsQueue_MoveUnzippedFile_DeleteTempZipFile,
                BuildOperationsQueue_GetFileWriteTime_SetFileAttributes,
                BuildOperationsQueue_DeleteOrSyncTBWorkpaper_CommitWorkpaper,
                BuildOperationsQueue_UnlockWorkpaper_DeleteBackup,
            };
            return operationFuncs.Select(f => f()).Where(q => q.Any()).ToList();
        }

        private List<(IOperation, IOperationQueue)> BuildOperationsQueue_DeleteOrSyncTBWorkpaper_CommitWorkpaper()
        {
            List<(IOperation, IOperationQueue)> batchedOperationQueues = new List<(IOperation, IOperationQueue)>();
            var databaseAtomicOperationTB = new DatabaseAtomicOperation();
            // Companions are excluded here, so delete, sync and commit operations are made once
            // per main entry, while the companions still count towards the commit time below.
            foreach (var docResultInfo in DocResults.Where(r => (r.FileTransferNeeded || r.OtherTransferNeeded) && r.FileExtension != "xml" && r.FileExtension != "duf"))
            {

                // Trial-balance data is deleted or synced only when OtherTransferNeeded is set; a
                // file-only transfer still gets the commit step.
                if (docResultInfo.OtherTransferNeeded)
                {
                    if (docResultInfo.Deleted)
                    {
                        var operation = new DatabaseDeleteTrialBalanceOperation()
                        {
                            Local = IsRemoteWinner(docResultInfo),
                            BinDatabaseName = GetDestinationBinDatabaseName(docResultInfo),
                            FileRoomGuid = GetDestinationFileRoomGuid(docResultInfo),
                            BinderGuid = _binderOperationController.Parameters.BinderGuid,
                            WorkpaperGuid = docResultInfo.WorkpaperGuid,
                            ConflictWorkpaperGuid = docResultInfo.ConflictWorkpaperGuid
                        };
                        databaseAtomicOperationTB.OperationQueue.Enqueue(operation);
                    }
                    else
                    {
                        var operation = new DatabaseSyncTrialBalanceOperation()
                        {
                            Winner = docResultInfo.Winner,
                            LocalBinDatabaseName = _binderOperationController.Parameters.LocalWmBinDatabaseName,
                            LocalFileRoomGuid = _binderOperationController.Parameters.LocalFileRoomGuid,
                            RemoteBinDatabaseName = _binderOperationController.Parameters.RemoteWmBinDatabaseName,
                            RemoteFileRoomGuid = _binderOperationController.Parameters.RemoteFileRoomGuid,
                            BinderGuid = _binderOperationController.Parameters.BinderGuid,
                            WorkpaperGuid = docResultInfo.WorkpaperGuid,
                            ConflictWorkpaperGuid = docResultInfo.ConflictWorkpaperGuid
                        };
                        databaseAtomicOperationTB.OperationQueue.Enqueue(operation);
                    }
                }

                // Every filtered entry gets a commit, queued after its own delete or sync in the
                // same atomic operation.
                var operationCW = new DatabaseCommitWorkpaperOperation()
                {
                    ComputerName = GetDestinationComputerName(docResultInfo),
                    BinDatabaseName = GetDestinationBinDatabaseName(docResultInfo),
                    FileRoomGuid = GetDestinationFileRoomGuid(docResultInfo),
                    BinderGuid = _binderOperationController.Parameters.BinderGuid,
                    WorkpaperGuid = docResultInfo.WorkpaperGuid,
                    GetTotalLastWriteTime = () =>
                    {
                        if (docResultInfo.Deleted)
                        {
                            // OADate 0 is 30 December 1899, used here as the write time of a
                            // deleted workpaper.
                            return DateTime.FromOADate(0d);
                        }

                        var minOADate = new DateTime(1900, 1, 1, 0, 0, 0).ToOADate();
                        var totalOADate = 0d;

                        // Covers every non-deleted entry in DocResults, including the xml and duf
                        // companions. The binder controller makes one controller per workpaper
                        // guid, so these entries all belong to this workpaper.
                        foreach (var dateTime in DocResults.Where(d => !d.Deleted).Select(d => d.LastWriteTime))
                        {
                            // The first value is taken whole, and each later one adds its offset
                            // from 1900-01-01 (OADate 2). Example: 45000.25 then 45000.5 gives
                            // 45000.25 + 44998.5 = 89998.75, so a change in any entry changes the
                            // total. With no live entries the result stays at OADate 0.
                            if (totalOADate > 0)
                            {
                                totalOADate += dateTime.ToOADate() - minOADate;
                            }
                            else
                            {
                                totalOADate = dateTime.ToOADate();
                            }
                        }
                        return DateTime.FromOADate(totalOADate);
                    }
                };
                databaseAtomicOperationTB.OperationQueue.Enqueue(operationCW);
            }

            // An empty atomic operation is not returned, so BuildOperationQueues drops this stage.
            if (databaseAtomicOperationTB.OperationQueue.Any())
            {
                var operationQueue = _binderOperationController.DatabaseOperationQueue;
                batchedOperationQueues.Add((databaseAtomicOperationTB, operationQueue));
            }

            return batchedOperationQueues;
        }

    }
}
