/*
 * Synchronizes a binder's bin information between a local and a remote store and settles workpaper
 * conflicts first. SyncBinderBinInformation resolves conflicts, rebuilds the selected-workpapers
 * temp table, syncs workpapers, tabs and notes and the bin tables, then drops the temp table.
 * Conflict handling trims the check-in, check-out and selected lists in _parameters. For conflicts
 * with a Local or Remote result it records deleted DocResultInfo entries and defers file moves
 * into SyncBAK. For undecided conflicts it copies history, note and sign-off rows into a conflict
 * workpaper store and writes a DocConflict row. Each handler creates and drops the temp table
 * around its GetSelectedWorkpapers call.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using Galdalin.CommonLibrary.Infrastructure;
using Galdalin.CommonLibrary.Infrastructure.Sync;
using Galdalin.CommonLibrary.Infrastructure.Sync.DataAccessLayer;
using Galdalin.CommonLibrary.Infrastructure.Sync.Pattern;
using Galdalin.Engagement.BL.Entities.Enums;
using Galdalin.Engagement.BL.Entities.Helpers;
using Galdalin.Engagement.BL.Features.Authorization;
using Galdalin.Engagement.BL.Features.Sync.Binder.Exceptions;
using Galdalin.Engagement.BL.Features.Sync.Binder.Patterns;
using Galdalin.Engagement.BL.Features.Sync.DataAccessLayer;
using Galdalin.Engagement.BL.Features.Sync.Operations;
using Galdalin.Engagement.BL.Features.Sync.Operations.File;
using Galdalin.Engagement.Infrastructure;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.BL.Features.Sync.Binder
{
    public partial class Process : IDisposable
    {
        /// <summary>
        /// When _writeLog is set, writes one sync history record to each bin store. Each record
        /// names its own file room first, then the other side's file room and whether that other
        /// side is central. The final flag is true for the local record and false for the remote
        /// one.
        /// </summary>
        protected virtual void PostSyncBinderAdminInformation_BinderSyncHist()
        {
            // Insert into both
            if (_writeLog)
            {
                _localBinDataAccessLayer.InsertBinderSyncHist(_parameters.SyncGuid, _parameters.LocalFileRoomGuid, _parameters.BinderGuid, _parameters.RemoteFileRoomGuid, _remoteDataAccessLayer.IsCentralFileRoom, true);
                _remoteBinDataAccessLayer.InsertBinderSyncHist(_parameters.SyncGuid, _parameters.RemoteFileRoomGuid, _parameters.BinderGuid, _parameters.LocalFileRoomGuid, _localDataAccessLayer.IsCentralFileRoom, false);
            }
        }

        private void PostSyncBinderAdminInformation_Client()
        {
            // Adding a client to a central file room from a local one requires the StaffClassAdd
            // client right on this binder. The check applies only when the client is not already
            // in that file room.
            if (_localDataAccessLayer.IsCentralFileRoom && _remoteDataAccessLayer.IsLocalFileRoom)
            {
                if (!_localDataAccessLayer.IsClientInFileRoom(_parameters.ClientGuid, _parameters.LocalFileRoomGuid))
                {
                    if (!_localDataAccessLayer.IsAuthorized(_parameters.LocalStaffGuid, _parameters.BinderGuid, FunctionalRightCategory.Client, FunctionalRights.StaffClassAdd))
                    {
                        // Throwing here aborts before UpdateFileRoomClient runs, so neither file
                        // room is updated.
                        throw new SyncCancelledException(Resources.SyncCancelledCannotAddClientToCentralFileRoom);
                    }
                }
            }
            // Runs whenever the check above did not throw, whether or not the client was already
            // present.
            _localDataAccessLayer.UpdateFileRoomClient(_parameters.LocalFileRoomGuid, _parameters.ClientGuid);

            if (_remoteDataAccessLayer.IsCentralFileRoom && _localDataAccessLayer.IsLocalFileRoom)
            {
                if (!_remoteDataAccessLayer.IsClientInFileRoom(_parameters.ClientGuid, _parameters.RemoteFileRoomGuid))
                {
                    // The remote check also uses the local staff guid, so the same user's rights
                    // are tested on the remote store.
                    if (!_remoteDataAccessLayer.IsAuthorized(_parameters.LocalStaffGuid, _parameters.BinderGuid, FunctionalRightCategory.Client, FunctionalRights.StaffClassAdd))
                    {
                        throw new SyncCancelledException(Resources.SyncCancelledCannotAddClientToCentralFileRoom);
                    }
                }
            }
            _remoteDataAccessLayer.UpdateFileRoomClient(_parameters.RemoteFileRoomGuid, _parameters.ClientGuid);
        }

        /// <summary>
        /// The steps must run in this order: conflict handling mutates the workpaper lists that the
        /// temp table and the later syncs read.
        /// </summary>
        private void SyncBinderBinInformation()
        {
            // Pre
            PreSyncBinderBinInformation_HandleConflicts();
            // The conflict handlers create and drop their own temp table, so this one is built
            // after them and holds the already-filtered selection.
            CreateSelectedWorkpapersTempTable(_parameters.SelectedWorkpapers);
            
            // Sync

            SyncBinderBinInformation_Workpapers();

            PreSyncBinderInformation_TabsAndNotes();
            
            SyncTables(_binderBinTablesToSync, _localBinDataAccessLayer, _remoteBinDataAccessLayer);

            // Post
            PostSyncBinderBinInformation_TabsAndNotes();
            // Drops the temp table only after SyncTables and the tabs-and-notes step have run.
            DropSelectedWorkpapersTempTable();
        }

        private void PreSyncBinderBinInformation_HandleConflicts()
        {
            // Check-in keeps a workpaper only if it has no conflict entry or its conflict result
            // is Remote. For example, a workpaper whose conflict result is Local is removed from
            // check-in.
            _parameters.CheckInWorkpapers.RemoveAll(w => _parameters.ConflictDocResults.Any(c => c.WorkpaperGuid == w && c.Result != ConflictDocResult.Remote));
            // Mirror of the check-in rule: a conflicting workpaper stays in check-out only when
            // its result is Local.
            _parameters.CheckOutWorkpapers.RemoveAll(w => _parameters.ConflictDocResults.Any(c => c.WorkpaperGuid == w && c.Result != ConflictDocResult.Local));
            // Workpapers with LocalDuplicate or Undecided results leave the selection; those
            // resolved as Local or Remote stay selected.
            _parameters.SelectedWorkpapers.RemoveAll(w => _parameters.ConflictDocResults.Any(c => c.WorkpaperGuid == w && (c.Result == ConflictDocResult.LocalDuplicate || c.Result == ConflictDocResult.Undecided)));

            PreSyncBinderBinInformation_HandleLocalWinsConflicts();
            PreSyncBinderBinInformation_HandleRemoteWinsConflicts();
            PreSyncBinderBinInformation_HandleUndecidedConflicts();
        }

        private void PreSyncBinderBinInformation_HandleLocalWinsConflicts()
        {
            // Returns early when no conflict has the Remote result, avoiding temp table work and a
            // delete call with an empty list.
            if (_parameters.ConflictDocResults.All(c => c.Result != ConflictDocResult.Remote)) { return; }

            List<WorkpaperGuid> workpaperGuids = _parameters.ConflictDocResults.Where(c => c.Result == ConflictDocResult.Remote).Select(c => c.WorkpaperGuid).ToList();
            CreateSelectedWorkpapersTempTable(workpaperGuids);
            // Iterates the remote workpaper rows for the guids just loaded into the temp table.
            foreach (DataRow remoteWorkpaper in GetSelectedWorkpapers(false).Rows)
            {
                // Unboxing casts: "did" must hold a Guid and "docType" an Int16, and a DBNull in
                // either column throws.
                var workpaperGuid = (WorkpaperGuid)(Guid)remoteWorkpaper["did"];
                var workpaperType = (WorkpaperType)(Int16)remoteWorkpaper["docType"];
                PreSyncBinderBinInformation_HandleWinnerDecidedConflictDeleteMatchingConflict(workpaperGuid, workpaperType, remoteWorkpaper);
            }
            // Drops the temp table before deleting children, so the next handler can create it
            // again.
            DropSelectedWorkpapersTempTable();
            // Deletes children on the remote bin store for every Remote-result guid, including
            // ones where no matching conflict workpaper was found.
            _remoteBinDataAccessLayer.DeleteWorkpaperChildren(_parameters.RemoteFileRoomGuid, _parameters.BinderGuid, workpaperGuids);
        }

        private void PreSyncBinderBinInformation_HandleRemoteWinsConflicts()
        {
            if (_parameters.ConflictDocResults.All(c => c.Result != ConflictDocResult.Local)) { return; }
            
            // Same flow as the Remote-result handler, but for Local-result conflicts; here the
            // children are deleted on the local bin store instead.
            List<WorkpaperGuid> workpaperGuids = _parameters.ConflictDocResults.Where(c => c.Result == ConflictDocResult.Local).Select(c => c.WorkpaperGuid).ToList();
            CreateSelectedWorkpapersTempTable(workpaperGuids);
            foreach (DataRow remoteWorkpaper in GetSelectedWorkpapers(false).Rows)
            {
                var workpaperGuid = (WorkpaperGuid)(Guid)remoteWorkpaper["did"];
                var workpaperType = (WorkpaperType)(Int16)remoteWorkpaper["docType"];
                PreSyncBinderBinInformation_HandleWinnerDecidedConflictDeleteMatchingConflict(workpaperGuid, workpaperType, remoteWorkpaper);
            }
            DropSelectedWorkpapersTempTable();
            _localBinDataAccessLayer.DeleteWorkpaperChildren(_parameters.LocalFileRoomGuid, _parameters.BinderGuid, workpaperGuids);           
        }

        /// <summary>
        /// Acts only when a matching conflict workpaper exists and the source has no changes
        /// missing from the destination. It adds a DocResultInfo flagged Deleted under the conflict
        /// guid. File transfer is needed for any type other than Manual or PlaceHolder, and other
        /// transfer for trial balance or KnowledgeCoach types.
        /// </summary>
        private void PreSyncBinderBinInformation_HandleWinnerDecidedConflictDeleteMatchingConflict(WorkpaperGuid workpaperGuid, WorkpaperType workpaperType, DataRow remoteWorkpaper)
        {
            WorkpaperGuid conflictWorkpaperGuid = PreSyncBinderBinInformation_FindMatchingConflictWorkpaper(workpaperGuid, out ComparisonPatternDocResult comparisonDocResult);
            if (conflictWorkpaperGuid != Guid.Empty && comparisonDocResult.SourceChangeCountNotInDestination == 0)
            {
                DocResultInfo remoteDocSummary = new DocResultInfo(remoteWorkpaper, conflictWorkpaperGuid, ConflictDocResult.Local, workpaperType != WorkpaperType.Manual && workpaperType != WorkpaperType.PlaceHolder, WorkpaperTypeHelper.IsTrialBalance(workpaperType) || workpaperType == WorkpaperType.KnowledgeCoach) { Deleted = true };
                _parameters.DocResults.Add(remoteDocSummary);

                // Only keep track of the returned (deleted) guid.
                _parameters.ConflictDocResults.First(c => c.WorkpaperGuid == workpaperGuid).ConflictWorkpaperGuidToDelete = conflictWorkpaperGuid;

                // These moves are only queued in DeferredOperations and run later on the local
                // computer. Each moves one per-workpaper .srs file, named by the conflict guid,
                // into the binder's SyncBAK folder if it exists.
                var fileOperationAccessLayerInfo = new FileOperationAccessLayerInfo(_parameters.LocalComputerName);
                _parameters.DeferredOperations.Add(
                    (new FileMoveIfExistOperation() { File = Path.Combine(_parameters.LocalBinderPath, string.Format("{0}_doc_note.srs", conflictWorkpaperGuid)), Destination = Path.Combine(_parameters.LocalBinderPath, "SyncBAK") },
                        fileOperationAccessLayerInfo));

                _parameters.DeferredOperations.Add(
                    (new FileMoveIfExistOperation() { File = Path.Combine(_parameters.LocalBinderPath, string.Format("{0}_doc_noteto.srs", conflictWorkpaperGuid)), Destination = Path.Combine(_parameters.LocalBinderPath, "SyncBAK") },
                        fileOperationAccessLayerInfo));

                _parameters.DeferredOperations.Add(
                    (new FileMoveIfExistOperation() { File = Path.Combine(_parameters.LocalBinderPath, string.Format("{0}_doc_signoff.srs", conflictWorkpaperGuid)), Destination = Path.Combine(_parameters.LocalBinderPath, "SyncBAK") },
                        fileOperationAccessLayerInfo));

                _parameters.DeferredOperations.Add(
                    (new FileMoveIfExistOperation() { File = Path.Combine(_parameters.LocalBinderPath, string.Format("{0}_doc_hist.srs", conflictWorkpaperGuid)), Destination = Path.Combine(_parameters.LocalBinderPath, "SyncBAK") },
                        fileOperationAccessLayerInfo));
            }
        }

        private void PreSyncBinderBinInformation_HandleUndecidedConflicts()
        {
            // Returns early when no conflict is undecided.
            if (_parameters.ConflictDocResults.All(c => c.Result != ConflictDocResult.Undecided)) { return; }

            List<WorkpaperGuid> workpaperGuids = _parameters.ConflictDocResults.Where(c => c.Result == ConflictDocResult.Undecided).Select(c => c.WorkpaperGuid).ToList();
            CreateSelectedWorkpapersTempTable(workpaperGuids);
            foreach (DataRow remoteWorkpaper in GetSelectedWorkpapers(false).Rows)
            {
                var workpaperGuid = (WorkpaperGuid)(Guid)remoteWorkpaper["did"];
                var workpaperType = (WorkpaperType)(Int16)remoteWorkpaper["docType"];
                // Each row is handled against its own matching conflict workpaper; unlike the
                // other handlers, no children are deleted afterwards.
                PreSyncBinderBinInformation_HandleUndecidedConflict(workpaperGuid, workpaperType, remoteWorkpaper);
            }
            DropSelectedWorkpapersTempTable();
        }

        private void PreSyncBinderBinInformation_HandleUndecidedConflict(WorkpaperGuid workpaperGuid, WorkpaperType workpaperType, DataRow remoteWorkpaper)
        {
            // Find workpaper in local
            WorkpaperGuid conflictWorkpaperGuid = PreSyncBinderBinInformation_FindMatchingConflictWorkpaper(workpaperGuid, out ComparisonPatternDocResult comparisonDocResult);

            // This is an unknown workpaper located on the remote.

            // There is a possibility that this workpaper was synced to the local computer during the dry run.  That sync is not recorded locally in Docupdate,
            // Because of this we need to assert that we have not seen this workpaper.
            if (conflictWorkpaperGuid == Guid.Empty)
            {
                // A workpaper never seen locally gets a fresh conflict guid. The synthesized
                // result sets DestinationChangeCountNotInSource to 1, so the branch below always
                // runs for it.
                conflictWorkpaperGuid = (WorkpaperGuid)Guid.NewGuid();
                comparisonDocResult = new ComparisonPatternDocResult()
                {
                    DestinationChangeCountNotInSource = 1,
                    SourceChangeCountNotInDestination = 0,
                    FileTransferNeeded = workpaperType != WorkpaperType.Manual && workpaperType != WorkpaperType.PlaceHolder,
                    OtherTransferNeeded = WorkpaperTypeHelper.IsTrialBalance(workpaperType) || workpaperType == WorkpaperType.KnowledgeCoach
                };
            }            

            // When the destination has no changes missing from the source, nothing is recorded or
            // moved for this conflict.
            if (comparisonDocResult.DestinationChangeCountNotInSource > 0)
            {
                // Records the remote workpaper under the conflict guid with a Local result and the
                // transfer flags from the comparison.
                _parameters.DocResults.Add(new DocResultInfo(remoteWorkpaper, conflictWorkpaperGuid, ConflictDocResult.Local, comparisonDocResult.FileTransferNeeded, comparisonDocResult.OtherTransferNeeded));

                // Unlike the deferred moves for decided conflicts, these four moves run
                // immediately through the local file access layer.
                _localFileAccessLayer.FileMoveIfStartsWith(Path.Combine(_parameters.LocalBinderPath, string.Format("{0}_doc_note.srs", conflictWorkpaperGuid)), Path.Combine(_parameters.LocalBinderPath, "SyncBAK"));
                _localFileAccessLayer.FileMoveIfStartsWith(Path.Combine(_parameters.LocalBinderPath, string.Format("{0}_doc_noteto.srs", conflictWorkpaperGuid)), Path.Combine(_parameters.LocalBinderPath, "SyncBAK"));
                _localFileAccessLayer.FileMoveIfStartsWith(Path.Combine(_parameters.LocalBinderPath, string.Format("{0}_doc_signoff.srs", conflictWorkpaperGuid)), Path.Combine(_parameters.LocalBinderPath, "SyncBAK"));
                _localFileAccessLayer.FileMoveIfStartsWith(Path.Combine(_parameters.LocalBinderPath, string.Format("{0}_doc_hist.srs", conflictWorkpaperGuid)), Path.Combine(_parameters.LocalBinderPath, "SyncBAK"));

                // These are the same four record kinds whose .srs files were just moved aside.
                List<string> tablesToSyncRemotely = new List<string>()
                {
                    "DocHist",
                    "DocNote",
                    "NoteTo",
                    "DocSignOff"
                };

                // The conflict store is keyed by the conflict guid and the local binder path and
                // serves as the sync destination for each table.
                IDataAccessLayer conflictDataAccessLayer = new ConflictWorkpaperDataAccessLayer(conflictWorkpaperGuid, _parameters.LocalBinderPath);
                foreach (string table in tablesToSyncRemotely)
                {
                    IIdentifierPattern identifierPattern = _patternFactory.CreateIdentifierPattern(table);
                    IComparisonPattern comparisonPattern = _patternFactory.CreateComparisonPattern(table);
                    IPreservePattern preserveDestinationPattern = _patternFactory.CreatePreservePattern(table, _parameters.RemoteFileRoomGuid);
                    IPreservePattern preserveSourcePattern = _patternFactory.CreatePreservePattern(table, _parameters.LocalFileRoomGuid);
                    // Restricts the source rows to the remote file room and this workpaper; the
                    // empty ignore subset excludes nothing.
                    ISubsetPattern subsetPattern = _patternFactory.CreateSubsetPattern(table, _parameters.RemoteFileRoomGuid, workpaperGuid);
                    ISubsetPattern ignoreSubsetPattern = new SubsetPattern();

                    // Syncs from the remote bin store into the conflict store, one table at a
                    // time.
                    Table t1 = new Table(table, identifierPattern, comparisonPattern, preserveDestinationPattern, preserveSourcePattern, subsetPattern, ignoreSubsetPattern, _remoteBinDataAccessLayer, conflictDataAccessLayer);
                    t1.Sync(true, true, false, true);
                }

                #region DocConflict

                // Looks up an existing DocConflict row for this conflict guid in the local file
                // room, so a repeated run updates that row instead of adding a second one.
                var docConflictWhere = _patternFactory.CreateSubsetPattern("DocConflict", _parameters.LocalFileRoomGuid);
                docConflictWhere.AddColumnValue("newdocguid", (Guid)conflictWorkpaperGuid);
                DataTable docConflictDataTable = _localBinDataAccessLayer.GetData("DocConflict", docConflictWhere, null, new[] { "newdocguid" }.ToList(), null);

                DataRow docConflictRow;
                if (docConflictDataTable.Rows.Count != 0)
                {
                    docConflictRow = docConflictDataTable.Rows[0];
                }
                else
                {
                    docConflictRow = docConflictDataTable.NewRow();
                }

                // Copies every remote column except LastSyncFileModifiedDate by name. DocConflict
                // must have a column of each copied name, or the assignment throws.
                foreach (string column in remoteWorkpaper.Table.Columns.OfType<DataColumn>().Select(c => c.ColumnName).Where(n => n != "LastSyncFileModifiedDate"))
                {
                    object value = remoteWorkpaper[column];
                    if (column == "TB_ID")
                    {
                        // TB_ID arrives as a string and is stored as UTF-8 bytes, for example "AB"
                        // becomes {0x41, 0x42}. DBNull is kept as is.
                        value = value is DBNull ? value : Encoding.UTF8.GetBytes((string)value);
                    }
                    docConflictRow[column] = value;
                }
                docConflictRow["newdocguid"] = (Guid)conflictWorkpaperGuid;
                docConflictRow["lfrguid"] = (Guid)_parameters.LocalFileRoomGuid;
                docConflictRow["lastsyncwith"] = (Guid)_parameters.RemoteStaffGuid;
                // ORs the Insert flag into the existing flag value. DataRow name lookup falls back
                // to a case-insensitive match, so "dbflag" and "dbFlag" reach the same column when
                // only one exists.
                docConflictRow["dbflag"] = (int)docConflictRow["dbFlag"] | (int)DBFlag.Insert;
                // Appends the row only when it was newly created; an existing row is already in
                // the table.
                if (docConflictDataTable.Rows.Count == 0)
                {
                    docConflictDataTable.Rows.Add(docConflictRow);
                }
                // Saves the DocConflict table, inserted or updated row, to the local bin store.
                _localBinDataAccessLayer.SaveChanges("DocConflict", docConflictDataTable);
                #endregion
            }
        }
    }
}
