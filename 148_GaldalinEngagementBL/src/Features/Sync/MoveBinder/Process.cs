/*
 * Moves a binder from a local file room to a remote (central) file room and reports progress
 * through a status sink. Execute connects the admin, KnowledgeCoach and trial balance stores, then
 * validates versions, firm, file rooms and binder state. Init opens the binder's .bin databases,
 * restores any leftover sync backup and prepares directories. Admin tables sync first; then one
 * transaction across every store marks the local binder in transition, deletes the destination
 * copy and pushes the binder's admin and .bin tables. The binder operation controller then runs
 * workpaper operations, and if all succeed the remote binder row is finalised, the local binder
 * deleted and temporary directories removed. Validation fills in the parameters object and the
 * existence flags that later steps rely on.
 */
using Galdalin.CommonLibrary.Extensions;
using Galdalin.CommonLibrary.Infrastructure;
using Galdalin.CommonLibrary.Infrastructure.Sync;
using Galdalin.CommonLibrary.Infrastructure.Sync.Comparing;
using Galdalin.CommonLibrary.Infrastructure.Sync.DataAccessLayer;
using Galdalin.CommonLibrary.Infrastructure.Sync.Pattern;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.Engagement.BL.Features.FileAccess;
using Galdalin.Engagement.BL.Features.Sync.Binder;
using Galdalin.Engagement.BL.Features.Sync.Binder.Exceptions;
using Galdalin.Engagement.BL.Features.Sync.Binder.Operations;
using Galdalin.Engagement.BL.Features.Sync.Constants;
using Galdalin.Engagement.BL.Features.Sync.DataAccessLayer;
using Galdalin.Engagement.BL.Features.Sync.Events;
using Galdalin.Engagement.BL.Features.Sync.MoveBinder.Events;
using Galdalin.Engagement.BL.Features.Sync.MoveBinder.Patterns;
using Galdalin.Engagement.BL.Features.Sync.Operations;
using Galdalin.Engagement.BL.Features.Sync.Operations.File;
using Galdalin.Engagement.BL.Features.Sync.Validation;
using Galdalin.Engagement.Infrastructure;
using Galdalin.Engagement.Infrastructure.Guids;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Threading;
using IO = System.IO;
using IPatternFactory = Galdalin.Engagement.BL.Features.Sync.MoveBinder.Patterns.IPatternFactory;
using IEventFactory = Galdalin.Engagement.BL.Features.Sync.MoveBinder.Events.IEventFactory;

namespace Galdalin.Engagement.BL.Features.Sync.MoveBinder
{
    /// <summary>
    /// Owns the data, file and sync layers it is given and disposes them. Protected virtual steps
    /// let subclasses change single stages of the move without changing the overall order.
    /// </summary>
    public class Process : IDisposable
    {
        #region fields

        /// <summary>
        /// Read and written throughout: validation fills in file room paths, names and the client
        /// guid; Init fills in bin database names, KnowledgeCoach binder guids and the selected
        /// workpapers.
        /// </summary>
        protected readonly Parameters _parameters;
        private readonly IPatternFactory _patternFactory;
        private readonly IEventFactory _eventFactory;
        private readonly IEventWirer _eventWirer;
        protected readonly IStatusSink _statusSink;

        /// <summary>
        /// Not readonly because Dispose nulls them. The local and remote admin layers may be the
        /// same instance, so code compares them by reference before doing anything twice.
        /// </summary>
        protected IWmAdminDataAccessLayer _localDataAccessLayer;
        protected IWmAdminDataAccessLayer _remoteDataAccessLayer;
        /// <summary>
        /// Created in InitBinDataAccessLayers, not the constructor. The remote field holds the
        /// local instance when both sides use the same admin layer and the same bin database name.
        /// </summary>
        protected IWmBinDataAccessLayer _localBinDataAccessLayer;
        protected IWmBinDataAccessLayer _remoteBinDataAccessLayer;
        protected IFileAccessLayer _localFileAccessLayer;
        protected IFileAccessLayer _remoteFileAccessLayer;

        protected Galdalin.KnowledgeCoach.Sync.SyncProcess _kcSyncProcess;
        protected Galdalin.TrialBalance.Sync.SyncProcess _tbSyncProcess;

        protected readonly IValidation _validation;
        protected IBinderOperationController _binderOperationController;

        /// <summary>
        /// Admin tables pushed by SyncAdminInformation, in list order. An entry such as
        /// "CFRServer:MainFlag" goes to the pattern factory whole, but only its text before the
        /// sub-table delimiter names the table that is prepared and synced.
        /// </summary>
        protected readonly List<string> _adminTablesToSync = new List<string>() { "CFR", "CFRServer", "CFRServer:MainFlag", "ClientGroup", "GlobalOption", "LU_BinderType", "LU_CustomBinderStatus", "LU_LicenseType", "LU_RightsGroup", "Staff", "Staff_RightsGroup", "Team", "TipOfTheDay", "License", "LFR", "StaffPhone", "StaffInfoHistory", "Staff_Team" };

        /// <summary>
        /// Binder-level admin tables, always synced by SyncBinderAdminInformation unless
        /// ValidateBinderMoveStatus clears the list.
        /// </summary>
        protected readonly List<string> _binderAdminTablesToSync = new List<string>() { "Binder", "BinderHist", "Prior" };

        /// <summary>
        /// Synced only when local and remote admin layers differ. Cleared together with the other
        /// binder lists in the remove-from-transition-only case.
        /// </summary>
        protected readonly List<string> _sharedBinderAdminTablesToSync = new List<string>() { "Binder_Team", "Binder_Staff_Assigned", "Binder_Staff_AltRightsGroup", "Binder_Staff_SignOff", "Client", "ClientAddress", "ClientPhone", "ClientContact", "ClientContactPhone", "Client_ClientGroup" };

        /// <summary>
        /// Prepared for sync with the binder's client guid before the shared tables are synced.
        /// This list is never cleared, so the preparation runs even when the shared list is empty.
        /// </summary>
        protected readonly List<string> _clientAdminTablesToPrepareForSync = new List<string>() { "Client", "ClientAddress", "ClientPhone", "ClientContact", "ClientContactPhone", "Client_ClientGroup" };

        /// <summary>
        /// Tables in the .bin database synced by SyncBinderBinInformation, restricted by subset
        /// patterns per file room.
        /// </summary>
        protected readonly List<string> _binderBinTablesToSync = new List<string>() { "Tab", "TabNote", "TabNoteTo", "Doc", "DocHist", "DocNote", "NoteTo", "DocSignOff" };

        /// <summary>
        /// Set by ValidateBinder: a binder counts as existing only if its row is found and its
        /// lfrguid equals the file room guid being checked.
        /// </summary>
        protected bool _localBinderExists;
        protected bool _remoteBinderExists;
        /// <summary>
        /// Set when the local binder is already in transition toward this same remote file room.
        /// </summary>
        protected bool _localBinderInTransition;

        /// <summary>
        /// Cleanup operations paired with the queue each runs on; the list also serves as the lock
        /// shared by PostExecute_Cleanup and the completion handler.
        /// </summary>
        protected List<(IOperation, IOperationQueue)> _cleanUpOperations;
        /// <summary>
        /// Signalled once every cleanup operation reports Completed; created and disposed inside
        /// PostExecute_Cleanup.
        /// </summary>
        protected ManualResetEvent _cleanupFinished;

        /// <summary>
        /// True when the remote binder already holds a later move than the local one; this skips
        /// the transactional copy and the remote row update.
        /// </summary>
        private bool _removeFromTransitionOnly;

        #endregion

        /// <summary>
        /// Convenience constructor that builds a BinderOperationController from the queue
        /// container, a new workpaper controller factory, the parameters and the status sink, then
        /// delegates to the full constructor.
        /// </summary>
        public Process(IWmAdminDataAccessLayer localDataAccessLayer, IWmAdminDataAccessLayer remoteDataAccessLayer, Galdalin.KnowledgeCoach.Sync.SyncProcess kcSyncProcess, Galdalin.TrialBalance.Sync.SyncProcess tbSyncProcess, IFileAccessLayer localFileAccessLayer, IFileAccessLayer remoteFileAccessLayer, IValidation validation, IPatternFactory patternFactory, IEventFactory eventFactory, IEventWirer eventWirer, IOperationQueueContainer operationQueueContainer, IStatusSink statusSink, Parameters parameters) : this(localDataAccessLayer, remoteDataAccessLayer, kcSyncProcess, tbSyncProcess, localFileAccessLayer, remoteFileAccessLayer, validation, patternFactory, eventFactory, eventWirer, new BinderOperationController(operationQueueContainer, new WorkpaperOperationControllerFactory(), parameters, statusSink), statusSink, parameters) { }

        /// <summary>
        /// Only stores references. Nothing connects here; Execute and Init open connections, and
        /// bin layers are created later in InitBinDataAccessLayers.
        /// </summary>
        public Process(IWmAdminDataAccessLayer localDataAccessLayer, IWmAdminDataAccessLayer remoteDataAccessLayer, Galdalin.KnowledgeCoach.Sync.SyncProcess kcSyncProcess, Galdalin.TrialBalance.Sync.SyncProcess tbSyncProcess, IFileAccessLayer localFileAccessLayer, IFileAccessLayer remoteFileAccessLayer, IValidation validation, IPatternFactory patternFactory, IEventFactory eventFactory, IEventWirer eventWirer, IBinderOperationController binderOperationController, IStatusSink statusSink, Parameters parameters)
        {
            _localDataAccessLayer = localDataAccessLayer;
            _remoteDataAccessLayer = remoteDataAccessLayer;
            _kcSyncProcess = kcSyncProcess;
            _tbSyncProcess = tbSyncProcess;
            _localFileAccessLayer = localFileAccessLayer;
            _remoteFileAccessLayer = remoteFileAccessLayer;

            _validation = validation;
            _patternFactory = patternFactory;
            _eventFactory = eventFactory;
            _eventWirer = eventWirer;
            _binderOperationController = binderOperationController;

            _statusSink = statusSink;
            _parameters = parameters;

        }

        #region IDisposable Support

        #region Protected Methods

        /// <summary>
        /// Disposes every layer and sync process once and nulls the field, so a second call does
        /// nothing. A remote layer that is the same instance as its local one is only nulled,
        /// leaving the local branch to dispose it.
        /// </summary>
        public virtual void Dispose()
        {
            if (_remoteDataAccessLayer != null)
            {
                // Skipping the shared instance here avoids disposing it twice, since the local
                // branch below disposes it.
                if (_remoteDataAccessLayer != _localDataAccessLayer) _remoteDataAccessLayer.Dispose();
                _remoteDataAccessLayer = null;
            }

            if (_localDataAccessLayer != null)
            {
                _localDataAccessLayer.Dispose();
                _localDataAccessLayer = null;
            }

            if (_remoteBinDataAccessLayer != null)
            {
                // Same reference check as for the admin layers: InitBinDataAccessLayers may set
                // both bin fields to one instance.
                if (_remoteBinDataAccessLayer != _localBinDataAccessLayer) _remoteBinDataAccessLayer.Dispose();
                _remoteBinDataAccessLayer = null;
            }

            if (_localBinDataAccessLayer != null)
            {
                _localBinDataAccessLayer.Dispose();
                _localBinDataAccessLayer = null;
            }

            if (_kcSyncProcess != null) { _kcSyncProcess.Dispose(); _kcSyncProcess = null; }

            if (_tbSyncProcess != null) { _tbSyncProcess.Dispose(); _tbSyncProcess = null; }

            if (_localFileAccessLayer != null)
            {
                _localFileAccessLayer.Dispose();
                _localFileAccessLayer = null;
            }

            if (_remoteFileAccessLayer != null)
            {
                _remoteFileAccessLayer.Dispose();
                _remoteFileAccessLayer = null;
            }

            if (_binderOperationController != null)
            {
                _binderOperationController.Dispose();
                _binderOperationController = null;
            }
        }

        #endregion

        #endregion

        #region Public Methods

        /// <summary>
        /// Runs the whole move. Failures from connect, validation, Init, the admin sync or the
        /// transactional binder copy are caught here and turned into a failed, stopped or
        /// binder-in-use status; failures during workpaper operations are reported inside
        /// SyncBinderInformation instead, so Execute itself does not throw.
        /// </summary>
        public void Execute()
        {
            // Writes the incoming parameters to the trace before anything can fail.
            this._parameters.TraceParameters();

            try
            {
                // Zero percent also resets time remaining to -1 and clears the description,
                // starting the status from a clean state.
                UpdateStatus(0);

                // Make sure _localDataAccessLayer and _remoteDataAccessLayer are connected.
                _localDataAccessLayer.Connect();
                _remoteDataAccessLayer.Connect();
                _kcSyncProcess.Connect();
                _tbSyncProcess.Connect();

                // Must run before Init, because Init uses the existence flags and file room paths
                // that validation sets.
                Validate();

                Init();

                // Sync Admin Information
                SyncAdminInformation();

                // Sync Binder Information
                SyncBinderInformation();
            }
            catch (DisplayableException displayableException)
            {
                // A DisplayableException is shown to the user before being recorded as a failure
                // status like any other exception.
                displayableException.DisplayErrorMessage();
                UpdateStatusFailed(displayableException);
            }
            catch (Exception e)
            {
                UpdateStatusFailed(e);
            }
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// The int overloads treat 0 as a restart: time remaining becomes -1, and this overload
        /// also clears the description; every overload marks the status InProgress and pushes it.
        /// </summary>
        protected void UpdateStatus(int percentComplete)
        {
            if (percentComplete == 0)
            {
                _statusSink.TimeRemaining = -1;
                _statusSink.Description = string.Empty;
            }

            _statusSink.PercentComplete = percentComplete;
            _statusSink.Status = StatusType.InProgress;
            _statusSink.UpdateStatus();
        }

        /// <summary>
        /// Changes only the description, keeping the current percentage, e.g. "SyncAdminTable:
        /// Staff" while the percentage stays put.
        /// </summary>
        protected void UpdateStatus(string description)
        {
            _statusSink.Description = description;
            _statusSink.Status = StatusType.InProgress;
            _statusSink.UpdateStatus();
        }

        protected void UpdateStatus(int percentComplete, string description)
        {
            if (percentComplete == 0) { _statusSink.TimeRemaining = -1; }
            _statusSink.PercentComplete = percentComplete;
            _statusSink.Description = description;
            _statusSink.Status = StatusType.InProgress;
            _statusSink.UpdateStatus();
        }

        /// <summary>
        /// Reports 100 percent. The result is PartiallyFailed if any workpaper controller failed or
        /// stopped or the KnowledgeCoach controller failed; a stopped KnowledgeCoach controller
        /// alone still gives Completed here.
        /// </summary>
        private void UpdateStatusFinished()
        {
            _statusSink.PercentComplete = 100;
            _statusSink.TimeRemaining = 0;
            if (_binderOperationController.WorkpaperOperationControllers.Any(woc => woc.IsFailed || woc.IsStopped) || _binderOperationController.KnowledgeCoachWorkpaperOperationController.IsFailed)
            {
                _statusSink.Status = StatusType.PartiallyFailed;
                _statusSink.Description = "Partially Failed";
            }
            else
            {
                _statusSink.Status = StatusType.Completed;
                _statusSink.Description = Resources.SyncCompletedSuccessfully;
            }
            _statusSink.UpdateStatus();
        }


        /// <summary>
        /// Maps the exception to a final status: SyncCancelledException becomes Stopped and
        /// SyncBinderInUseException becomes FailureBinderInUse, both with the exception message as
        /// description; anything else is Failed with the message wrapped between two resource
        /// strings.
        /// </summary>
        private void UpdateStatusFailed(Exception e)
        {
            _statusSink.PercentComplete = 100;
            _statusSink.TimeRemaining = 0;
            if (e is SyncCancelledException)
            {
                _statusSink.Status = StatusType.Stopped;
                _statusSink.Description = e.Message;
            }
            else if (e is SyncBinderInUseException)
            {
                _statusSink.Status = StatusType.FailureBinderInUse;
                _statusSink.Description = e.Message;
            }
            else
            {
                _statusSink.Status = StatusType.Failed;
                _statusSink.Description = Resources.SyncBinderFailed + " (" + e.Message + ") " + Resources.SelectViewDetailsForSyncHistoryLog;
            }
            _statusSink.UpdateStatus();
        }

        /// <summary>
        /// Checks run in this order and each throws to stop the move. ValidateBinder must come
        /// after ValidateFileRoom since both rely on the file room guids, and later steps rely on
        /// the parameters ValidateFileRoom fills.
        /// </summary>
        protected virtual void Validate()
        {
            // Validate EngagementWM versions
            _validation.ValidateApplicationVersion(_remoteDataAccessLayer.ComputerName);

            // Validate EngagementWM database versions
            _validation.ValidateDatabaseVersion(_localDataAccessLayer);
            _validation.ValidateDatabaseVersion(_remoteDataAccessLayer);

            // Validate databases are the same product
            _validation.ValidateDatabaseProduct(_localDataAccessLayer, _remoteDataAccessLayer);

            // Checks if the 2 databases belong to the same firm
            _validation.ValidateFirm(_localDataAccessLayer, _remoteDataAccessLayer, false);

            // Validate file room
            ValidateFileRoom(true);
            // The remote pass also publishes the remote file room name to the status sink.
            ValidateFileRoom(false);

            // Validate Binder
            ValidateBinder();

        }

        /// <summary>
        /// Looks up the file room row on the chosen side and stores its path and cfrname into the
        /// side's parameters. A missing file room cancels the sync with a full-sync-required
        /// message rather than failing it.
        /// </summary>
        protected virtual void ValidateFileRoom(bool local)
        {
            var dataAccessLayer = local ? _localDataAccessLayer : _remoteDataAccessLayer;
            var fileRoomGuid = local ? _parameters.LocalFileRoomGuid : _parameters.RemoteFileRoomGuid;
            var fileRoom = dataAccessLayer.GetFileRoom(fileRoomGuid);
            if (fileRoom == null) { throw new SyncCancelledException(Resources.FullSyncRequiredNoCfr); }

            if (local)
            {
                // Local
                _parameters.LocalFileRoomPath = dataAccessLayer.GetFileRoomPath(fileRoom);

                // Remaining parameters that could not be retrieved from the file room validator
                _parameters.LocalStaffGuid = (StaffGuid)Guid.Empty;
                // Staff guid, staff name and local-file-room flags are reset to empty or false
                // here; nothing in this method reads a real value for them.
                _parameters.LocalIsLocalFileRoom = false;
                _parameters.LocalStaffName = string.Empty;
                _parameters.LocalFileRoomName = fileRoom["cfrname"].ToString();
            }
            else
            {
                // Remote
                _parameters.RemoteFileRoomPath = dataAccessLayer.GetFileRoomPath(fileRoom);

                // Remaining parameters that could not be retrieved from the file room validator
                _parameters.RemoteStaffGuid = (StaffGuid)Guid.Empty;
                _parameters.RemoteIsLocalFileRoom = false;
                _parameters.RemoteIsShared = false;
                _parameters.RemoteStaffName = string.Empty;
                _parameters.RemoteFileRoomName = fileRoom["cfrname"].ToString();

                // Only the remote file room name is shown on the status sink, as the central file
                // room.
                _statusSink.CentralFileRoomName = _parameters.RemoteFileRoomName;
                _statusSink.UpdateStatus();
            }
        }

        /// <summary>
        /// The local binder is required; a missing remote binder is allowed and later causes it to
        /// be inserted fresh. Also sets the client guid and then runs the move and archive checks.
        /// </summary>
        protected virtual void ValidateBinder()
        {
            var localBinder = _localDataAccessLayer.GetBinder(_parameters.BinderGuid, _parameters.LocalFileRoomGuid);
            var remoteBinder = _remoteDataAccessLayer.GetBinder(_parameters.BinderGuid, _parameters.RemoteFileRoomGuid);

            // A row whose lfrguid names another file room counts as absent, e.g. a local row with
            // lfrguid B while LocalFileRoomGuid is A gives false.
            _localBinderExists = localBinder != null && ((Guid)localBinder["lfrguid"]) == _parameters.LocalFileRoomGuid;
            _remoteBinderExists = remoteBinder != null && ((Guid)remoteBinder["lfrguid"]) == _parameters.RemoteFileRoomGuid;

            if (!_localBinderExists) { throw new DisplayableException(Resources.BinderDoesntExist); }

            // Client guid comes from the local row's clnt, then from the remote row's, then
            // Guid.Empty if neither yields a value.
            _parameters.ClientGuid = (ClientGuid)((Guid?)localBinder?["clnt"] ?? (Guid?)remoteBinder?["clnt"] ?? Guid.Empty);

            ValidateBinderMoveStatus(localBinder, remoteBinder);
            ValidateBinderArchiveStatus(localBinder);
        }

        /// <summary>
        /// Rejects a binder already moving to some other file room, and decides whether this run
        /// only has to finish an earlier move by comparing the two rows' lastchangeddateDestCFR
        /// values.
        /// </summary>
        protected virtual void ValidateBinderMoveStatus(DataRow localBinder, DataRow remoteBinder)
        {
            if (_localDataAccessLayer.IsBinderInTransition(localBinder))
            {
                // A binder in transition may continue only toward the same remote file room; any
                // other destination cancels the sync.
                if (_localDataAccessLayer.GetBinderMoveDestinationCentralFileRoom(localBinder) != _parameters.RemoteFileRoomGuid) { throw new SyncCancelledException(Resources.SyncCancelledBinderInTransition); }
                _localBinderInTransition = true;
            }

            if (remoteBinder != null)
            {
                // DBNull becomes null; otherwise the milliseconds are subtracted, so 10:00:05.750
                // becomes 10:00:05.000 and the comparison below works in whole seconds.
                var localMoveDate = (localBinder["lastchangeddateDestCFR"] != DBNull.Value ? (DateTime?)localBinder["lastchangeddateDestCFR"] : null)?.Subtract(new TimeSpan(0, 0, 0, 0, ((DateTime?)(localBinder["lastchangeddateDestCFR"] != DBNull.Value ? (DateTime?)localBinder["lastchangeddateDestCFR"] : null))?.Millisecond ?? 0));
                var remoteMoveDate = (remoteBinder["lastchangeddateDestCFR"] != DBNull.Value ? (DateTime?)remoteBinder["lastchangeddateDestCFR"] : null)?.Subtract(new TimeSpan(0, 0, 0, 0, ((DateTime?)(remoteBinder["lastchangeddateDestCFR"] != DBNull.Value ? (DateTime?)remoteBinder["lastchangeddateDestCFR"] : null))?.Millisecond ?? 0));

                // && binds tighter than ||, so with the remote binder present this is true when
                // the remote date is later than the local one (10:00:06 vs 10:00:05) or the local
                // date is null while the remote is set; equal seconds give false.
                _removeFromTransitionOnly = _remoteBinderExists && (remoteMoveDate.HasValue && localMoveDate.HasValue && remoteMoveDate > localMoveDate || !localMoveDate.HasValue && remoteMoveDate.HasValue); // Handles Move then Merge

                // Emptying these lists turns every later table sync into a no-op.
                // SyncBinderInformation skips its transactional steps and
                // PreSyncBinderInformation_DeleteDestinationBinder returns early on this flag.
                if (_removeFromTransitionOnly)
                {
                    _binderAdminTablesToSync.Clear();
                    _sharedBinderAdminTablesToSync.Clear();
                    _binderBinTablesToSync.Clear();
                }
            }
        }

        /// <summary>
        /// An archived local binder cancels the sync instead of being moved.
        /// </summary>
        protected void ValidateBinderArchiveStatus(DataRow localBinder)
        {
            if (_localDataAccessLayer.IsBinderArchived(localBinder)) { throw new SyncCancelledException(Resources.SyncCancelledBinderArchived); }
        }

        /// <summary>
        /// Order matters: the bin layers must exist before the rollback reads backup records, and
        /// the rollback deletes the SyncBAK directory that InitBinderDirectory then recreates. A
        /// side with no KnowledgeCoach binder guid gets a new random one.
        /// </summary>
        protected virtual void Init()
        {
            InitBinDataAccessLayers();
            RollBackBinderIfNeeded(true);
            RollBackBinderIfNeeded(false);
            InitBinderDirectory(true);
            InitBinderDirectory(false);
            _parameters.LocalKnowledgeCoachBinderGuid = _localBinDataAccessLayer.GetKnowledgeCoachBinderGuid(_parameters.LocalFileRoomGuid, _parameters.BinderGuid) ?? (KnowledgeCoachBinderGuid)Guid.NewGuid();
            _parameters.RemoteKnowledgeCoachBinderGuid = _remoteBinDataAccessLayer.GetKnowledgeCoachBinderGuid(_parameters.RemoteFileRoomGuid, _parameters.BinderGuid) ?? (KnowledgeCoachBinderGuid)Guid.NewGuid();
        }

        /// <summary>
        /// Chooses each side's bin database: the binder's own when it exists there, else the
        /// default. The remote side reuses the local bin layer when both admin layers are one
        /// instance and the names match, and the factories get both layers for later pattern and
        /// event creation.
        /// </summary>
        private void InitBinDataAccessLayers()
        {
            _parameters.LocalWmBinDatabaseName = _localBinderExists ? _localDataAccessLayer.GetBinDatabaseName(_parameters.LocalFileRoomGuid, _parameters.BinderGuid) : _localDataAccessLayer.GetDefaultBinDatabaseName();
            _localBinDataAccessLayer = _localDataAccessLayer.GetBinDataAccessLayer(_parameters.LocalWmBinDatabaseName);
            _localBinDataAccessLayer.Connect();
            _eventFactory.LocalBinDataAccessLayer = _localBinDataAccessLayer;
            _patternFactory.LocalBinDataAccessLayer = _localBinDataAccessLayer;

            _parameters.RemoteWmBinDatabaseName = _remoteBinderExists ? _remoteDataAccessLayer.GetBinDatabaseName(_parameters.RemoteFileRoomGuid, _parameters.BinderGuid) : _remoteDataAccessLayer.GetDefaultBinDatabaseName();
            // Opening a second connection to the same bin database is avoided; later code compares
            // the two bin fields by reference for this case.
            if ((_localDataAccessLayer != _remoteDataAccessLayer) || (_parameters.LocalWmBinDatabaseName != _parameters.RemoteWmBinDatabaseName))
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

            _validation.ValidateDatabaseVersion(_localBinDataAccessLayer);
            _validation.ValidateDatabaseVersion(_remoteBinDataAccessLayer);

            // Selected workpapers are the union of Doc ids for this binder on both sides, e.g.
            // local {a, b} and remote {b, c} give {a, b, c}.
            var workpaperGuids = GetAllWorkpapers(true).Rows.OfType<DataRow>().Select(w => (WorkpaperGuid)(Guid)w["did"]).ToList();
            workpaperGuids.AddRange(GetAllWorkpapers(false).Rows.OfType<DataRow>().Select(w => (WorkpaperGuid)(Guid)w["did"]));
            _parameters.SelectedWorkpapers = workpaperGuids.Distinct().ToList();
        }


        /// <summary>
        /// Undoes an interrupted earlier sync on one side. If a backup record exists and the binder
        /// exists, each workpaper whose backup doc record exists has its SyncBAK file moved back
        /// and its rows rolled back, and other backup files are deleted; the backup record is then
        /// removed. The SyncBAK directory is deleted whether or not a backup existed.
        /// </summary>
        private void RollBackBinderIfNeeded(bool local)
        {
            var binderExists = local ? _localBinderExists : _remoteBinderExists;
            var dataAccessLayer = local ? _localBinDataAccessLayer : _remoteBinDataAccessLayer;
            var fileAccessLayer = local ? _localFileAccessLayer : _remoteFileAccessLayer;
            var fileRoomGuid = local ? _parameters.LocalFileRoomGuid : _parameters.RemoteFileRoomGuid;
            var binderPath = local ? _parameters.LocalBinderPath : _parameters.RemoteBinderPath;

            // Check for backup binder
            if (dataAccessLayer.BackupBinderExists(fileRoomGuid, _parameters.BinderGuid))
            {
                if (binderExists)
                {
                    // Restore documents
                    foreach (DataRow document in this.GetAllWorkpapers(local).Rows)
                    {
                        var workpaperGuid = (WorkpaperGuid)(Guid)document["did"];
                        // The backup copy sits at <binder path>/SyncBAK/<workpaper guid as
                        // string>.
                        var elxPath = IO.Path.Combine(binderPath, "SyncBAK", (string)(EntityGuid)workpaperGuid);

                        // Check if backup document exists
                        if (dataAccessLayer.BackupDocExists(fileRoomGuid, _parameters.BinderGuid, workpaperGuid))
                        {
                            // The file move runs before the row rollback, so the database only
                            // reverts once the file is back in the binder directory.
                            fileAccessLayer.FileMoveIfStartsWith(elxPath, binderPath);
                            dataAccessLayer.RollbackDoc(fileRoomGuid, _parameters.BinderGuid, workpaperGuid);
                        }
                        else
                        {
                            fileAccessLayer.FileDelete(elxPath);
                        }
                    }
                }

                // Runs even when the binder row is missing, so a stale backup record never
                // survives into the new sync.
                dataAccessLayer.DeleteBinderBackup(fileRoomGuid, _parameters.BinderGuid);
            }

            fileAccessLayer.DeleteDirectory(IO.Path.Combine(binderPath, "SyncBAK"), true);
        }

        /// <summary>
        /// The binder directory is created only for a side that lacks the binder; SyncBAK is always
        /// created, and ZipTemp only on the local side.
        /// </summary>
        private void InitBinderDirectory(bool local)
        {
            var fileAccessLayer = local ? _localFileAccessLayer : _remoteFileAccessLayer;
            var binderExists = local ? _localBinderExists : _remoteBinderExists;
            var binderPath = local ? _parameters.LocalBinderPath : _parameters.RemoteBinderPath;

            if (!binderExists) { fileAccessLayer.CreateDirectory(binderPath); }
            fileAccessLayer.CreateDirectory(IO.Path.Combine(binderPath, "SyncBAK"));
            // Temp directory for syncing zip files
            if (local) { fileAccessLayer.CreateDirectory(IO.Path.Combine(binderPath, "SyncBAK", "ZipTemp")); }
        }

        /// <summary>
        /// Skipped entirely when both sides share one admin layer, since there is nothing to push.
        /// Each listed table is prepared on both sides, wrapped in a Table with wired events and
        /// synced.
        /// </summary>
        private void SyncAdminInformation()
        {
            if (_localDataAccessLayer != _remoteDataAccessLayer)
            {

                // Up to three retries after the first try, so four passes at most; each retry
                // restarts from the first table in the list.
                const int maxRetries = 3;
                const int waitTimeMilliseconds = 100;

                var attempt = 0;
            
                while (true)
                {
                    try
                    {
                        foreach (string table in _adminTablesToSync)
                        {
                            UpdateStatus(Resources.SyncAdminTable + ": " + table);

                            var comparisonPattern = _patternFactory.CreateComparisonPattern(table);
                            var preservePattern = _patternFactory.CreatePreservePattern(table);
                            var subsetPattern = _patternFactory.CreateSubsetPattern(table);

                            var mainTable = table.Split(Constants.TableName.SubTableNameDelimiter, StringSplitOptions.RemoveEmptyEntries).First();
                            _localDataAccessLayer.PrepareAdminTableForSync(mainTable, null);
                            _remoteDataAccessLayer.PrepareAdminTableForSync(mainTable, null);

                            Table workpaperOperationTable = new Table(mainTable, comparisonPattern, preservePattern, preservePattern, subsetPattern, subsetPattern, _localDataAccessLayer, _remoteDataAccessLayer);
                            _eventWirer.WireEvents(workpaperOperationTable);

                            //Push making the local binder settings match the local binder
                            workpaperOperationTable.Sync(true, true, false, false);
                        }

                        break;
                    }
                    catch (SqlException exception)
                    {
                        // Only SqlExceptions carrying one of the three listed error numbers are
                        // retried; any other error, or a fourth such failure, is rethrown to
                        // Execute.
                        if (exception.Errors.Cast<SqlError>().Any(e => e.Number == 547 || e.Number == 2601 || e.Number == 2627) && attempt < maxRetries)
                        {
                            attempt++;
                            // The wait is 100 ms times Next(50), i.e. 0 to 4900 ms in steps of
                            // 100, e.g. Next returning 12 waits 1200 ms.
                            var random = new Random((int)DateTime.Now.Ticks);
                            Thread.Sleep(waitTimeMilliseconds * random.Next(50));
                            GaldalinTrace.WriteLine("*****Retrying Admin Sync*****");
                            continue;
                        }
                        throw;
                    }

                }
            }
        }

        /// <summary>
        /// Writes the remote file room guid into destcfr and stamps the current UTC time, so
        /// ValidateBinderMoveStatus on a later run sees the binder in transition toward this
        /// destination.
        /// </summary>
        protected virtual void PreSyncBinderInformation_MarkLocalBinderInTransition()
        {
            // Mark local binder as transitioning
            var localBinder = _localDataAccessLayer.GetBinder(_parameters.BinderGuid, _parameters.LocalFileRoomGuid);
            localBinder["destcfr"] = (Guid)_parameters.RemoteFileRoomGuid;
            localBinder["lastchangeddateDestCFR"] = DateTime.UtcNow;
            _localDataAccessLayer.SaveChanges("Binder", localBinder.Table);
        }

        /// <summary>
        /// Clears the destination before the copy: deletes the remote binder's trial balances,
        /// disconnects its KnowledgeCoach binder when linked, then deletes the binder from the
        /// remote admin database. Runs inside the transaction opened by SyncBinderInformation.
        /// </summary>
        protected virtual void PreSyncBinderInformation_DeleteDestinationBinder()
        {
            if (_removeFromTransitionOnly) { return; }

            if (_remoteBinderExists)
            {
                // If destination binder exists, get rid of it.
                // Get destination binder's trial balance guids and delete the trial balance data.
                foreach (TrialBalanceGuid remoteTrialBalanceGuid in _remoteBinDataAccessLayer.GetTrialBalanceGuids(_parameters.RemoteFileRoomGuid, _parameters.BinderGuid))
                {
                    // The false argument here contrasts with true when the local binder's trial
                    // balances are deleted after a successful move.
                    _tbSyncProcess.DeleteTrialBalance((string)remoteTrialBalanceGuid, false);
                }

                // If destination binder has been linked to KC, disconnect it
                _parameters.RemoteKnowledgeCoachBinderGuid = _remoteBinDataAccessLayer.GetKnowledgeCoachBinderGuid(_parameters.RemoteFileRoomGuid, _parameters.BinderGuid);
                // This overwrites the remote KnowledgeCoach guid set by Init; a binder with no
                // link yields a guid that is not valid and nothing is deleted.
                if (_parameters.RemoteKnowledgeCoachBinderGuid.IsValid) { _kcSyncProcess.DeleteBinder((Guid)_parameters.RemoteKnowledgeCoachBinderGuid, false); }
            }

            // Get rid of all the binder stuff in remote file room's engWMAdmin database.
            _remoteDataAccessLayer.DeleteBinder(_parameters.RemoteFileRoomGuid, _parameters.BinderGuid, true);
        }

        /// <summary>
        /// When a copy is needed, every database change runs in one transaction rolled back and
        /// rethrown on any error. Workpaper operations and post-processing run afterwards, even in
        /// the remove-from-transition-only case, and their errors become a failed status instead of
        /// propagating.
        /// </summary>
        private void SyncBinderInformation()
        {
            if (!_removeFromTransitionOnly)
            {
                //Begin a transaction so we can roll back if it fails. Also bypasses errors caused by several small operations
                try
                {
                    // Covers both admin layers, both bin layers and the KnowledgeCoach and trial
                    // balance processes, so a failure in the slow bin step also undoes the
                    // transition mark and the destination delete.
                    BeginTransaction();

                    PreSyncBinderInformation_MarkLocalBinderInTransition();

                    PreSyncBinderInformation_DeleteDestinationBinder();

                    // Mark sync in progress on the binder
                    _localDataAccessLayer.SetBinderSyncStarted(_parameters.LocalFileRoomGuid, _parameters.BinderGuid);
                    _remoteDataAccessLayer.SetBinderSyncStarted(_parameters.RemoteFileRoomGuid, _parameters.BinderGuid);

                    // Sync the binder itself from the local binder to the central file room.
                    SyncBinderAdminInformation();

                    SyncBinderBinInformation(); // This is the slow step.

                    CommitTransaction();
                }
                catch (Exception)
                {
                    RollbackTransaction();
                    throw;
                }
            }


            // Start the workpaper operations
            try
            {
                // Runs after the commit, so workpaper operations see the committed binder rows.
                _binderOperationController.Execute();
                PostExecute();
            }
            catch (Exception e)
            {
                UpdateStatusFailed(e);
            }
        }

        /// <summary>
        /// Begins, commits and rolls back in the same order; a remote layer that is the local
        /// instance is touched once.
        /// </summary>
        private void BeginTransaction()
        {
            _localDataAccessLayer.BeginTransaction();
            if (_remoteDataAccessLayer != _localDataAccessLayer) { _remoteDataAccessLayer.BeginTransaction(); }

            _localBinDataAccessLayer.BeginTransaction();
            if (_remoteBinDataAccessLayer != _localBinDataAccessLayer) { _remoteBinDataAccessLayer.BeginTransaction(); }

            _kcSyncProcess.BeginTransaction();
            _tbSyncProcess.BeginTransaction();
        }

        private void CommitTransaction()
        {
            _localDataAccessLayer.CommitTransaction();
            if (_remoteDataAccessLayer != _localDataAccessLayer) { _remoteDataAccessLayer.CommitTransaction(); }

            _localBinDataAccessLayer.CommitTransaction();
            if (_remoteBinDataAccessLayer != _localBinDataAccessLayer) { _remoteBinDataAccessLayer.CommitTransaction(); }

            _kcSyncProcess.CommitTransaction();
            _tbSyncProcess.CommitTransaction();
        }

        private void RollbackTransaction()
        {
            _localDataAccessLayer.RollbackTransaction();
            if (_remoteDataAccessLayer != _localDataAccessLayer) { _remoteDataAccessLayer.RollbackTransaction(); }

            _localBinDataAccessLayer.RollbackTransaction();
            if (_remoteBinDataAccessLayer != _localBinDataAccessLayer) { _remoteBinDataAccessLayer.RollbackTransaction(); }

            _kcSyncProcess.RollbackTransaction();
            _tbSyncProcess.RollbackTransaction();
        }

        /// <summary>
        /// Binder tables always sync; shared assignment and client tables only when the admin
        /// layers differ, after preparing assignment tables for the binder and client tables for
        /// its client. Post-sync flag and client updates follow in both cases.
        /// </summary>
        private void SyncBinderAdminInformation()
        {
            // Sync binder from the local file room
            SyncTables(_binderAdminTablesToSync, _localDataAccessLayer, _remoteDataAccessLayer);

            if (_localDataAccessLayer != _remoteDataAccessLayer) // MergeRoom and MoveRoom
            {
                _localDataAccessLayer.PrepareBinderAssignmentTablesForSync(_parameters.BinderGuid);
                _remoteDataAccessLayer.PrepareBinderAssignmentTablesForSync(_parameters.BinderGuid);

                foreach (string table in _clientAdminTablesToPrepareForSync)
                {
                    _localDataAccessLayer.PrepareAdminTableForSync(table, _parameters.ClientGuid);
                    _remoteDataAccessLayer.PrepareAdminTableForSync(table, _parameters.ClientGuid);
                }

                SyncTables(_sharedBinderAdminTablesToSync, _localDataAccessLayer, _remoteDataAccessLayer);
            }

            PostSyncBinderAdminInformation_Binder();
            PostSyncBinderAdminInformation_Client();
        }

        /// <summary>
        /// Sets post-sync flags on both sides and marks the remote binder as not deleted. A binder
        /// new to the remote side also gets its rows created in the remote bin database.
        /// </summary>
        protected virtual void PostSyncBinderAdminInformation_Binder()
        {
            _localDataAccessLayer.SetBinderPostSyncFlags(_parameters.LocalFileRoomGuid, _parameters.BinderGuid);
            _remoteDataAccessLayer.SetBinderPostSyncFlags(_parameters.RemoteFileRoomGuid, _parameters.BinderGuid);

            _remoteDataAccessLayer.UpdateBinderDeleted(_parameters.RemoteFileRoomGuid, _parameters.BinderGuid, false);

            if (!_remoteBinderExists)
            {
                // Have to do this manually since this is the first time it's being pushed to the remote FR
                _remoteDataAccessLayer.InsertBinBinder(_parameters.RemoteFileRoomGuid, _parameters.BinderGuid, _remoteBinDataAccessLayer);
                _remoteBinDataAccessLayer.InsertBinder(_parameters.RemoteFileRoomGuid, _parameters.BinderGuid);
            }
        }

        /// <summary>
        /// Both file rooms are updated with the client guid read during validation, which can be
        /// Guid.Empty when neither binder row yielded one.
        /// </summary>
        private void PostSyncBinderAdminInformation_Client()
        {
            // Make sure the FR is aware that it should has its client.
            // Extra code used when doing MoveBinder operations (move binder to an FR that has 0 clientguid)
            _localDataAccessLayer.UpdateFileRoomClient(_parameters.LocalFileRoomGuid, _parameters.ClientGuid);
            _remoteDataAccessLayer.UpdateFileRoomClient(_parameters.RemoteFileRoomGuid, _parameters.ClientGuid);
        }

        /// <summary>
        /// The temp table of selected workpapers must exist before the bin tables sync and is
        /// dropped after the central file room is set.
        /// </summary>
        protected virtual void SyncBinderBinInformation()
        {
            // Pull the workpapers to sync into a temp table in the database that is hosting the .bin databases
            CreateSelectedWorkpapersTempTable(_parameters.SelectedWorkpapers);

            // Sync files on local .bin file that do not exist on the destination .bin (including Tabs, TabNotes, etc. for both Directions).
            // Copy the Workpaper .elx files over from the source to the destination.
            // Insert missing Tabs, TabNotes, Docs, DocHists, etc. on the destination .bin(for each direction)
            SyncTables(_binderBinTablesToSync, _localBinDataAccessLayer, _remoteBinDataAccessLayer);

            // Set binder's central file room as the destination file room
            _remoteBinDataAccessLayer.SetBinderCentralFileroom(_parameters.RemoteFileRoomGuid, _parameters.BinderGuid, _parameters.RemoteFileRoomGuid);

            // Get rid of the temporary table we created.
            DropSelectedWorkpapersTempTable();
        }

        /// <summary>
        /// Syncs each named table in order between the two layers given, with identifier and
        /// comparison patterns per table and preserve and subset patterns built separately for each
        /// file room guid. An empty list does nothing.
        /// </summary>
        protected void SyncTables(List<string> tables, IDataAccessLayer localDataAccessLayer, IDataAccessLayer remoteDataAccessLayer)
        {

            // Go through all the tables one at a time.
            // Assume: Grids on destination tab view have the same column names and
            // # and order of columns as grids on source tab view.
            foreach (string table in tables)
            {
                UpdateStatus(Resources.SyncBinderTable + ": " + table);
                // For the current table, create:
                // - An identifier pattern to determine which columns
                //     comprise the table's identifying key
                var identifierPattern = _patternFactory.CreateIdentifierPattern(table);

                // - A comparison pattern to determine which columns to
                //     compare when comparing corresponding records in the
                //         two tables for non-key columns
                var comparisonPattern = _patternFactory.CreateComparisonPattern(table);

                // - A preserve pattern to specify which records are safe to
                // remove from the table when the local and remote
                // are compared
                var localPreservePattern = _patternFactory.CreatePreservePattern(table, _parameters.LocalFileRoomGuid);
                var remotePreservePattern = _patternFactory.CreatePreservePattern(table, _parameters.RemoteFileRoomGuid);

                // - A subset pattern to specify subset of the table
                // to use in the sync process
                var localSubsetPattern = _patternFactory.CreateSubsetPattern(table, _parameters.LocalFileRoomGuid);
                var remoteSubsetPattern = _patternFactory.CreateSubsetPattern(table, _parameters.RemoteFileRoomGuid);

                // A table entry with a sub-table suffix is synced under its main table name while
                // its patterns are built from the full entry.
                var mainTable = table.Split(Galdalin.Engagement.BL.Features.Sync.Constants.TableName.SubTableNameDelimiter, StringSplitOptions.RemoveEmptyEntries).First();
                Table workpaperOperationTable = new Table(mainTable, identifierPattern, comparisonPattern, localPreservePattern, remotePreservePattern, localSubsetPattern, remoteSubsetPattern, localDataAccessLayer, remoteDataAccessLayer);
                _eventWirer.WireEvents(workpaperOperationTable);

                //Push making the local binder settings match the local binder
                workpaperOperationTable.Sync(true, true, false, false);
            }
        }

        /// <summary>
        /// Returns this binder's Doc rows (column did only) from the chosen bin layer, or an empty
        /// table when the layer returns null.
        /// </summary>
        private DataTable GetAllWorkpapers(bool local)
        {
            var dataAccessLayer = local ? _localBinDataAccessLayer : _remoteBinDataAccessLayer;
            var subsetPattern = new SubsetPattern();
            subsetPattern.AddColumnValue("bid", (Guid)_parameters.BinderGuid);
            // Falling back to an empty DataTable lets callers iterate Rows without a null check.
            return dataAccessLayer.GetData("Doc", subsetPattern, null, new List<string> { "did" }) ?? new DataTable();
        }

        /// <summary>
        /// Creates the temp table on the remote bin layer only when it is a separate instance.
        /// </summary>
        protected void CreateSelectedWorkpapersTempTable(List<WorkpaperGuid> workpaperGuids)
        {
            _localBinDataAccessLayer.CreateSelectedWorkpapersTempTable(workpaperGuids);
            if (_remoteBinDataAccessLayer != _localBinDataAccessLayer) { _remoteBinDataAccessLayer.CreateSelectedWorkpapersTempTable(workpaperGuids); }
        }

        protected void DropSelectedWorkpapersTempTable()
        {
            _localBinDataAccessLayer.DropSelectedWorkpapersTempTable();
            if (_remoteBinDataAccessLayer != _localBinDataAccessLayer) { _remoteBinDataAccessLayer.DropSelectedWorkpapersTempTable(); }
        }

        /// <summary>
        /// Order matters: the binder is finalised before cleanup deletes the local binder
        /// directory, and the final status comes last.
        /// </summary>
        private void PostExecute()
        {
            PostExecute_Binder();

            PostExecute_Cleanup();

            UpdateStatusFinished();
        }

        /// <summary>
        /// Only when every workpaper operation and the KnowledgeCoach operation neither failed nor
        /// stopped does this finalise the remote binder row and delete the local binder; otherwise
        /// both sides are left as they are.
        /// </summary>
        protected virtual void PostExecute_Binder()
        {
            // If all operations succeeded, push central file room changes to remote file room
            if (!_binderOperationController.WorkpaperOperationControllers.Any(woc => woc.IsFailed || woc.IsStopped) && !_binderOperationController.KnowledgeCoachWorkpaperOperationController.IsFailed && !_binderOperationController.KnowledgeCoachWorkpaperOperationController.IsStopped)
            {
                if (!_removeFromTransitionOnly)
                {
                    //Remote
                    var remoteBinder = _remoteDataAccessLayer.GetBinder(_parameters.BinderGuid, _parameters.RemoteFileRoomGuid);
                    var remoteDbFlag = (short)remoteBinder["dbflag"];
                    // Clears bit 0x100 and keeps the others, e.g. 0x0105 becomes 0x0005; the
                    // result is an int stored back into the row.
                    remoteBinder["dbflag"] = remoteDbFlag & ~0x100;
                    remoteBinder["cfrid"] = (Guid)_parameters.RemoteFileRoomGuid;
                    remoteBinder["destcfr"] = Guid.Empty; // Make sure destCFR is empty again!
                    // Adding one second means a later run, which drops milliseconds, sees this
                    // remote date as later than a local date equal to the old value.
                    remoteBinder["lastchangeddatedestcfr"] = ((DateTime)remoteBinder["lastchangeddatedestcfr"]).AddSeconds(1);
                    _remoteDataAccessLayer.SaveChanges("Binder", remoteBinder.Table);
                }

                // Delete source binder's trial balance guids and delete the trial balance data.
                PostExecute_Binder_DeleteLocalBinder();
            }
        }

        /// <summary>
        /// Deletes the local binder's trial balances, its KnowledgeCoach binder when valid and its
        /// admin rows inside its own transaction, then runs a Binder table sync limited to this
        /// bid. Any error rolls back every store and is rethrown to SyncBinderInformation, which
        /// reports it as failed.
        /// </summary>
        private void PostExecute_Binder_DeleteLocalBinder()
        {
            try
            {
                BeginTransaction();

                foreach (TrialBalanceGuid localTrialBalanceGuid in _localBinDataAccessLayer.GetTrialBalanceGuids(_parameters.LocalFileRoomGuid, _parameters.BinderGuid))
                {
                    _tbSyncProcess.DeleteTrialBalance((string)localTrialBalanceGuid, true);
                }

                if (_parameters.LocalKnowledgeCoachBinderGuid.IsValid) { _kcSyncProcess.DeleteBinder((Guid)_parameters.LocalKnowledgeCoachBinderGuid, true); }

                _localDataAccessLayer.DeleteBinder(_parameters.LocalFileRoomGuid, _parameters.BinderGuid, true);

                var identifierPattern = _patternFactory.CreateIdentifierPattern("Binder");
                // The None comparison and preserve patterns mean no non-key columns are compared
                // and no rows are treated as protected during this sync.
                var comparisonPattern = new ComparisonPatternNone();
                var preservePattern = new PreservePatternNone();
                var subsetPattern = new SubsetPattern();
                subsetPattern.AddColumnValue("bid", (Guid)_parameters.BinderGuid);
                var table = new Table("Binder", identifierPattern, comparisonPattern, preservePattern, preservePattern, subsetPattern, subsetPattern, _localDataAccessLayer, _remoteDataAccessLayer);
                table.Sync(true, false, false, false);
                CommitTransaction();
            }
            catch (Exception)
            {
                RollbackTransaction();
                throw;
            }
        }

        /// <summary>
        /// Queues deletion of the whole local binder directory and of the remote SyncBAK directory
        /// on their file operation queues, then blocks until both report Completed. IgnoreFailure
        /// is set on both.
        /// </summary>
        protected virtual void PostExecute_Cleanup()
        {
            UpdateStatus(96, "Removing temporary files");

            // Ensure that deleting the binder and syncback directories happens on the right FR machines
            // If we move the binder from local FR A to remote FR B and the program is running on C
            // We need to have binder A to handle it's own deletion and B to handle deleting syncback
            // Files can't be handled on remote machines, so initiate the deletion on the machine that is the files source to tell it to delete on its destination machine.
            // We want to wait until the workpaper operations are done first though.

            _cleanupFinished = new ManualResetEvent(false);

            // Each operation is paired with the queue for the machine that owns its files: local
            // deletes on the local queue, remote SyncBAK on the remote queue.
            _cleanUpOperations = new List<(IOperation, IOperationQueue)>
            {
                (new FileDeleteDirectoryOperation
                    {
                        Directory = _parameters.LocalBinderPath,
                        Recursive = true,
                        IgnoreFailure = true
                    }, _binderOperationController.LocalFileOperationQueue),
                (new FileDeleteDirectoryOperation
                    {
                        Directory = IO.Path.Combine(_parameters.RemoteBinderPath, "SyncBAK"),
                        Recursive = true,
                        IgnoreFailure = true
                    }, _binderOperationController.RemoteFileOperationQueue)
            };

            foreach (var (fileDeleteDirectoryOperation, fileOperationQueue) in _cleanUpOperations)
            {
                // The handler is attached before queuing so a quick completion is not missed.
                fileDeleteDirectoryOperation.Completed += PostExecute_CleanupOperationCompleted;
                fileOperationQueue.Queue(fileDeleteDirectoryOperation, true);
            }

            _cleanupFinished.WaitOne();
            // Disposing under the lock ensures the completion handler cannot call Set on a
            // disposed event; afterwards it sees null and does nothing.
            lock (_cleanUpOperations)
            {
                _cleanupFinished.Dispose();
                _cleanupFinished = null;
            }
        }

        /// <summary>
        /// Called as each cleanup operation completes; signals PostExecute_Cleanup only when all
        /// operations in the list have status Completed, e.g. the first of two completing does
        /// nothing and the second sets the event.
        /// </summary>
        protected void PostExecute_CleanupOperationCompleted(object sender, EventArgs eventArgs)
        {
            lock (_cleanUpOperations)
            {
                if (_cleanupFinished != null)
                {
                    if (_cleanUpOperations.All(cuo => cuo.Item1.Status == OperationStatus.Completed))
                    {
                        _cleanupFinished.Set();
                    }
                }
            }
        }
    }
    #endregion
}
