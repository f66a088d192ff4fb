/*
 * Prepares and runs the data side of a binder sync between a local and a remote store. Init
 * connects both bin databases, settles which workpapers take part, locks them, rolls back any
 * interrupted earlier sync and creates the working folders; its steps read fields the earlier
 * steps set. The validation methods check finalize and archive state and cancel by throwing
 * SyncCancelledException, and may set replace flags in _parameters. SyncAdminInformation copies
 * admin tables and retries on key and constraint errors. SyncBinderInformation runs the binder
 * updates in one transaction, repeats it after workpaper conflicts are resolved, then starts the
 * binder push and pull operations.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Infrastructure;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.Engagement.BL.Features.Sync.Constants;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.BL.Features.Sync.Binder
{
    /// <summary>
    /// Synchronizes data between local and remote.
    /// </summary>
    public partial class Process : IDisposable
    {
        /// <summary>
        /// Each check cancels by throwing; only the sign of ver matters. If local's finalize
        /// version sorts after remote's, ver is positive and the remote binder may be replaced; if
        /// it sorts before, ver is negative and the local binder may be replaced; equal versions
        /// ignore finalize differences unless both sides are finalized.
        /// </summary>
        protected virtual void ValidateBinderFinalizationStatus(DataRow localBinder, DataRow remoteBinder)
        {
            //check finalize status
            _localFinalized = _localDataAccessLayer.IsBinderFinalized(localBinder);
            _remoteFinalized = _remoteDataAccessLayer.IsBinderFinalized(remoteBinder);
            _localFinalizeVersion = _localDataAccessLayer.GetBinderFinalizeVersion(localBinder);
            _remoteFinalizeVersion = _remoteDataAccessLayer.GetBinderFinalizeVersion(remoteBinder);
            // The version comparison is done once here and reused by every branch below, so the
            // partial-sync check and the replace decisions always agree on which side is newer.
            var ver = _localFinalizeVersion.CompareTo(_remoteFinalizeVersion);

            // A partial sync, where not all workpapers are selected, is refused if either side is
            // finalized, or if both binders exist with differing finalize versions.
            if (!_parameters.IsAllWorkpapersSelected)
            {
                if (_localFinalized || _remoteFinalized ||
                    _localBinderExists && _remoteBinderExists && ver != 0)
                {
                    throw new Exceptions.SyncCancelledException(Resources.SyncCancelledFullSyncRequiredWhenBinderFinalized);
                }
            }

            if (ver == 0)
            {
                //if versions are the same then we want to ignore any differences in finalize status.
                if (_localFinalized && _remoteFinalized)
                {
                    // Here and for a finalized remote below, _writeLog is set false before
                    // cancelling; the partial-sync and express-sync cancellations leave it
                    // unchanged.
                    _writeLog = false;
                    throw new Exceptions.SyncCancelledException(Resources.SyncCancelledBinderIsFinalized);
                }
            }
            else if (_localBinderExists && _remoteBinderExists)
            {
                // Local is newer, so local data would overwrite the remote binder unless remote is
                // finalized.
                if (ver > 0)
                {
                    //If the remote binder is finalized, then do not upload the changes.  By returning
                    //at this point, no data will be uploaded.
                    if (_remoteFinalized)
                    {
                        _writeLog = false;
                        throw new Exceptions.SyncCancelledException(Resources.SyncCancelledRemoteBinderIsFinalizedAndCannotBeReplaced);
                    }

                    // The replacement flag is set before the prompt, so declining still leaves
                    // RemoteReplaceBinder true when the cancellation is thrown. Only a remote
                    // store that reports IsLocalFileRoom asks the user first.
                    _parameters.RemoteReplaceBinder = true;
                    if (_remoteDataAccessLayer.IsLocalFileRoom)
                    {
                        if (DialogResult.Yes != AppMessageBox.ShowYesNo(Resources.BinderIsOlderDoYouWantToReplace, MessageBoxIcon.Warning))
                        {
                            throw new Exceptions.SyncCancelledException(Resources.SyncCancelled);
                        }
                    }
                }
                else if (ver < 0)
                {
                    //if we are in expess sync mode, then the binders should have matching final dates.
                    if (_parameters.IsExpressSync)
                    {
                        // Express sync needs matching finalize versions, so a newer remote cancels
                        // it, with the message chosen by whether remote is finalized.
                        throw new Exceptions.SyncCancelledException(
                          _remoteFinalized ? Resources.SyncCancelledRemoteBinderIsFinalizedFullSyncRequired : Resources.SyncCancelledRemoteBinderIsNewerFullSyncRequired);
                    }

                    //if both binders have been finalized, then the user has the option of replacing the local binder
                    //without uploading any changes.  Otherwise, they will be prompted as to whether the binder should
                    //replace local and if they do then the changes will be uploaded.
                    if (_localFinalized && _remoteFinalized)
                    {
                        // When both sides are finalized, _writeLog is left as it was; only the
                        // replace flag follows the answer.
                        _parameters.LocalReplaceBinder = AppMessageBox.ShowYesNo(Resources.RemoteBinderFinalizedDoYouWantToReplaceLocal, MessageBoxIcon.Warning) == DialogResult.Yes;
                    }
                    else
                    {
                        // When at most one side is finalized, answering Yes also turns logging on
                        // and answering No turns it off before the cancel below.
                        _parameters.LocalReplaceBinder = AppMessageBox.ShowYesNo(Resources.RemoteBinderNewerDoYouWantToReplaceLocal, MessageBoxIcon.Warning) == DialogResult.Yes;
                        _writeLog = _parameters.LocalReplaceBinder;
                    }
                    if (!_parameters.LocalReplaceBinder)
                    {
                        throw new Exceptions.SyncCancelledException(Resources.SyncCancelled);
                    }
                    // Once the local binder is to be replaced, the check-in and check-out lists
                    // are emptied, so no workpapers are checked in or out in this sync.
                    _parameters.CheckInWorkpapers.Clear();
                    _parameters.CheckOutWorkpapers.Clear();
                }
            }
        }

        /// <summary>
        /// An archived binder on either side cancels the sync; the local side is checked first.
        /// </summary>
        private void ValidateBinderArchiveStatus(DataRow localBinder, DataRow remoteBinder)
        {
            if (_localDataAccessLayer.IsBinderArchived(localBinder)
                || _remoteDataAccessLayer.IsBinderArchived(remoteBinder))
            {
                throw new Exceptions.SyncCancelledException(Resources.SyncCancelledBinderArchived);
            }
        }

        /// <summary>
        /// Order matters. The bin layers must exist before rollback and the KnowledgeCoach lookups
        /// use them, and the selection must be final before LockWorkpapers reads it. Rollback
        /// deletes SyncBAK, and InitBinderDirectory then recreates it empty.
        /// </summary>
        protected virtual void Init()
        {
            InitBinDataAccessLayers();
            InitSelectedWorkpapers();
            Lock();

            RollBackBinderIfNeeded(true);
            RollBackBinderIfNeeded(false);

            InitBinderDirectory(true);
            InitBinderDirectory(false);

            // A null lookup result marks the local KnowledgeCoach binder as missing, and a new
            // Guid is used in its place; for remote a new Guid is substituted without keeping an
            // exists flag.
            _parameters.LocalKnowledgeCoachBinderGuid = _localBinDataAccessLayer.GetKnowledgeCoachBinderGuid(_parameters.LocalFileRoomGuid, _parameters.BinderGuid);
            _parameters.LocalKnowledgeCoachBinderExists = _parameters.LocalKnowledgeCoachBinderGuid != null;
            _parameters.LocalKnowledgeCoachBinderGuid = _parameters.LocalKnowledgeCoachBinderGuid ?? Guid.NewGuid();

            _parameters.RemoteKnowledgeCoachBinderGuid = _remoteBinDataAccessLayer.GetKnowledgeCoachBinderGuid(_parameters.RemoteFileRoomGuid, _parameters.BinderGuid) ?? Guid.NewGuid();
        }

        protected virtual void InitBinDataAccessLayers()
        {
            // A binder that exists uses its own bin database; a new one falls back to the default
            // database name.
            _parameters.LocalWmBinDatabaseName = this._localBinderExists ? _localDataAccessLayer.GetBinDatabaseName(_parameters.LocalFileRoomGuid, _parameters.BinderGuid) : _localDataAccessLayer.GetDefaultBinDatabaseName();
            _localBinDataAccessLayer = _localDataAccessLayer.GetBinDataAccessLayer(_parameters.LocalWmBinDatabaseName);
            _localBinDataAccessLayer.Connect();
            _eventFactory.LocalBinDataAccessLayer = _localBinDataAccessLayer;
            _patternFactory.LocalBinDataAccessLayer = _localBinDataAccessLayer;

            _parameters.RemoteWmBinDatabaseName = this._remoteBinderExists ? _remoteDataAccessLayer.GetBinDatabaseName(_parameters.RemoteFileRoomGuid, _parameters.BinderGuid) : _remoteDataAccessLayer.GetDefaultBinDatabaseName();
            // When both sides share one data access layer instance and the same database name, the
            // remote side reuses the local bin layer instead of opening a second connection, so
            // both factories then hold the same object.
            if (!ReferenceEquals(_localDataAccessLayer, _remoteDataAccessLayer) || _parameters.LocalWmBinDatabaseName != _parameters.RemoteWmBinDatabaseName)
            {
                _remoteBinDataAccessLayer = _remoteDataAccessLayer.GetBinDataAccessLayer(_parameters.RemoteWmBinDatabaseName);
                _remoteBinDataAccessLayer.Connect();
            }
            else
            {
                _remoteBinDataAccessLayer = _localBinDataAccessLayer;
            }
            _eventFactory.RemoteBinDataAccessLayer = _remoteBinDataAccessLayer;
            _patternFactory.RemoteBinDataAccessLayer = _remoteBinDataAccessLayer;

            // Both layers are version-checked; with a shared layer the same object is checked
            // twice.
            _validation.ValidateDatabaseVersion(_localBinDataAccessLayer);
            _validation.ValidateDatabaseVersion(_remoteBinDataAccessLayer);
        }

        /// <summary>
        /// Only when all workpapers are selected is the list rebuilt from both sides' workpaper
        /// ids. For example, local {A, B} and remote {B, C} give {A, B, C}. Otherwise
        /// SelectedWorkpapers stays as passed in.
        /// </summary>
        protected void InitSelectedWorkpapers()
        {
            if (_parameters.IsAllWorkpapersSelected)
            {
                var selected = GetAllWorkpapers(true).Rows.OfType<DataRow>().Select(w => (WorkpaperGuid)(Guid)w["did"]).ToList();
                selected.AddRange(GetAllWorkpapers(false).Rows.OfType<DataRow>().Select(w => (WorkpaperGuid)(Guid)w["did"]));

                _parameters.SelectedWorkpapers = selected.Distinct().ToList();
            }
        }

        /// <summary>
        /// Locks are taken only when the sync runs on a worker thread; otherwise this does nothing.
        /// </summary>
        protected virtual void Lock()
        {
            if (_parameters.ExecutedInThread)
            {
                LockBinder();
                LockWorkpapers();
            }
        }

        /// <summary>
        /// The local binder is locked before the remote one, and the calls differ only in their
        /// last argument, which for remote depends on RemoteIsShared. A failure without
        /// LockException becomes SyncBinderInUseException with the owner details; otherwise only
        /// the inner message is rethrown. If the remote lock fails, the local lock stays held in
        /// _localBinderLock.
        /// </summary>
        private void LockBinder()
        {
            _localBinderLock = new CommonLibrary.ResourceLock();
            _localBinderLock.LockBinder(_localDataAccessLayer.ComputerName, _parameters.LocalFileRoomGuid, _parameters.BinderGuid, _parameters.LocalStaffName, 0x8, 7);
            if (!_localBinderLock.Locked)
            {
                throw _localBinderLock.LockException == null ?
                    (Exception)new Exceptions.SyncBinderInUseException(_localBinderLock.Owner, _localBinderLock.OwnerComputer, _localBinderLock.Access, _localBinderLock.ShareAccess) :
                    new Exception(_localBinderLock.LockException.Message);
            }

            _remoteBinderLock = new CommonLibrary.ResourceLock();
            _remoteBinderLock.LockBinder(_remoteDataAccessLayer.ComputerName, _parameters.RemoteFileRoomGuid, _parameters.BinderGuid, _parameters.LocalStaffName, 0x8, _parameters.RemoteIsShared ? 0 : 7);
            if (!_remoteBinderLock.Locked)
            {
                throw _remoteBinderLock.LockException == null ?
                    (Exception)new Exceptions.SyncBinderInUseException(_remoteBinderLock.Owner, _remoteBinderLock.OwnerComputer, _remoteBinderLock.Access, _remoteBinderLock.ShareAccess) :
                    new Exception(_remoteBinderLock.LockException.Message);
            }
        }

        /// <summary>
        /// Lock-only workpapers are merged with the selected ones and duplicates dropped, so each
        /// workpaper is requested once per side.
        /// </summary>
        private void LockWorkpapers()
        {
            var workpapers = new List<WorkpaperGuid>();
            workpapers.AddRange(_parameters.SelectedWorkpapers);
            workpapers.AddRange(_parameters.LockOnlyWorkpapers);
            workpapers = workpapers.Distinct().ToList();

            // Each side's workpapers are locked only when that side reports IsLocalFileRoom.
            if (_localDataAccessLayer.IsLocalFileRoom)
            {
                _localBulkWorkpaperLock.LockWorkpapers(_localDataAccessLayer.ComputerName, _parameters.LocalFileRoomGuid, _parameters.BinderGuid, workpapers.Select(w => (Guid)w).ToList(), _parameters.LocalStaffName, 0x8, 0);
                if (!_localBulkWorkpaperLock.Locked)
                {
                    throw _localBulkWorkpaperLock.LockException == null ?
                        (Exception)new Exceptions.SyncWorkpaperInUseException(_localBulkWorkpaperLock.Owner, _localBulkWorkpaperLock.OwnerComputer) :
                        new Exception(_localBulkWorkpaperLock.LockException.Message);
                }
            }

            if (_remoteDataAccessLayer.IsLocalFileRoom)
            {
                _remoteBulkWorkpaperLock.LockWorkpapers(_remoteDataAccessLayer.ComputerName, _parameters.RemoteFileRoomGuid, _parameters.BinderGuid, workpapers.Select(w => (Guid)w).ToList(), _parameters.LocalStaffName, 0x8, 0);
                if (!_remoteBulkWorkpaperLock.Locked)
                {
                    throw _remoteBulkWorkpaperLock.LockException == null ?
                        (Exception)new Exceptions.SyncWorkpaperInUseException(_remoteBulkWorkpaperLock.Owner, _remoteBulkWorkpaperLock.OwnerComputer) :
                        new Exception(_remoteBulkWorkpaperLock.LockException.Message);
                }
            }
        }

        #region Rollback Methods

        /// <summary>
        /// A backup binder record means an earlier sync stopped partway. For each workpaper in an
        /// existing binder, a backed-up copy under SyncBAK is restored and its database record
        /// rolled back, and a stray file without a backup record is deleted. The backup record is
        /// then removed.
        /// </summary>
        private void RollBackBinderIfNeeded(bool local)
        {
            var binderExists = local ? _localBinderExists : _remoteBinderExists;
            var layer = local ? _localBinDataAccessLayer : _remoteBinDataAccessLayer;
            var fileAccessLayer = local ? _localFileAccessLayer : _remoteFileAccessLayer;
            var roomGuid = local ? _parameters.LocalFileRoomGuid : _parameters.RemoteFileRoomGuid;
            var binderPath = local ? _parameters.LocalBinderPath : _parameters.RemoteBinderPath;

            //If there are any backups, then the sync must have been interrupted so we need to rollback the workpaper status.
            if (layer.BackupBinderExists(roomGuid, _parameters.BinderGuid))
            {
                if (binderExists)
                {
                    //Rollback any changes to workpaper status information.
                    foreach (DataRow w in GetAllWorkpapers(local).Rows)
                    {
                        var workpaperGuid = (WorkpaperGuid)(Guid)w["did"];
                        // The backup copy for a workpaper lives at binderPath\SyncBAK\<workpaper
                        // guid>.
                        var docPath = System.IO.Path.Combine(binderPath, "SyncBAK", workpaperGuid);
                        if (layer.BackupDocExists(roomGuid, _parameters.BinderGuid, workpaperGuid))
                        {
                            fileAccessLayer.FileMoveIfStartsWith(docPath, binderPath);
                            layer.RollbackDoc(roomGuid, _parameters.BinderGuid, workpaperGuid);
                        }
                        else
                        {
                            fileAccessLayer.FileDelete(docPath);
                        }
                    }
                }

                layer.DeleteBinderBackup(roomGuid, _parameters.BinderGuid);
            }

            // The SyncBAK folder is removed recursively even when no backup record was found,
            // clearing leftover files.
            fileAccessLayer.DeleteDirectory(System.IO.Path.Combine(binderPath, "SyncBAK"), true);
        }

        #endregion

        /// <summary>
        /// The binder folder is created only for a binder that does not exist yet, while SyncBAK
        /// and its ZipTemp subfolder are created on every run.
        /// </summary>
        private void InitBinderDirectory(bool local)
        {
            var fileAccessLayer = local ? _localFileAccessLayer : _remoteFileAccessLayer;
            var binderPath = local ? _parameters.LocalBinderPath : _parameters.RemoteBinderPath;

            if (!(local ? _localBinderExists : _remoteBinderExists))
            {
                fileAccessLayer.CreateDirectory(binderPath);
            }

            fileAccessLayer.CreateDirectory(System.IO.Path.Combine(binderPath, "SyncBAK"));
            fileAccessLayer.CreateDirectory(System.IO.Path.Combine(binderPath, "SyncBAK", "ZipTemp"));
        }


        #region Overridable Sync Control and SubMethods

        /// <summary>
        /// Nothing is copied when both sides use the same data access layer instance. On a
        /// SqlException with error 547 (constraint conflict) or 2601/2627 (duplicate key), the
        /// whole table loop starts again from the first table, up to 3 retries, so 4 attempts in
        /// all; any other error, or a fourth failure, is rethrown.
        /// </summary>
        private void SyncAdminInformation()
        {
            if (!ReferenceEquals(_localDataAccessLayer, _remoteDataAccessLayer))
            {
                var retries = 0;
                while (true)
                {
                    try
                    {
                        foreach (var table in _adminTablesToSync)
                        {
                            UpdateStatus(Resources.SyncAdminTable + ": " + table);
                            var comparisonPattern = _patternFactory.CreateComparisonPattern(table);
                            var preservePattern = _patternFactory.CreatePreservePattern(table);
                            var subsetPattern = _patternFactory.CreateSubsetPattern(table);
                            // Sub-table names are cut to their first segment before
                            // SubTableNameDelimiter, so "Root<delimiter>Sub" prepares and syncs
                            // the table "Root".
                            var rootTable = table.Split(Sync.Constants.TableName.SubTableNameDelimiter, StringSplitOptions.RemoveEmptyEntries).First();

                            _localDataAccessLayer.PrepareAdminTableForSync(rootTable);
                            _remoteDataAccessLayer.PrepareAdminTableForSync(rootTable);
                            // The same preserve pattern and the same subset pattern fill both of
                            // their paired parameter slots.
                            var syncTable = new CommonLibrary.Infrastructure.Sync.Table(rootTable,
                                comparisonPattern,
                                preservePattern,
                                preservePattern,
                                subsetPattern,
                                subsetPattern,
                                _localDataAccessLayer, _remoteDataAccessLayer);
                            _eventWirer.WireEvents(syncTable);
                            syncTable.Sync(true, true, false, false);
                        }

                        break;
                    }
                    catch (SqlException e)
                    {
                        if (e.Errors.Cast<SqlError>().Any(error => error.Number == 547 || error.Number == 2601 || error.Number == 2627) && retries < 3)
                        {
                            retries += 1;
                            var maximumDelayTime = 100;
                            // The delay is 100 ms times Next(50), so 0 to 4900 ms. For example, a
                            // draw of 12 waits 1200 ms. The seed comes from the current tick count
                            // cast to int.
                            var delay = maximumDelayTime * new Random((int)DateTime.Now.Ticks).Next(50);
                            Thread.Sleep(delay);
                            GaldalinTrace.WriteLine("*****Retrying Admin Sync*****");
                        }
                        else
                        {
                            throw;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Synchronizes the SQL information.
        /// </summary>
        private void SyncBinderInformation()
        {
            try
            {
                //IMPORTANT: This dialog must appear before beginning any transactions or any special locking as this will cause database
                //deadlock.
                this.PreSyncBinderInformation_WaitForKnowledgeCoachToFinishOpenBinder();
                
                // Marking sync started, replacing the binder and syncing admin and bin data all
                // happen in one transaction, so any exception rolls back all of them.
                BeginTransaction();
                _localDataAccessLayer.SetBinderSyncStarted(_parameters.LocalFileRoomGuid, _parameters.BinderGuid);
                _remoteDataAccessLayer.SetBinderSyncStarted(_parameters.RemoteFileRoomGuid, _parameters.BinderGuid);
                ReplaceBinder();
                SyncBinderAdminInformation();
                SyncBinderBinInformation();
                CommitTransaction();
            }
            catch (Exception exception)
            {
                RollbackTransaction();
                if (exception is Exceptions.SyncWorkpaperConflictException)
                {
                    // After the user picks conflict winners, the whole method runs again,
                    // including the KnowledgeCoach wait and a new transaction. This repeats for as
                    // long as conflicts keep arising. The return skips the background step here
                    // because the inner call already ran it.
                    this.PostSyncBinderBinInformation_ChooseConflictWinners();
                    SyncBinderInformation();
                    return;
                }
                else
                {
                    throw;
                }
            }

            //The push and pull binder operations can be performed independently in the background
            //after the binder admin information is synced. This method will examine the parameters
            //given to it and appropriately kick of the threads if necessary.
            if (_parameters.ExecutedInThread)
            {
                // On a worker thread the binder operations start on a new thread, and this method
                // returns without waiting; otherwise they run inline before it returns.
                new Thread(BinderOperationsBackgroundThread).Start();
            }
            else
            {
                BinderOperationsBackgroundThread();
            }
        }

        #endregion
    }
}
