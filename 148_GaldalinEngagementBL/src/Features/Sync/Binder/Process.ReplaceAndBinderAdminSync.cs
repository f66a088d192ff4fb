/*
 * Runs the binder-level steps of a sync between a local and a remote side: shared transactions,
 * binder replacement and admin-table sync. BeginTransaction, CommitTransaction and
 * RollbackTransaction drive every data access layer plus the KnowledgeCoach and TrialBalance sync
 * processes together. ReplaceBinder wipes the binder's records on the side being replaced. It then
 * clears that side's conflict documents and runs a Doc table sync whose row-deleted handler
 * removes dependent data. File deletions are never done here; they are queued in
 * _parameters.DeferredOperations with the computer they belong to. Errors are logged and rethrown,
 * except in the KnowledgeCoach wait, which logs and continues.
 */
using PostSharp;

using Galdalin.Engagement.BL.Entities.Enums;
using Galdalin.Engagement.BL.Entities.Helpers;
using Galdalin.Engagement.Common;
using Galdalin.Engagement.BL.Features.Sync.DataAccessLayer;
using Galdalin.Engagement.BL.Features.Sync.Operations;
using Galdalin.Engagement.BL.Features.Sync.Operations.File;
using Galdalin.Engagement.Infrastructure.Guids;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Infrastructure;
using Galdalin.CommonLibrary.Infrastructure.Sync;
using Galdalin.CommonLibrary.Infrastructure.Sync.Pattern;
using Galdalin.CommonLibrary.Reflection;
using Galdalin.KnowledgeCoach.Sync;
using Galdalin.TrialBalance.Sync;
using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using PatternFactory = Galdalin.Engagement.BL.Features.Sync.Binder.Patterns.PatternFactory;
using IPatternFactory = Galdalin.Engagement.BL.Features.Sync.Binder.Patterns.IPatternFactory;

namespace Galdalin.Engagement.BL.Features.Sync.Binder
{
    public partial class Process : IDisposable
    {
        #region Protected

        #region Methods

        /// <summary>
        /// Acts only when a local KnowledgeCoach binder exists and the local side is a local file
        /// room. It loads the services assembly from the application path and takes the first type
        /// named BinderServices (trimmed, case-insensitive) that implements IKCService. It then
        /// blocks on CheckAndWaitForOpenBinderFromWM for the local KnowledgeCoach binder guid.
        /// </summary>
        private void PreSyncBinderInformation_WaitForKnowledgeCoachToFinishOpenBinder()
        {
            try
            {
                if (_parameters.LocalKnowledgeCoachBinderExists && _parameters.LocalIsLocalFileRoom)
                {
                    UpdateStatus(Resources.SyncBinderWaitingForKnowledgeCoachOpenBinderToFinish);

                    var bl = AssemblyExtensions.LoadFromPath(WmRegistryLocalMachine.ApplicationPath, "Galdalin.KnowledgeCoach.Services.dll");

                    // First throws when no type matches. The catch below logs that and the sync
                    // carries on without waiting.
                    var binderServiceType = bl.GetTypes().First(t => t.Name.Trim().ToUpper() == "BinderServices".ToUpper() && typeof(IKCService).IsAssignableFrom(t));
                    var kcService = Activator.CreateInstance(binderServiceType) as IKCService;

                    kcService.CheckAndWaitForOpenBinderFromWM(_parameters.LocalKnowledgeCoachBinderGuid);
                }
            }
            catch (Exception exc)
            {
                // The exception is not rethrown, so a failure to load or call the service never
                // stops the sync.
                Log("Log Exception", exc.ToString());
            }
        }

        /// <summary>
        /// Order is local data, remote data, local bin, remote bin, KnowledgeCoach, TrialBalance.
        /// The reference checks stop a second BeginTransaction when local and remote share one
        /// layer object. CommitTransaction and RollbackTransaction repeat the same order and
        /// checks, so each begun transaction is ended exactly once.
        /// </summary>
        protected void BeginTransaction()
        {
            _localDataAccessLayer.BeginTransaction();
            if (_remoteDataAccessLayer != _localDataAccessLayer)
            {
                _remoteDataAccessLayer.BeginTransaction();
            }
            _localBinDataAccessLayer.BeginTransaction();
            if (_remoteBinDataAccessLayer != _localBinDataAccessLayer)
            {
                _remoteBinDataAccessLayer.BeginTransaction();
            }
            _kcSyncProcess.BeginTransaction();
            _tbSyncProcess.BeginTransaction();
        }

        /// <summary>
        /// Commits are separate calls made one after another. If one throws, the layers after it in
        /// this order are not committed by this method.
        /// </summary>
        protected void CommitTransaction()
        {
            _localDataAccessLayer.CommitTransaction();
            if (_remoteDataAccessLayer != _localDataAccessLayer)
            {
                _remoteDataAccessLayer.CommitTransaction();
            }
            _localBinDataAccessLayer.CommitTransaction();
            if (_remoteBinDataAccessLayer != _localBinDataAccessLayer)
            {
                _remoteBinDataAccessLayer.CommitTransaction();
            }                        
            _kcSyncProcess.CommitTransaction();
            _tbSyncProcess.CommitTransaction();
        }

        /// <summary>
        /// Mirrors BeginTransaction so that every layer that began a transaction is rolled back,
        /// with shared local/remote objects rolled back once.
        /// </summary>
        protected void RollbackTransaction()
        {
            _localDataAccessLayer.RollbackTransaction();
            if (_remoteDataAccessLayer != _localDataAccessLayer)
            {
                _remoteDataAccessLayer.RollbackTransaction();
            }
            _localBinDataAccessLayer.RollbackTransaction();
            if (_remoteBinDataAccessLayer != _localBinDataAccessLayer)
            {
                _remoteBinDataAccessLayer.RollbackTransaction();
            }
            _kcSyncProcess.RollbackTransaction();
            _tbSyncProcess.RollbackTransaction();
        }

        /// <summary>
        /// Does nothing unless a replace flag is set. When LocalReplaceBinder is true the local
        /// side is replaced; only when it is false and RemoteReplaceBinder is true is the remote
        /// side replaced, so local wins if both are set.
        /// </summary>
        private void ReplaceBinder()
        {
            if (_parameters.LocalReplaceBinder || _parameters.RemoteReplaceBinder)
            {
                ReplaceBinder(_parameters.LocalReplaceBinder);
            }
        }

        /// <summary>
        /// The destination is the side being replaced. Bin information is deleted before admin
        /// information for that side's file room and binder. Conflict documents on the same side
        /// are then cleared, and finally the Doc sync removes documents the other side does not
        /// have.
        /// </summary>
        private void ReplaceBinder(bool replaceLocal)
        {
            try
            {
                var destinationDataAccessLayer = replaceLocal ? _localDataAccessLayer : _remoteDataAccessLayer;
                var destinationBinDataAccessLayer = replaceLocal ? _localBinDataAccessLayer : _remoteBinDataAccessLayer;
                var destinationFileRoomGuid = replaceLocal ? _parameters.LocalFileRoomGuid : _parameters.RemoteFileRoomGuid;
                destinationBinDataAccessLayer.DeleteBinderBinInformation(destinationFileRoomGuid, _parameters.BinderGuid);
                destinationDataAccessLayer.DeleteBinderAdminInformation(destinationFileRoomGuid, _parameters.BinderGuid);
                ReplaceBinder_DeleteDocConflict(replaceLocal);
                ReplaceBinder_DeleteDocsNotInOtherBinder(replaceLocal);
            }
            catch (Exception exc)
            {
                Log("Log Exception", exc.ToString());
                throw;
            }
        }

        /// <summary>
        /// Here "source" is the side being replaced, not the side kept. It only acts when that
        /// side's data access layer is a local file room. DocConflict rows for the file room and
        /// binder are read, each row's files are queued for deletion and its TrialBalance or
        /// KnowledgeCoach data removed, and the row is marked deleted. All changes are saved in one
        /// call at the end.
        /// </summary>
        private void ReplaceBinder_DeleteDocConflict(bool replaceLocal)
        {
            try
            {
                var sourceIsLocal = replaceLocal;
                var sourceDataAccessLayer = sourceIsLocal ? _localDataAccessLayer : _remoteDataAccessLayer;
                var sourceBinDataAccessLayer = sourceIsLocal ? _localBinDataAccessLayer : _remoteBinDataAccessLayer;
                var sourceOperationAccessLayerInfo = new FileOperationAccessLayerInfo(sourceDataAccessLayer.ComputerName);
                var sourceFileRoomGuid = sourceIsLocal ? _parameters.LocalFileRoomGuid : _parameters.RemoteFileRoomGuid;
                var sourceBinderPath = sourceIsLocal ? _parameters.LocalBinderPath : _parameters.RemoteBinderPath;
                if (sourceDataAccessLayer.IsLocalFileRoom)
                {
                    var conflictWorkpaperPatterns = new SubsetPattern();
                    conflictWorkpaperPatterns.AddColumnValue("lfrguid", (Guid)sourceFileRoomGuid);
                    conflictWorkpaperPatterns.AddColumnValue("bid", (Guid)_parameters.BinderGuid);
                    var conflictWorkpapers = sourceBinDataAccessLayer.GetData("DocConflict", conflictWorkpaperPatterns);
                    // ToList copies the rows first, so calling Delete on a row inside the loop
                    // does not alter the sequence being walked.
                    conflictWorkpapers.AsEnumerable().ToList().ForEach(conflictWorkpaper =>
                    {
                        var destinationWorkpaperGuid = (WorkpaperGuid)(Guid)conflictWorkpaper["newdocguid"];
                        var workpaperType = (WorkpaperType)(Int16)conflictWorkpaper["docType"];
                        var fileExtension = conflictWorkpaper["ee_fileext"].ToString();
                        // PlaceHolder and Manual rows queue no main file and touch neither
                        // TrialBalance nor KnowledgeCoach data; they fall through to the four
                        // companion files below. Other types queue the main file. For guid g with
                        // extension "xlsx" that is "g.xlsx", and with an empty extension it is
                        // just "g".
                        switch (workpaperType)
                        {
                            case WorkpaperType.PlaceHolder:
                            case WorkpaperType.Manual:
                                break;
                            default:
                                if (WorkpaperTypeHelper.IsTrialBalance(workpaperType))
                                {
                                    // The conflict row's newdocguid is passed straight to
                                    // DeleteTrialBalance, whereas the Doc sync path looks up a
                                    // separate TrialBalance guid first.
                                    _tbSyncProcess.DeleteTrialBalance(destinationWorkpaperGuid, sourceIsLocal);
                                    // Each deletion is stored as an operation paired with the
                                    // computer name of the source layer, so it runs later against
                                    // the right machine rather than now.
                                    _parameters.DeferredOperations.Add(((IOperation)new FileDeleteOperation() { File = Path.Combine(sourceBinderPath, $"{destinationWorkpaperGuid}.xml") }, sourceOperationAccessLayerInfo));
                                    _parameters.DeferredOperations.Add(((IOperation)new FileDeleteOperation() { File = Path.Combine(sourceBinderPath, $"{destinationWorkpaperGuid}.duf") }, sourceOperationAccessLayerInfo));
                                }
                                else if (workpaperType == WorkpaperType.KnowledgeCoach)
                                {
                                    // For a KnowledgeCoach conflict the whole KnowledgeCoach
                                    // binder for that workpaper guid is deleted, not a single
                                    // workpaper.
                                    _kcSyncProcess.DeleteBinder(destinationWorkpaperGuid, sourceIsLocal);                                    
                                }
                                _parameters.DeferredOperations.Add(((IOperation)new FileDeleteOperation { File = Path.Combine(sourceBinderPath, string.IsNullOrEmpty(fileExtension) ? $"{destinationWorkpaperGuid}" : $"{destinationWorkpaperGuid}.{fileExtension}") }, sourceOperationAccessLayerInfo));
                                break;
                        }
                        // These four companion files are queued for every conflict row whatever
                        // its type, including PlaceHolder and Manual.
                        _parameters.DeferredOperations.Add(((IOperation)new FileDeleteOperation() { File = Path.Combine(sourceBinderPath, $"{destinationWorkpaperGuid}_doc_note.srs") }, sourceOperationAccessLayerInfo));
                        _parameters.DeferredOperations.Add(((IOperation)new FileDeleteOperation() { File = Path.Combine(sourceBinderPath, $"{destinationWorkpaperGuid}_doc_noteto.srs") }, sourceOperationAccessLayerInfo));
                        _parameters.DeferredOperations.Add(((IOperation)new FileDeleteOperation() { File = Path.Combine(sourceBinderPath, $"{destinationWorkpaperGuid}_doc_signoff.srs") }, sourceOperationAccessLayerInfo));
                        _parameters.DeferredOperations.Add(((IOperation)new FileDeleteOperation() { File = Path.Combine(sourceBinderPath, $"{destinationWorkpaperGuid}_doc_hist.srs") }, sourceOperationAccessLayerInfo));
                        conflictWorkpaper.Delete();
                    });
                    // Writes the rows marked deleted above back to the DocConflict table; without
                    // this the conflict rows would remain.
                    sourceBinDataAccessLayer.SaveChanges("DocConflict", conflictWorkpapers);
                }
            }
            catch (Exception exc)
            {
                Log("Log Exception", exc.ToString());
                throw;
            }
        }

        /// <summary>
        /// Removes from the replaced side the documents the kept side does not have. A Doc table
        /// sync with no comparison pattern is run, using preserve patterns from the pattern factory
        /// for each file room and subset patterns on the binder. Each row it deletes triggers
        /// cleanup of TrialBalance or KnowledgeCoach data, queued file deletions and the
        /// workpaper's child rows on the destination.
        /// </summary>
        private void ReplaceBinder_DeleteDocsNotInOtherBinder(bool replaceLocal)
        {
            try
            {
                var sourceIsLocal = replaceLocal;
                // sourceIsLocal equals replaceLocal, yet the source layers are picked the opposite
                // way. Source is therefore the kept side and destination the replaced side; when
                // replaceLocal is true, data flows from remote into local.
                var sourceBinDataAccessLayer = sourceIsLocal ? _remoteBinDataAccessLayer : _localBinDataAccessLayer;
                var sourceFileRoomGuid = sourceIsLocal ? _parameters.RemoteFileRoomGuid : _parameters.LocalFileRoomGuid;
                var sourceIsLocalFileRoom = sourceIsLocal ? _parameters.RemoteIsLocalFileRoom : _parameters.LocalIsLocalFileRoom;
                var destinationBinDataAccessLayer = sourceIsLocal ? _localBinDataAccessLayer : _remoteBinDataAccessLayer;
                var destinationFileRoomGuid = sourceIsLocal ? _parameters.LocalFileRoomGuid : _parameters.RemoteFileRoomGuid;
                var destinationIsLocalFileRoom = sourceIsLocal ? _parameters.LocalIsLocalFileRoom : _parameters.RemoteIsLocalFileRoom;
                var destinationOperationAccessLayerInfo = new FileOperationAccessLayerInfo(destinationBinDataAccessLayer.ComputerName);
                var destinationBinderPath = sourceIsLocal ? _parameters.LocalBinderPath : _parameters.RemoteBinderPath;

                var comparisonPatternNone = new ComparisonPatternNone();
                var sourcePreservePattern = _patternFactory.CreatePreservePattern("Doc", sourceFileRoomGuid);
                var destinationPreservePattern = _patternFactory.CreatePreservePattern("Doc", destinationFileRoomGuid);
                var sourceSubsetPattern = new SubsetPattern();
                // The lfrguid filter is added only for a side that is a local file room; otherwise
                // rows are matched on binder id alone.
                if (sourceIsLocalFileRoom)
                {
                    sourceSubsetPattern.AddColumnValue("lfrguid", (Guid)sourceFileRoomGuid);
                }
                sourceSubsetPattern.AddColumnValue("bid", (Guid)_parameters.BinderGuid);
                var destinationSubsetPattern = new SubsetPattern();
                if (destinationIsLocalFileRoom)
                {
                    destinationSubsetPattern.AddColumnValue("lfrguid", (Guid)destinationFileRoomGuid);
                }
                destinationSubsetPattern.AddColumnValue("bid", (Guid)_parameters.BinderGuid);
                var tableSync = new Table("Doc", comparisonPatternNone, sourcePreservePattern, destinationPreservePattern, sourceSubsetPattern, destinationSubsetPattern, sourceBinDataAccessLayer, destinationBinDataAccessLayer);
                // Runs for each row the table sync deletes. It reads the destination row when
                // e.Source is true and the source row otherwise, then uses did, docType and
                // ee_fileext from it.
                tableSync.RowDeleted += (object sender, RowChangeEventArgs e) => 
                {
                    var workpaper = e.Source ? e.RowDestination : e.RowSource;                    
                    var destinationWorkpaperGuid = (WorkpaperGuid)(Guid)workpaper["did"];
                    var workpaperType = (WorkpaperType)(Int16)workpaper["docType"];
                    var fileExtension = workpaper["ee_fileext"].ToString();
                    switch (workpaperType)
                    {
                        case WorkpaperType.PlaceHolder:
                        case WorkpaperType.Manual:
                            break;
                        default:
                            if (WorkpaperTypeHelper.IsTrialBalance(workpaperType))
                            {
                                // The TrialBalance guid is looked up on the destination layer for
                                // this file room, binder and workpaper before deletion, rather
                                // than reusing the workpaper guid.
                                var tbGuid = destinationBinDataAccessLayer.GetTrialBalanceGuid(destinationFileRoomGuid, _parameters.BinderGuid, destinationWorkpaperGuid);
                                _tbSyncProcess.DeleteTrialBalance(tbGuid, sourceIsLocal);
                                _parameters.DeferredOperations.Add(((IOperation)new FileDeleteOperation() { File = Path.Combine(destinationBinderPath, $"{destinationWorkpaperGuid}.xml") }, destinationOperationAccessLayerInfo));
                                _parameters.DeferredOperations.Add(((IOperation)new FileDeleteOperation() { File = Path.Combine(destinationBinderPath, $"{destinationWorkpaperGuid}.duf") }, destinationOperationAccessLayerInfo));
                            }
                            else if (workpaperType == WorkpaperType.KnowledgeCoach)
                            {
                                // Because sourceIsLocal is true exactly when the destination is
                                // local, this picks the KnowledgeCoach binder of the side being
                                // replaced.
                                var kcBinderGuid = sourceIsLocal ? _parameters.LocalKnowledgeCoachBinderGuid : _parameters.RemoteKnowledgeCoachBinderGuid;
                                _kcSyncProcess.DeleteWorkpaper(kcBinderGuid, destinationWorkpaperGuid, sourceIsLocal);
                            }
                            // Files are queued under the destination binder path for the
                            // destination computer, the side whose rows are being removed.
                            _parameters.DeferredOperations.Add(((IOperation)new FileDeleteOperation { File = Path.Combine(destinationBinderPath, string.IsNullOrEmpty(fileExtension) ? $"{destinationWorkpaperGuid}" : $"{destinationWorkpaperGuid}.{fileExtension}") }, destinationOperationAccessLayerInfo));
                            break;
                    }
                    // Child rows are removed for every deleted workpaper, including PlaceHolder
                    // and Manual ones that queue no files.
                    destinationBinDataAccessLayer.DeleteWorkpaperChildren(destinationFileRoomGuid, _parameters.BinderGuid, destinationWorkpaperGuid);
                };
                // The handler must be attached before this call to see any deletions. The meaning
                // of the four flags is defined by Table.
                tableSync.Sync(false, false, true, true);
            }
            catch (Exception exc)
            {
                Log("Log Exception", exc.ToString());
                throw;
            }
        }

        /// <summary>
        /// Prior periods are reconciled before any table sync so that only the newer side's rows
        /// remain to be copied. Binder admin tables always sync. Binder-flag, sync-history and
        /// client post steps run last, after all table syncs.
        /// </summary>
        private void SyncBinderAdminInformation()
        {
            try
            {                
                PreSyncBinderAdminInformation_PriorPeriods();
                SyncTables(_binderAdminTablesToSync, _localDataAccessLayer, _remoteDataAccessLayer);
                if (_localDataAccessLayer != _remoteDataAccessLayer) // If same stored procedures are called multiple times for the same client, the data is duplicated
                {
                    // Skipped entirely when both sides share one layer object. In that case
                    // neither the prepare calls nor the shared binder admin tables run.
                    _localDataAccessLayer.PrepareBinderAssignmentTablesForSync(_parameters.BinderGuid);
                    _remoteDataAccessLayer.PrepareBinderAssignmentTablesForSync(_parameters.BinderGuid);

                    // Each client admin table is prepared on both sides with the client guid
                    // before the shared tables are synced.
                    foreach (var adminTableToPrepareForSync in _clientAdminTablesToPrepareForSync)
                    {
                        _localDataAccessLayer.PrepareAdminTableForSync(adminTableToPrepareForSync, _parameters.ClientGuid);
                        _remoteDataAccessLayer.PrepareAdminTableForSync(adminTableToPrepareForSync, _parameters.ClientGuid);
                    }

                    SyncTables(_sharedBinderAdminTablesToSync, _localDataAccessLayer, _remoteDataAccessLayer);
                }
                PostSyncBinderAdminInformation_Binder();
                PostSyncBinderAdminInformation_BinderSyncHist();
                PostSyncBinderAdminInformation_Client();
            }
            catch (Exception exc)
            {
                Log("Log Exception", exc.ToString());
                throw;
            }
        }

        /// <summary>
        /// Does nothing when either side has no last-changed date. Both dates are cut to whole
        /// seconds before comparing. For example, 10:00:00.700 and 10:00:00.200 both become
        /// 10:00:00, compare equal, and nothing is deleted. Equal dates leave both sides untouched.
        /// </summary>
        private void PreSyncBinderAdminInformation_PriorPeriods()
        {
            try
            {
                var localLastChangedDate = _localDataAccessLayer.GetPriorPeriodsLastChangedDate(_parameters.LocalFileRoomGuid, _parameters.BinderGuid);
                var remoteLastChangedDate = _remoteDataAccessLayer.GetPriorPeriodsLastChangedDate(_parameters.RemoteFileRoomGuid, _parameters.BinderGuid);
                if (localLastChangedDate != null && remoteLastChangedDate != null) // Both FileRooms must have the most recent PriorPeriods information
                {
                    // Subtracting the Millisecond component leaves the seconds and larger parts
                    // unchanged; any sub-millisecond ticks are kept.
                    localLastChangedDate = localLastChangedDate.Value.Subtract(new TimeSpan(0, 0, 0, 0, localLastChangedDate.Value.Millisecond)); // Somehow, the millisecond difference caused the problem here 
                    remoteLastChangedDate = remoteLastChangedDate.Value.Subtract(new TimeSpan(0, 0, 0, 0, remoteLastChangedDate.Value.Millisecond)); // Somehow, the millisecond difference caused the problem here
                    var compare = localLastChangedDate.Value.CompareTo(remoteLastChangedDate.Value);
                    // When remote is newer, the local prior periods are deleted, and when local is
                    // newer, the remote ones are. The side left with rows is the one whose date is
                    // newer, and the table sync below copies them to the other side.
                    if (compare < 0)
                    {
                        _localDataAccessLayer.DeletePriorPeriods(_parameters.LocalFileRoomGuid, _parameters.BinderGuid);
                    }
                    else if (compare > 0)
                    {
                        _remoteDataAccessLayer.DeletePriorPeriods(_parameters.RemoteFileRoomGuid, _parameters.BinderGuid);
                    }
                }
            }
            catch (Exception exc)
            {
                Log("Log Exception", exc.ToString());
                throw;
            }
        }

        /// <summary>
        /// Sets the post-sync flags on each side using that side's own file room guid. It is
        /// virtual, so a derived class may replace this step.
        /// </summary>
        protected virtual void PostSyncBinderAdminInformation_Binder()
        {
            try
            {
                // Local is updated first. If it throws, the remote call is skipped and the
                // exception is logged and rethrown.
                _localDataAccessLayer.SetBinderPostSyncFlags(_parameters.LocalFileRoomGuid, _parameters.BinderGuid);
                _remoteDataAccessLayer.SetBinderPostSyncFlags(_parameters.RemoteFileRoomGuid, _parameters.BinderGuid);
            }
            catch (Exception exc)
            {
                Log("Log Exception", exc.ToString());
                throw;
            }
        }

        #endregion

        #endregion
    }
}
