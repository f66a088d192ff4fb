/*
 * Synchronizes one binder between a local and a remote file room, together with the admin tables
 * it depends on and its KnowledgeCoach and TrialBalance data. Execute drives the run: it resets
 * the status, connects all four data sources, validates both sides, then runs Init and the admin
 * and binder sync steps. Validation does more than check: it fills _parameters with file room
 * paths, staff, names, and the client and central file room guids that later steps read. A run can
 * be ended early by a SyncCancelledException, or by a SyncRestartException that Execute passes up
 * to its caller. Progress and outcome go to _statusSink, and Dispose releases every data layer,
 * lock and sub-process the instance holds.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Galdalin.CommonLibrary;
using Galdalin.Engagement.BL.Features.FileAccess;
using Galdalin.Engagement.BL.Features.Sync.Binder.Events;
using Galdalin.Engagement.BL.Features.Sync.Binder.Exceptions;
using Galdalin.Engagement.BL.Features.Sync.Binder.Operations;
using Galdalin.Engagement.BL.Features.Sync.Binder.Patterns;
using Galdalin.Engagement.BL.Features.Sync.DataAccessLayer;
using Galdalin.Engagement.BL.Features.Sync.Events;
using Galdalin.Engagement.BL.Features.Sync.Operations;
using Galdalin.Engagement.BL.Features.Sync.Validation;
using Galdalin.Engagement.Data.DataAccessLayers;
using Galdalin.Engagement.Infrastructure;
using Galdalin.Engagement.Infrastructure.Guids;
using Galdalin.Engagement.Services;
using Galdalin.KnowledgeCoach.Sync;
using Galdalin.TrialBalance.BL.BusinessLogic;
using Galdalin.TrialBalance.Services;
using Galdalin.TrialBalance.Sync;
using PostSharp.Aspects.Advices;
using Galdalin.CommonLibrary.Exceptions;
using Newtonsoft.Json;

namespace Galdalin.Engagement.BL.Features.Sync.Binder
{
    /// <summary>
    ///     Each Process SYNCs a single Binder.
    ///     Each Binder contains multiple Workpapers and multiple Tabs (DocTab).
    ///     Each Tab (DocTab) contains one Workpaper and may contain Prior Versions of that Workpaper.
    ///     Each Workpaper may contain MarkUps
    /// </summary>
    public partial class Process : IDisposable
    {
        /// <summary>
        /// Not readonly because Dispose clears it; both constructors hand it the same bulk
        /// workpaper locks this instance owns.
        /// </summary>
        protected IBinderOperationController _binderOperationController;
        private readonly IConflictHandler _conflictHandler;
        protected readonly Parameters _parameters;
        private readonly IProcessContainer _processContainer;

        protected readonly Events.IEventFactory _eventFactory;
        private readonly IEventWirer _eventWirer;
        protected readonly IPatternFactory _patternFactory;
        protected readonly IStatusSink _statusSink;

        /// <summary>
        /// Admin tables synchronized independent of any one binder; entries with a colon suffix are
        /// kept exactly as written.
        /// </summary>
        protected readonly List<string> _adminTablesToSync = new List<string>
            {"CFR", "CFRServer", "CFRServer:MainFlag", "ClientGroup", "GlobalOption", "LU_BinderType",
                "LU_CustomBinderStatus", "LU_LicenseType", "LU_RightsGroup", "Staff", "Staff_RightsGroup", "Team",
                "TipOfTheDay", "License", "LFR", "StaffPhone", "StaffInfoHistory", "Staff_Team"};
        protected readonly List<string> _binderAdminTablesToSync = new List<string>
            {"Binder", "Binder:DCDR", "Binder:DestCfr", "BinderHist", "Prior"};

        /// <summary>
        /// The six client tables here also appear in _clientAdminTablesToPrepareForSync, so they
        /// belong to both the preparation pass and the shared binder pass.
        /// </summary>
        protected readonly List<string> _sharedBinderAdminTablesToSync = new List<string>
            {
                "Binder_Team", "Binder_Staff_Assigned", "Binder_Staff_AltRightsGroup", "Binder_Staff_SignOff",
                "Client", "ClientAddress", "ClientPhone", "ClientContact", "ClientContactPhone", "Client_ClientGroup"
            };

        // These tables will be synchronized before the binders are synchronized
        protected readonly List<string> _clientAdminTablesToPrepareForSync = new List<string>
            {"Client", "ClientAddress", "ClientPhone", "ClientContact", "ClientContactPhone", "Client_ClientGroup"};

        /// <summary>
        /// Per-binder tables held in the binder's bin database rather than the admin database.
        /// </summary>
        protected readonly List<string> _binderBinTablesToSync = new List<string>
            {"Tab", "TabNote", "TabNoteTo", "DocHist", "DocNote", "NoteTo", "DocSignOff"};

        protected readonly IValidation _validation;
        /// <summary>
        /// Created once per Process and passed to the controller in the constructor, so this
        /// instance and its operation controller lock against the same objects.
        /// </summary>
        private readonly ResourceLock _localBulkWorkpaperLock = new ResourceLock();
        private readonly ResourceLock _remoteBulkWorkpaperLock = new ResourceLock();
        /// <summary>
        /// Set by ValidateBinder; either flag may be false, but ValidateBinder rejects the case
        /// where both are.
        /// </summary>
        protected bool _localBinderExists;

        /// <summary>
        /// Disposed and nulled by Dispose when set.
        /// </summary>
        protected ResourceLock _localBinderLock;
        protected bool _localFinalized;
        protected double _localFinalizeVersion;
        protected IFileAccessLayer _localFileAccessLayer;

        protected IWmAdminDataAccessLayer _localDataAccessLayer;
        protected IWmBinDataAccessLayer _localBinDataAccessLayer;
        protected bool _remoteBinderExists;

        private ResourceLock _remoteBinderLock;
        protected bool _remoteFinalized;
        protected double _remoteFinalizeVersion;
        protected IFileAccessLayer _remoteFileAccessLayer;

        protected IWmAdminDataAccessLayer _remoteDataAccessLayer;
        protected IWmBinDataAccessLayer _remoteBinDataAccessLayer;
        private List<(IOperation Operation, IOperationQueue Queue)> _cleanUpOperations;
        private ManualResetEvent _cleanupFinished;
        protected Galdalin.KnowledgeCoach.Sync.SyncProcess _kcSyncProcess;
        protected Galdalin.TrialBalance.Sync.SyncProcess _tbSyncProcess;
        /// <summary>
        /// Read by UpdateStatusFinished, where a stop outranks every other outcome.
        /// </summary>
        private bool _stopStarted;
        /// <summary>
        /// Cleared before a restart is thrown after a binder move.
        /// </summary>
        protected bool _writeLog = true;

        /// <summary>
        /// Convenience constructor that builds the default BinderOperationController from the queue
        /// container, a new WorkpaperOperationControllerFactory, the parameters and the status
        /// sink.
        /// </summary>
        public Process(IWmAdminDataAccessLayer localDataAccessLayer, IWmAdminDataAccessLayer remoteDataAccessLayer,
            Galdalin.KnowledgeCoach.Sync.SyncProcess kcSyncProcess, Galdalin.TrialBalance.Sync.SyncProcess tbSyncProcess,
            IFileAccessLayer localFileAccessLayer, IFileAccessLayer remoteFileAccessLayer,
            IValidation validation,
            IPatternFactory patternFactory, Events.IEventFactory eventFactory, IEventWirer eventWirer,
            IOperationQueueContainer operationQueueContainer,
            IStatusSink statusSink, IConflictHandler conflictHandler, Parameters parameters,
            IProcessContainer processContainer)
            : this(localDataAccessLayer, remoteDataAccessLayer, kcSyncProcess, tbSyncProcess, 
                localFileAccessLayer, remoteFileAccessLayer, validation, patternFactory, eventFactory, eventWirer,
                new BinderOperationController(operationQueueContainer,
                    new WorkpaperOperationControllerFactory(), parameters, statusSink),
                statusSink, conflictHandler, parameters, processContainer)
        {
        }

        /// <summary>
        /// Stores every dependency without connecting anything; connections are opened only in
        /// Execute.
        /// </summary>
        public Process(
            IWmAdminDataAccessLayer localDataAccessLayer, IWmAdminDataAccessLayer remoteDataAccessLayer,
            Galdalin.KnowledgeCoach.Sync.SyncProcess kcSyncProcess,
            Galdalin.TrialBalance.Sync.SyncProcess tbSyncProcess, IFileAccessLayer localFileAccessLayer, IFileAccessLayer remoteFileAccessLayer,
            IValidation validation,
            IPatternFactory patternFactory,
            Events.IEventFactory eventFactory, IEventWirer eventWirer,
            IBinderOperationController binderOperationController,
            IStatusSink statusSink,
            IConflictHandler conflictHandler, Parameters parameters, IProcessContainer processContainer)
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
            _conflictHandler = conflictHandler;
            _parameters = parameters;
            _processContainer = processContainer;

            // These assignments must follow storing the controller, since they are made on that
            // same instance.
            _binderOperationController.LocalBulkWorkpaperLock = _localBulkWorkpaperLock;
            _binderOperationController.RemoteBulkWorkpaperLock = _remoteBulkWorkpaperLock;
        }

        /// <summary>
        /// Releases each resource once and nulls its field, so a second call finds only nulls and
        /// does nothing.
        /// </summary>
        [AspectLogger]
        public virtual void Dispose()
        {
            if (_remoteDataAccessLayer != null)
            {
                // Local and remote admin layers can be the same instance; the remote is then only
                // dropped here and disposed once through the local field below.
                if (_remoteDataAccessLayer != _localDataAccessLayer)
                    _remoteDataAccessLayer.Dispose();
                _remoteDataAccessLayer = null;
            }

            if (_localDataAccessLayer != null)
            {
                _localDataAccessLayer.Dispose();
                _localDataAccessLayer = null;
            }

            if (_remoteBinDataAccessLayer != null)
            {
                // Same single-dispose rule for the bin layers when local and remote share one
                // object.
                if (_remoteBinDataAccessLayer != _localBinDataAccessLayer)
                    _remoteBinDataAccessLayer.Dispose();
                _remoteBinDataAccessLayer = null;
            }

            if (_localBinDataAccessLayer != null)
            {
                _localBinDataAccessLayer.Dispose();
                _localBinDataAccessLayer = null;
            }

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

            // The controller is disposed but the bulk locks it was given are not disposed here.
            if (_binderOperationController != null)
            {
                _binderOperationController.Dispose();
                _binderOperationController = null;
            }

            // The binder locks are disposed last, after the controller that was working under
            // them.
            if (_localBinderLock != null)
            {
                _localBinderLock.Dispose();
                _localBinderLock = null;
            }
            
            if (_remoteBinderLock != null)
            {
                _remoteBinderLock.Dispose();
                _remoteBinderLock = null;
            }
        }

        /// <summary>
        /// Connections must be open before Validate, because validation queries both admin layers,
        /// and Validate must precede Init, since it fills the parameters that later steps rely on.
        /// </summary>
        [AspectLogger(AspectLoggerOptions = AspectLoggerOptions.IncludeReturnValue)]
        public void Execute()
        {
            _parameters.TraceParameters();
            try
            {
                UpdateStatus(0);

                _localDataAccessLayer.Connect();
                _remoteDataAccessLayer.Connect();
                _kcSyncProcess.Connect();
                _tbSyncProcess.Connect();

                Validate();
                Init();

                SyncAdminInformation();

                SyncBinderInformation();
            }
            catch (DisplayableException displayableException)
            {
                // The user sees the message first; the status then shows Failure, and the binder
                // guid is dropped from the process container so the binder can be synced again.
                displayableException.DisplayErrorMessage();
                UpdateStatusFailed(displayableException);
                _processContainer.Remove(_parameters.BinderGuid);
            }
            catch (SyncRestartException)
            {
                // Rethrown with no status change and no container removal, so the caller can rerun
                // the sync; ValidateBinderMoveStatus has already pointed _parameters at the
                // binder's new file room.
                throw;
            }
            catch (Exception e)
            {
                // Any other error is logged, mapped by UpdateStatusFailed to Cancelled, Warning or
                // Failure, and the process is removed from the container.
                PostExecute_WriteLog(e);
                UpdateStatusFailed(e);
                _processContainer.Remove(_parameters.BinderGuid);
            }
        }

        /// <summary>
        /// A value of 0 marks a fresh start: time remaining becomes -1 and the description is
        /// cleared; other values change only the percentage and keep the current description.
        /// </summary>
        protected void UpdateStatus(int percentComplete)
        {
            if (percentComplete == 0)
            {
                _statusSink.TimeRemaining = -1;
                _statusSink.Description = string.Empty;
            }

            _statusSink.PercentComplete = percentComplete;
            _statusSink.Status = Status.Working;
            _statusSink.UpdateStatus();
        }

        /// <summary>
        /// Changes only the description and leaves percentage and time remaining as they were.
        /// </summary>
        protected void UpdateStatus(string description)
        {
            _statusSink.Description = description;
            _statusSink.Status = Status.Working;
            _statusSink.UpdateStatus();
        }

        /// <summary>
        /// At 0 this resets time remaining but, unlike the single-argument form, sets the given
        /// description instead of clearing it.
        /// </summary>
        protected void UpdateStatus(int percentComplete, string description)
        {
            if (percentComplete == 0) _statusSink.TimeRemaining = -1;
            _statusSink.PercentComplete = percentComplete;
            _statusSink.Description = description;
            _statusSink.Status = Status.Working;
            _statusSink.UpdateStatus();
        }

        /// <summary>
        /// Outcomes are checked in a fixed order and the first match wins: stopped, then partially
        /// failed, then skipped conflicts, then any conflict, then success. For example, a run with
        /// one conflict resolved as Skip and one resolved another way reports the
        /// skipped-workpapers warning, because the Skip test comes first.
        /// </summary>
        private void UpdateStatusFinished()
        {
            _statusSink.PercentComplete = 100;
            _statusSink.TimeRemaining = 0;

            if (_stopStarted)
            {
                _statusSink.Status = Status.Stopped;
                _statusSink.Description = Resources.SyncStopped;
            }
            else if (_binderOperationController.WorkpaperOperationControllers.Any(woc => woc.IsFailed || woc.IsStopped) || 
                     _binderOperationController.KnowledgeCoachWorkpaperOperationController.IsFailed)
            {
                _statusSink.Status = Status.PartiallyFailed;
                _statusSink.Description = "Partially Failed";
            }
            else if (_parameters.ConflictDocResults.Any(c => c.Result == (int)Sync.Constants.ConflictResult.Skip))
            {
                _statusSink.Status = Status.WarningAck;
                _statusSink.Description = Resources.SyncCompletedWithWorkpapersSkipped;
            }
            else if (_parameters.ConflictDocResults.Any())
            {
                _statusSink.Status = Status.WarningAck;
                _statusSink.Description = Resources.SyncCompletedWithConflicts;
            }
            else
            {
                _statusSink.Status = Status.Finished;
                _statusSink.Description = Resources.SyncCompletedSuccessfully;
            }

            _statusSink.UpdateStatus();
        }

        /// <summary>
        /// In-use exceptions for a binder, workpaper or trial balance become a Warning with their
        /// own message; anything not matched by the first two checks is a Failure whose message
        /// wraps the exception text and points to the sync history log.
        /// </summary>
        protected virtual void UpdateStatusFailed(Exception e)
        {
            _statusSink.PercentComplete = 100;
            _statusSink.TimeRemaining = 0;
            if (e is SyncCancelledException)
            {
                _statusSink.Status = Status.Cancelled;
                _statusSink.Description = e.Message;
            }
            else if (e is SyncBinderInUseException || e is SyncWorkpaperInUseException ||
                     e is SyncTrialBalanceInUseException)
            {
                _statusSink.Status = Status.Warning;
                _statusSink.Description = e.Message;
            }
            else
            {
                _statusSink.Status = Status.Failure;
                _statusSink.Description = Resources.SyncBinderFailed + " (" + e.Message + ") " +
                                          Resources.SelectViewDetailsForSyncHistoryLog;
            }

            _statusSink.UpdateStatus();
        }

        /// <summary>
        /// Order matters: ValidateFileRoom fills the local and remote file room fields of
        /// _parameters, and ValidateBinder, which runs last, looks binders up by the file room
        /// guids in _parameters.
        /// </summary>
        [AspectLogger]
        protected virtual void Validate()
        {
            // The application version is checked against the remote side's computer name.
            _validation.ValidateApplicationVersion(_remoteDataAccessLayer.ComputerName);
            _validation.ValidateDatabaseVersion(_localDataAccessLayer);
            _validation.ValidateDatabaseVersion(_remoteDataAccessLayer);
            _validation.ValidateDatabaseProduct(_localDataAccessLayer, _remoteDataAccessLayer);
            _validation.ValidateFirm(_localDataAccessLayer, _remoteDataAccessLayer, false);
            ValidateFileRoom(true);
            ValidateFileRoom(false);
            ValidateBinder();
        }

        /// <summary>
        /// The flag selects which admin layer and which file room guid are used, and which half of
        /// _parameters is filled.
        /// </summary>
        [AspectLogger]
        protected virtual void ValidateFileRoom(bool local)
        {
            var fileAccess = local ? _localDataAccessLayer : _remoteDataAccessLayer;
            var fileRoomGuid = local ? _parameters.LocalFileRoomGuid : _parameters.RemoteFileRoomGuid;
            var fileRoom = fileAccess.GetFileRoom(fileRoomGuid);

            // A missing file room cancels the sync, with a message chosen by whether this layer is
            // a local file room.
            if (fileRoom == null)
                throw new SyncCancelledException(fileAccess.IsLocalFileRoom
                    ? Resources.LocalFileRoomDisabled
                    : Resources.FullSyncRequiredNoCfr);

            // Only a central file room can be offline; its name goes into the cancellation
            // message.
            if (fileAccess.IsCentralFileRoom && fileAccess.IsCentralFileRoomOffline(fileRoom))
                throw new SyncCancelledException(string.Format(Resources.BinderSyncDisabledCfrIsOffline,
                    fileRoom["cfrname"]));

            if (local)
            {
                _parameters.LocalFileRoomPath = fileAccess.GetFileRoomPath(fileRoom);
                // Only local file rooms carry an owning staff member; a central file room yields
                // Guid.Empty.
                _parameters.LocalStaffGuid = (StaffGuid) (fileAccess.IsLocalFileRoom
                    ? (Guid) fileRoom["staffguid"]
                    : Guid.Empty);
                _parameters.LocalIsLocalFileRoom = fileAccess.IsLocalFileRoom;
                _parameters.LocalStaffName = fileAccess.IsLocalFileRoom
                    ? fileAccess.GetStaffName(_parameters.LocalStaffGuid)
                    : string.Empty;
                // For a local file room owned by staff S on computer "ws01" the name becomes "S on
                // (WS01)"; for a central room it is the cfrname column.
                _parameters.LocalFileRoomName = fileAccess.IsLocalFileRoom
                    ? _parameters.LocalStaffName + " on (" + _parameters.LocalComputerName.ToUpper() + ")"
                    : fileRoom["cfrname"].ToString();
            }
            else
            {
                _parameters.RemoteFileRoomPath = fileAccess.GetFileRoomPath(fileRoom);
                _parameters.RemoteStaffGuid = (StaffGuid) (fileAccess.IsLocalFileRoom
                    ? (Guid) fileRoom["staffguid"]
                    : Guid.Empty);
                _parameters.RemoteIsLocalFileRoom = fileAccess.IsLocalFileRoom;
                // The && makes this false for a central room without reading ShareLfrFlag.
                _parameters.RemoteIsShared = fileAccess.IsLocalFileRoom && (bool) fileRoom["ShareLfrFlag"];
                _parameters.RemoteStaffName = fileAccess.IsLocalFileRoom
                    ? fileAccess.GetStaffName(_parameters.RemoteStaffGuid)
                    : string.Empty;
                _parameters.RemoteFileRoomName = fileAccess.IsLocalFileRoom
                    ? _parameters.RemoteStaffName + " on (" + _parameters.RemoteComputerName.ToUpper() + ")"
                    : fileRoom["cfrname"].ToString();
                // The remote name, staff-based or central, is pushed to the status display at
                // once, so the user sees which file room is being synced.
                _statusSink.CentralFileRoomName = _parameters.RemoteFileRoomName;
                _statusSink.UpdateStatus();
            }
        }

        /// <summary>
        /// Loads the binder row from both sides; either row may be null, and the existence flags
        /// record which.
        /// </summary>
        [AspectLogger(AspectLoggerOptions = AspectLoggerOptions.IncludeReturnValue)]
        protected virtual void ValidateBinder()
        {
            var localBinder = _localDataAccessLayer.GetBinder(_parameters.BinderGuid, _parameters.LocalFileRoomGuid);
            var remoteBinder = _remoteDataAccessLayer.GetBinder(_parameters.BinderGuid, _parameters.RemoteFileRoomGuid);

            _localBinderExists = localBinder != null;
            _remoteBinderExists = remoteBinder != null;

            if (!_localBinderExists && !_remoteBinderExists)
            {
                // A binder missing on both sides is shown to the user through Execute's
                // DisplayableException handler.
                throw new DisplayableException(Resources.BinderDoesntExist);
            }

            // The local row's value wins and the remote row is the fallback; if the binder exists
            // only remotely with client X, ClientGuid becomes X, and Guid.Empty is used only when
            // neither value is present.
            _parameters.ClientGuid =
                (ClientGuid) ((Guid?) localBinder?["clnt"] ?? (Guid?) remoteBinder?["clnt"] ?? Guid.Empty);
            _parameters.CentralFileRoomGuid =
                (FileRoomGuid) ((Guid?) localBinder?["cfrid"] ?? (Guid?) remoteBinder?["cfrid"] ?? Guid.Empty);

            // The move check runs first because it may abort with a restart against a different
            // remote file room, making the archive and finalization checks moot.
            ValidateBinderMoveStatus(remoteBinder);

            ValidateBinderArchiveStatus(localBinder, remoteBinder);

            ValidateBinderFinalizationStatus(localBinder, remoteBinder);
        }

        /// <summary>
        /// Receives the remote row, which may be null when the binder exists only locally;
        /// IsBinderMoved also reports the binder's new remote file room.
        /// </summary>
        [AspectLogger(AspectLoggerOptions = AspectLoggerOptions.IncludeReturnValue)]
        private void ValidateBinderMoveStatus(DataRow remoteBinder)
        {
            FileRoomGuid newRemoteFileRoomGuid;
            if (_remoteDataAccessLayer.IsBinderMoved(remoteBinder, _parameters.BinderGuid,
                    _parameters.RemoteFileRoomGuid,
                    out newRemoteFileRoomGuid))
            {
                // Interactive runs ask for confirmation and cancel on anything but OK; express
                // runs move on without asking.
                if (!_parameters.IsExpressSync && DialogResult.OK !=
                    AppMessageBox.ShowOKCancel(Resources.BinderInNewCFR, null, MessageBoxIcon.Exclamation))
                {
                    throw new SyncCancelledException(Resources.SyncCancelled);
                }

                // The remote computer name and file room guid are switched to the new location
                // before the restart, so the rerun validates against the file room the binder
                // moved to.
                _parameters.RemoteComputerName =
                    _remoteDataAccessLayer.GetCentralFileRoomComputerName(newRemoteFileRoomGuid);
                _parameters.RemoteFileRoomGuid = newRemoteFileRoomGuid;
                _writeLog = false;
                throw new SyncRestartException();
            }

            // A binder in transition always cancels the sync; only interactive runs also show the
            // information box first.
            if (_remoteDataAccessLayer.IsBinderInTransition(remoteBinder))
            {
                if (!_parameters.IsExpressSync)
                {
                    AppMessageBox.ShowInfo(Resources.SyncCancelledBinderInTransition, "");
                }

                throw new SyncCancelledException(Resources.SyncCancelledBinderInTransition);
            }
        }
    }
}
