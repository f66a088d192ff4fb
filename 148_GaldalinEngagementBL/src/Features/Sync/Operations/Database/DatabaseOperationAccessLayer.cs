/*
 * Runs database sync operations by type. Each handler either writes through a bin data access
 * layer for one computer and database, or calls a KnowledgeCoach or TrialBalance sync process.
 * Connections are created on first use, cached in the list and the two process fields, and reused
 * until Dispose. A single transaction flag ties them together: BeginTransaction sets it, and each
 * getter then starts a transaction on the resource it hands out. CommitTransaction or
 * RollbackTransaction closes every transaction that was started, and ExecuteDatabaseAtomic wraps a
 * queue of nested operations in that begin, then commit or rollback, sequence.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galdalin.CommonLibrary.Enumerations;
using Galdalin.Engagement.BL.Features.Sync.DataAccessLayer;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.BL.Features.Sync.Operations.Database
{
    /// <summary>
    /// Handles the database operation types listed in ExecuteInternal and passes any other type to
    /// the base class.
    /// </summary>
    class DatabaseOperationAccessLayer : OperationAccessLayerBase
    {
        #region Private Fields

        private readonly string _localComputerName;

        private readonly string _remoteComputerName;

        private readonly bool _localIsLocalFileRoom;

        private readonly bool _remoteIsLocalFileRoom;

        private readonly string _packagePath;

        /// <summary>
        /// Set only by BeginTransaction and cleared by CommitTransaction or RollbackTransaction.
        /// While it is true, a resource used for the first time mid-transaction is enlisted when a
        /// getter returns it.
        /// </summary>
        private bool _transactionStarted;

        /// <summary>
        /// Cache of open bin connections, matched on ComputerName and DatabaseName. Entries are
        /// owned here and disposed in Dispose.
        /// </summary>
        private readonly List<IWmBinDataAccessLayer> _binDataAccessLayers;

        /// <summary>
        /// Null until GetKnowledgeCoachSyncProcess first runs, and null again after Dispose.
        /// </summary>
        private Galdalin.KnowledgeCoach.Sync.SyncProcess _kcSyncProcess;

        /// <summary>
        /// Null until GetTrialBalanceSyncProcess first runs, and null again after Dispose.
        /// </summary>
        private Galdalin.TrialBalance.Sync.SyncProcess _tbSyncProcess;

        #endregion

        /// <summary>
        /// Only stores settings; no connection is opened until a handler asks for one.
        /// </summary>
        public DatabaseOperationAccessLayer(string localComputerName, string remoteComputerName, bool localIsLocalFileRoom, bool remoteIsLocalFileRoom, string packagePath)
        {
            _binDataAccessLayers = new List<IWmBinDataAccessLayer>();

            _localComputerName = localComputerName;

            _remoteComputerName = remoteComputerName;

            _localIsLocalFileRoom = localIsLocalFileRoom;

            _remoteIsLocalFileRoom = remoteIsLocalFileRoom;

            _packagePath = packagePath;
        }

        #region Interface Methods

        /// <summary>
        /// Disposes every cached resource without committing or rolling back, and leaves
        /// _transactionStarted unchanged.
        /// </summary>
        public override void Dispose()
        {
            foreach (var binDataAccessLayer in _binDataAccessLayers)
                binDataAccessLayer.Dispose();

            // Clearing the list and nulling the fields below means a second Dispose does nothing,
            // and a later getter call reconnects from scratch.
            _binDataAccessLayers.Clear();

            if (_kcSyncProcess != null)
            {
                _kcSyncProcess.Dispose();
                _kcSyncProcess = null;
            }

            if (_tbSyncProcess != null)
            {
                _tbSyncProcess.Dispose();
                _tbSyncProcess = null;
            }
        }

        /// <summary>
        /// Each case casts with `as`. An operation whose Type does not match its runtime class
        /// reaches its handler as null, which throws ArgumentException.
        /// </summary>
        protected override void ExecuteInternal(IOperation operation)
        {
            switch (operation.Type)
            {
                case OperationType.DatabaseAtomic:
                    ExecuteDatabaseAtomic(operation as DatabaseAtomicOperation);
                    break;
                case OperationType.DatabaseCommitWorkpaper:
                    ExecuteDatabaseCommitWorkpaper(operation as DatabaseCommitWorkpaperOperation);
                    break;
                case OperationType.DatabaseRollbackWorkpaper:
                    ExecuteDatabaseRollbackWorkpaper(operation as DatabaseRollbackWorkpaperOperation);
                    break;
                case OperationType.DatabaseWorkpaperBackupExists:
                    ExecuteDatabaseWorkpaperBackupExists(operation as DatabaseWorkpaperBackupExistsOperation);
                    break;
                case OperationType.DatabaseInsertOrDeleteKnowledgeCoachBinderOperation:
                    ExecuteDatabaseInsertOrDeleteKnowledgeCoachBinder(operation as DatabaseInsertOrDeleteKnowledgeCoachBinderOperation);
                    break;
                case OperationType.DatabaseSyncKnowledgeCoachTitleVersion:
                    ExecuteDatabaseSyncKnowledgeCoachTitleVersion(operation as DatabaseSyncKnowledgeCoachTitleVersionOperation);
                    break;
                case OperationType.DatabaseDeleteKnowledgeCoachWorkpaper:
                    ExecuteDatabaseDeleteKnowledgeCoachWorkpaper(operation as DatabaseDeleteKnowledgeCoachWorkpaperOperation);
                    break;
                case OperationType.DatabaseSyncKnowledgeCoachWorkpaper:
                    ExecuteDatabaseSyncKnowledgeCoachWorkpaper(operation as DatabaseSyncKnowledgeCoachWorkpaperOperation);
                    break;
                case OperationType.DatabaseSyncKnowledgeCoachContentForBinder:
                    ExecuteDatabaseSyncKnowledgeCoachContentForBinder(operation as DatabaseSyncKnowledgeCoachContentForBinderOperation);
                    break;
                case OperationType.DatabaseDeleteTrialBalance:
                    ExecuteDatabaseDeleteTrialBalance(operation as DatabaseDeleteTrialBalanceOperation);
                    break;
                case OperationType.DatabaseSyncTrialBalance:
                    ExecuteDatabaseSyncTrialBalance(operation as DatabaseSyncTrialBalanceOperation);
                    break;
                default:
                    base.ExecuteInternal(operation);
                    break;
            }
        }

        #endregion

        #region Main Methods

        /// <summary>
        /// Nested operations go back through ExecuteInternal, so they can be any type. A nested
        /// atomic operation throws InvalidOperationException from BeginTransaction because the flag
        /// is already set, and that exception rolls back the outer work.
        /// </summary>
        private void ExecuteDatabaseAtomic(DatabaseAtomicOperation operation)
        {
            if (operation == null)
                throw new ArgumentException(nameof(operation));

            try
            {
                BeginTransaction();

                // Drains the queue until DequeueFirstOperation returns null. An empty queue still
                // begins and then commits, which just clears the flag.
                while (true)
                {
                    var operationInternal = operation.DequeueFirstOperation();
                    if (operationInternal == null)
                        break;

                    ExecuteInternal(operation: operationInternal);
                }

                // Status is read only after the queue is drained. A Canceled status discards all
                // work done by the nested operations instead of committing it.
                if (operation.Status == OperationStatus.Canceled)
                    RollbackTransaction();
                else
                    CommitTransaction();
            }
            catch (Exception)
            {
                // Any exception from a nested operation or from the commit rolls back what is
                // still open, then rethrows to the caller.
                RollbackTransaction();

                throw;
            }
        }

        private void ExecuteDatabaseCommitWorkpaper(DatabaseCommitWorkpaperOperation operation)
        {
            if (operation == null)
                throw new ArgumentException(nameof(operation));

            // Inside an atomic operation this call enlists the connection in the shared
            // transaction.
            var binDataAccessLayer = GetBinDataAccessLayer(operation.ComputerName, operation.BinDatabaseName, forceNoTransaction: false);

            // The operation's total last write time is the timestamp recorded with the commit.
            binDataAccessLayer.CommitDoc(operation.FileRoomGuid,
                                         operation.BinderGuid,
                                         operation.WorkpaperGuid,
                                         operation.GetTotalLastWriteTime());
        }

        private void ExecuteDatabaseRollbackWorkpaper(DatabaseRollbackWorkpaperOperation operation)
        {
            if (operation == null)
                throw new ArgumentException(nameof(operation));

            var binDataAccessLayer = GetBinDataAccessLayer(operation.ComputerName, operation.BinDatabaseName, forceNoTransaction: false);

            binDataAccessLayer.RollbackDoc(operation.FileRoomGuid,
                                           operation.BinderGuid,
                                           operation.WorkpaperGuid);
        }

        private void ExecuteDatabaseWorkpaperBackupExists(DatabaseWorkpaperBackupExistsOperation operation)
        {
            if (operation == null)
                throw new ArgumentException(nameof(operation));

            // The connection is enlisted in an open transaction even though this handler only
            // reads.
            var binDataAccessLayer = GetBinDataAccessLayer(operation.ComputerName, operation.BinDatabaseName);

            var exists = binDataAccessLayer.BackupDocExists(operation.FileRoomGuid,
                                                            operation.BinderGuid,
                                                            operation.WorkpaperGuid);

            // ExecuteInternal returns nothing, so the answer goes back through the operation's
            // callback.
            operation.ResultCallback(exists);
        }

        private void ExecuteDatabaseInsertOrDeleteKnowledgeCoachBinder(DatabaseInsertOrDeleteKnowledgeCoachBinderOperation operation)
        {
            if (operation == null)
                throw new ArgumentException(nameof(operation));

            var binDataAccessLayer = GetBinDataAccessLayer(operation.ComputerName, operation.BinDatabaseName, forceNoTransaction: false);

            binDataAccessLayer.InsertOrDeleteKnowledgeCoachBinderGuid(operation.FileRoomGuid,
                                                                      operation.BinderGuid,
                                                                      operation.KnowledgeCoachBinderGuid);
        }

        private void ExecuteDatabaseSyncKnowledgeCoachTitleVersion(DatabaseSyncKnowledgeCoachTitleVersionOperation operation)
        {
            if (operation == null)
                throw new ArgumentException(nameof(operation));

            // Creates and connects the shared process on first use, and enlists it in an open
            // transaction.
            var syncProcess = GetKnowledgeCoachSyncProcess();

            syncProcess.SyncTitleVersion(operation.LocalKnowledgeCoachBinderGuid,
                                         operation.RemoteKnowledgeCoachBinderGuid);
        }

        private void ExecuteDatabaseDeleteKnowledgeCoachWorkpaper(DatabaseDeleteKnowledgeCoachWorkpaperOperation operation)
        {
            if (operation == null)
                throw new ArgumentException(nameof(operation));

            var syncProcess = GetKnowledgeCoachSyncProcess();

            syncProcess.DeleteWorkpaper(operation.WorkpaperGuid,
                                        operation.KnowledgeCoachBinderGuid,
                                        operation.Local);
        }

        private void ExecuteDatabaseSyncKnowledgeCoachWorkpaper(DatabaseSyncKnowledgeCoachWorkpaperOperation operation)
        {
            if (operation == null)
                throw new ArgumentException(nameof(operation));

            var syncProcess = GetKnowledgeCoachSyncProcess();

            syncProcess.SyncSingleWorkpaper(operation.WorkpaperGuid,
                                            operation.LocalKnowledgeCoachBinderGuid,
                                            operation.RemoteKnowledgeCoachBinderGuid,
                                            operation.Winner);
        }

        private void ExecuteDatabaseSyncKnowledgeCoachContentForBinder(DatabaseSyncKnowledgeCoachContentForBinderOperation operation)
        {
            if (operation == null)
                throw new ArgumentException(nameof(operation));

            // Runs only when the local and remote computer names differ (ordinal string compare)
            // and no package path was given; otherwise this handler does nothing. Example: both
            // names "SRV1" means nothing is synced.
            if (_localComputerName != _remoteComputerName && string.IsNullOrEmpty(_packagePath))
            {
                var syncProcess = GetKnowledgeCoachSyncProcess();

                syncProcess.SyncContentLibraryForBinder(operation.LocalKnowledgeCoachBinderGuid,
                                                        operation.RemoteKnowledgeCoachBinderGuid);
            }
        }

        private void ExecuteDatabaseDeleteTrialBalance(DatabaseDeleteTrialBalanceOperation operation)
        {
            if (operation == null)
                throw new ArgumentException(nameof(operation));

            // The operation's Local flag selects which side's computer name the bin database is
            // opened on.
            var binDataAccessLayer = GetBinDataAccessLayer(operation.Local ? _localComputerName : _remoteComputerName, operation.BinDatabaseName);

            // A non-null, valid conflict workpaper guid takes precedence. Otherwise the trial
            // balance guid stored against the workpaper is read from the bin database. The result
            // is converted through Guid to TrialBalanceGuid.
            var trialBalanceGuid = (TrialBalanceGuid)(Guid)(operation.ConflictWorkpaperGuid != null && operation.ConflictWorkpaperGuid.IsValid ? operation.ConflictWorkpaperGuid : binDataAccessLayer.GetTrialBalanceGuid(fileRoomGuid: operation.FileRoomGuid, binderGuid: operation.BinderGuid, workpaperGuid: operation.WorkpaperGuid));

            // When no valid guid is found, nothing is deleted on either side.
            if (trialBalanceGuid != null && trialBalanceGuid.IsValid)
            {
                var syncProcess = GetTrialBalanceSyncProcess();

                syncProcess.DeleteTrialBalance(trialBalanceGuid, operation.Local);

                // The stored workpaper-to-trial-balance row is removed only when the guid came
                // from that row. When the conflict guid was used, the bin database is left
                // untouched.
                if (operation.ConflictWorkpaperGuid == null || !operation.ConflictWorkpaperGuid.IsValid)
                    binDataAccessLayer.DeleteTrialBalanceGuid(fileRoomGuid: operation.FileRoomGuid,
                                                              binderGuid: operation.BinderGuid,
                                                              workpaperGuid: operation.WorkpaperGuid);
            }
        }

        private void ExecuteDatabaseSyncTrialBalance(DatabaseSyncTrialBalanceOperation operation)
        {
            if (operation == null)
                throw new ArgumentException(nameof(operation));

            // Both connections are obtained before any read, so inside an atomic operation both
            // sides join the transaction.
            var localBinDataAccessLayer = GetBinDataAccessLayer(_localComputerName, operation.LocalBinDatabaseName);

            var remoteBinDataAccessLayer = GetBinDataAccessLayer(_remoteComputerName, operation.RemoteBinDatabaseName);

            // As in the delete handler, a valid conflict workpaper guid replaces the local lookup,
            // and then no local insert happens below.
            var localTrialBalanceGuid = (TrialBalanceGuid)(Guid)(operation.ConflictWorkpaperGuid != null && operation.ConflictWorkpaperGuid.IsValid ? operation.ConflictWorkpaperGuid : localBinDataAccessLayer.GetTrialBalanceGuid(fileRoomGuid: operation.LocalFileRoomGuid, binderGuid: operation.BinderGuid, workpaperGuid: operation.WorkpaperGuid));

            var remoteTrialBalanceGuid = remoteBinDataAccessLayer.GetTrialBalanceGuid(fileRoomGuid: operation.RemoteFileRoomGuid, binderGuid: operation.BinderGuid, workpaperGuid: operation.WorkpaperGuid);

            // With no valid local mapping, a fresh guid is generated and stored, so both sides
            // have an id before syncing. Example: a workpaper with no trial balance yet gets a new
            // local row first.
            if (localTrialBalanceGuid == null || !localTrialBalanceGuid.IsValid)
            {
                localTrialBalanceGuid = (TrialBalanceGuid)Guid.NewGuid();

                localBinDataAccessLayer.InsertTrialBalanceGuid(fileRoomGuid: operation.LocalFileRoomGuid, binderGuid: operation.BinderGuid, workpaperGuid: operation.WorkpaperGuid, trialBalanceGuid: localTrialBalanceGuid);
            }

            // Same for the remote side, using the remote file room guid.
            if (remoteTrialBalanceGuid == null || !remoteTrialBalanceGuid.IsValid)
            {
                remoteTrialBalanceGuid = (TrialBalanceGuid)Guid.NewGuid();

                remoteBinDataAccessLayer.InsertTrialBalanceGuid(fileRoomGuid: operation.RemoteFileRoomGuid, binderGuid: operation.BinderGuid, workpaperGuid: operation.WorkpaperGuid, trialBalanceGuid: remoteTrialBalanceGuid);
            }

            var syncProcess = GetTrialBalanceSyncProcess();

            // The winner decides the sync direction. A false result is turned into an exception,
            // which inside an atomic operation triggers the rollback.
            var success = syncProcess.SyncSingleTrialBalance(localTrialBalanceGuid, remoteTrialBalanceGuid, operation.Winner, out var exceptionMessage);

            if (!success)
                throw new Exception(exceptionMessage);
        }

        #endregion

        #region Misc Methods

        /// <summary>
        /// Opens nothing by itself; it only sets the flag that the getters read. Calling it twice
        /// without a commit or rollback throws.
        /// </summary>
        public void BeginTransaction()
        {
            if (_transactionStarted)
                throw new InvalidOperationException();

            _transactionStarted = true;
        }

        /// <summary>
        /// Commits only resources that report an open transaction, in order: bin databases, then
        /// KnowledgeCoach, then TrialBalance. If one throws, the earlier ones remain committed and
        /// the flag stays set, so a following rollback reaches only the rest.
        /// </summary>
        public void CommitTransaction()
        {
            if (!_transactionStarted)
                throw new InvalidOperationException();

            // commit wm databases
            foreach (var binDataAccessLayer in _binDataAccessLayers)
                if (binDataAccessLayer.TransactionStarted)
                    binDataAccessLayer.CommitTransaction();

            if (_kcSyncProcess != null)
                if (_kcSyncProcess.InTransaction())
                    _kcSyncProcess.CommitTransaction();

            if (_tbSyncProcess != null)
                if (_tbSyncProcess.InTransaction())
                    _tbSyncProcess.CommitTransaction();

            // The flag is cleared last, so it stays set if any commit above throws.
            _transactionStarted = false;
        }

        /// <summary>
        /// Mirrors CommitTransaction, in the same order and with the same flag handling.
        /// </summary>
        public void RollbackTransaction()
        {
            if (!_transactionStarted)
                throw new InvalidOperationException();

            // rollback wm databases
            foreach (var binDataAccessLayer in _binDataAccessLayers)
                if (binDataAccessLayer.TransactionStarted)
                    binDataAccessLayer.RollbackTransaction();

            if (_kcSyncProcess != null)
                if (_kcSyncProcess.InTransaction())
                    _kcSyncProcess.RollbackTransaction();

            if (_tbSyncProcess != null)
                if (_tbSyncProcess.InTransaction())
                    _tbSyncProcess.RollbackTransaction();

            _transactionStarted = false;
        }

        /// <summary>
        /// Returns the cached connection for the computer and database pair, creating and
        /// connecting one on a miss. Connect runs before Add, so a connection that fails to connect
        /// is never cached.
        /// </summary>
        private IWmBinDataAccessLayer GetBinDataAccessLayer(string computerName, string databaseName, bool forceNoTransaction = false)
        {
            var binDataAccessLayer = _binDataAccessLayers.FirstOrDefault(bdal => bdal.ComputerName == computerName && bdal.DatabaseName == databaseName);

            if (binDataAccessLayer == null)
            {
                // The computer name "XML" with a package path gives a package-backed layer. "XML"
                // without a package path falls through to a SQL layer.
                if (computerName == "XML" && !string.IsNullOrEmpty(_packagePath))
                    binDataAccessLayer = new PackageWmBinDataAccessLayer(_packagePath);
                else
                    binDataAccessLayer = new SqlWmBinDataAccessLayer(computerName, databaseName);

                binDataAccessLayer.Connect();

                _binDataAccessLayers.Add(binDataAccessLayer);
            }

            // Enlists lazily: a connection cached before BeginTransaction starts its transaction
            // here on its next use.
            if (_transactionStarted && !forceNoTransaction && !binDataAccessLayer.TransactionStarted)
                binDataAccessLayer.BeginTransaction();

            return binDataAccessLayer;
        }

        /// <summary>
        /// The local side always comes from the local computer name. The remote side reads from the
        /// package XML when a package path is set, and otherwise from the remote computer.
        /// </summary>
        private Galdalin.KnowledgeCoach.Sync.SyncProcess GetKnowledgeCoachSyncProcess()
        {
            if (_kcSyncProcess == null)
            {
                _kcSyncProcess = new Galdalin.KnowledgeCoach.Sync.SyncProcess();
                _kcSyncProcess.CreateLocalDataAccessLayer(_localComputerName, _localIsLocalFileRoom);

                if (string.IsNullOrEmpty(_packagePath))
                    _kcSyncProcess.CreateRemoteDataAccessLayer(_remoteComputerName, _remoteIsLocalFileRoom);
                else
                    _kcSyncProcess.CreateRemoteDataAccessLayerXml(xmlPath: _packagePath);

                _kcSyncProcess.Connect();
            }

            // Enlists the process on each call made while a transaction is open, including when it
            // was created earlier.
            if (_transactionStarted && !_kcSyncProcess.InTransaction())
                _kcSyncProcess.BeginTransaction();

            return _kcSyncProcess;
        }

        /// <summary>
        /// Same creation, connection and enlistment pattern as GetKnowledgeCoachSyncProcess, for
        /// trial balance data.
        /// </summary>
        private Galdalin.TrialBalance.Sync.SyncProcess GetTrialBalanceSyncProcess()
        {
            if (_tbSyncProcess == null)
            {
                _tbSyncProcess = new Galdalin.TrialBalance.Sync.SyncProcess();
                _tbSyncProcess.CreateLocalDataAccessLayer(_localComputerName, _localIsLocalFileRoom);

                if (string.IsNullOrEmpty(_packagePath))
                    _tbSyncProcess.CreateRemoteDataAccessLayer(_remoteComputerName, _remoteIsLocalFileRoom);
                else
                    _tbSyncProcess.CreateRemoteDataAccessLayerXml(xmlPath: _packagePath);

                _tbSyncProcess.Connect();
            }

            if (_transactionStarted && !_tbSyncProcess.InTransaction())
                _tbSyncProcess.BeginTransaction();

            return _tbSyncProcess;
        }

        #endregion
    }
}
