/*
 * Finishes a binder sync and lets callers steer it while it runs. It rebuilds client index files
 * when a trial balance workpaper was created on a side that is a local file room. It writes an
 * HTML detail log to both binder folders, sends post-sync refresh requests, and passes
 * prioritization and progress queries to the binder operation controller. All of these read the
 * shared _parameters and _binderOperationController fields. The log needs each workpaper
 * controller's IsStopped, IsFailed and DocResults state to be final before it is built.
 */
using System;
using System.Linq;
using System.Text;
using System.Reflection;
using System.Diagnostics;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Attributes;
using Galdalin.Engagement.Data;
using Galdalin.Engagement.Infrastructure.Guids;
using Galdalin.Engagement.BL.Features.Sync.Binder.Operations;
using Galdalin.Engagement.BL.Features.FileAccess;
using Galdalin.Engagement.BL.Features.Refresh;
using Galdalin.Engagement.BL.Features.Refresh.Requests;
using Galdalin.Engagement.BL.Features.Sync.Binder.Operations.Diagnostics;

namespace Galdalin.Engagement.BL.Features.Sync.Binder
{
    public partial class Process
    {
        /// <summary>
        /// Updates the client index if needed.
        /// </summary>
        private void PostExecute_UpdateClientIndices()
        {
            // The local side needs an index only if it is a local file room and some trial balance
            // controller flags ClientIndexUpdateNeeded with its first doc result's Winner at -1;
            // the remote check below uses Winner 1. First() requires every trial balance
            // controller to hold at least one doc result, or it throws.
            var isLocalTrialBalanceCreated = _parameters.LocalIsLocalFileRoom
                && _binderOperationController.WorkpaperOperationControllers
                    .OfType<TrialBalanceWorkpaperOperationController>()
                    .Any(toc => toc.DocResults.First().Winner == -1 && toc.ClientIndexUpdateNeeded);

            var isRemoteTrialBalanceCreated = _parameters.RemoteIsLocalFileRoom
                && _binderOperationController.WorkpaperOperationControllers
                    .OfType<TrialBalanceWorkpaperOperationController>()
                    .Any(toc => toc.DocResults.First().Winner == 1 && toc.ClientIndexUpdateNeeded);

            // Returning here skips creating the COM object when neither side needs an index.
            if (!isLocalTrialBalanceCreated && !isRemoteTrialBalanceCreated) return;

            // The type is resolved by ProgID and called late-bound through dynamic, so member
            // names are only checked at run time. The same instance serves both calls below.
            dynamic indiciesFileSystem = Activator.CreateInstance(Type.GetTypeFromProgID("PFXPProxy.GALDALINFileSystem"));

            if (isLocalTrialBalanceCreated)
            {
                indiciesFileSystem.CreateClientIndiciesFile(
                    _parameters.LocalComputerName,
                    _parameters.LocalFileRoomPath);
            }

            if (isRemoteTrialBalanceCreated)
            {
                indiciesFileSystem.CreateClientIndiciesFile(
                    _parameters.RemoteComputerName,
                    _parameters.RemoteFileRoomPath);
            }
        }

        /// <summary>
        /// Supplements the binder sync log with details about the operations.
        /// </summary>
        /// <param name="e">An exception that prevented the sync.</param>
        protected virtual void PostExecute_WriteLog(Exception e = null)
        {
            // When logging is switched off, nothing is built or appended.
            if (!_writeLog) return;

            var log = new StringBuilder();

            // The "B" format wraps the GUID in braces. The sync kind is "full express" only when
            // all workpapers are selected and the sync is express, "full" when all are selected,
            // and "partial" otherwise. The file version is read from the running process's main
            // module.
            log.AppendFormat(
                Resources.SyncLogBinderHeader,
                _parameters.SyncGuid.ToString("B"),
                _parameters.IsAllWorkpapersSelected
                    ? (_parameters.IsExpressSync ? Resources.SyncLogFullExpress : Resources.SyncLogFull)
                    : Resources.SyncLogPartial,
                DateTime.UtcNow.ToString("G"),
                System.Diagnostics.Process.GetCurrentProcess().MainModule.FileVersionInfo.FileVersion,
                Environment.OSVersion.VersionString,
                _parameters.BinderGuid);

            // GetServerVersion queries the local data access layer each time the log is written.
            log.AppendFormat(
                Resources.SyncLogBinderFromInfo,
                _parameters.LocalComputerName,
                _localDataAccessLayer.GetServerVersion(),
                _parameters.LocalFileRoomGuid,
                _parameters.LocalBinderPath,
                _parameters.LocalStaffGuid,
                _parameters.LocalStaffName);

            // A remote local file room uses the staff template. The remote staff GUID and name are
            // passed twice, so the template's later placeholders get the same values as the
            // earlier ones.
            if (_parameters.RemoteIsLocalFileRoom)
            {
                log.AppendFormat(
                    Resources.SyncLogBinderToRemoteStaffInfo,
                    _parameters.RemoteComputerName,
                    _remoteDataAccessLayer.GetServerVersion(),
                    _parameters.RemoteFileRoomGuid,
                    _parameters.RemoteBinderPath,
                    _parameters.RemoteStaffGuid,
                    _parameters.RemoteStaffName,
                    _parameters.RemoteStaffGuid,
                    _parameters.RemoteStaffName);
            }
            else
            {
                // A remote central file room gets a template with no staff name.
                log.AppendFormat(
                    Resources.SyncLogBinderToRemoteCentralFileRoomInfo,
                    _parameters.RemoteComputerName,
                    _remoteDataAccessLayer.GetServerVersion(),
                    _parameters.RemoteFileRoomGuid,
                    _parameters.RemoteBinderPath,
                    _parameters.RemoteStaffGuid);
            }

            // The sections are appended in a fixed order: overall status, then failed, stopped and
            // successful workpapers.
            PostExecute_WriteLogStatus(log);
            PostExecute_WriteLogFailedWorkpaperControllers(log);
            PostExecute_WriteLogStoppedWorkpaperControllers(log);
            PostExecute_WriteLogSuccessfulWorkpaperControllers(log);

            // The same text is appended to SYNCDetail.html in both binder folders. The local write
            // comes first, so if it throws, the remote file is not written.
            _localFileAccessLayer.FileAppend(
                System.IO.Path.Combine(_parameters.LocalBinderPath, "SYNCDetail.html"),
                log.ToString());

            _remoteFileAccessLayer.FileAppend(
                System.IO.Path.Combine(_parameters.RemoteBinderPath, "SYNCDetail.html"),
                log.ToString());
        }

        /// <summary>
        /// Appends the status to the log string.
        /// </summary>
        /// <param name="log">The log.</param>
        protected void PostExecute_WriteLogStatus(StringBuilder log)
        {
            // Stopped takes precedence over failed. A sync where any controller, including the
            // Knowledge Coach one, is both stopped and failed is reported as stopped.
            if (_binderOperationController.WorkpaperOperationControllers.Any(woc => woc.IsStopped)
                || _binderOperationController.KnowledgeCoachWorkpaperOperationController.IsStopped)
            {
                log.AppendLine(Resources.SyncLogStopped);
            }
            else if (_binderOperationController.WorkpaperOperationControllers.Any(woc => woc.IsFailed)
                || _binderOperationController.KnowledgeCoachWorkpaperOperationController.IsFailed)
            {
                log.AppendLine(Resources.SyncLogPartiallyFailed);
            }
            else
            {
                log.AppendLine(Resources.SyncLogSuccess);
            }
        }

        /// <summary>
        /// If any operations failed, writes them to the log string.
        /// </summary>
        /// <param name="log">The log.</param>
        protected void PostExecute_WriteLogFailedWorkpaperControllers(StringBuilder log)
        {
            // The Knowledge Coach controller is kept apart from WorkpaperOperationControllers and
            // is merged in here, so it is listed like any other failed controller.
            var failedWorkpaperOperationControllers = _binderOperationController.WorkpaperOperationControllers.Where(woc => woc.IsFailed).ToList();

            if (_binderOperationController.KnowledgeCoachWorkpaperOperationController.IsFailed)
            {
                failedWorkpaperOperationControllers.Add(_binderOperationController.KnowledgeCoachWorkpaperOperationController);
            }

            if (failedWorkpaperOperationControllers.Any())
            {
                log.AppendLine(Resources.SyncLogBinderFailedWorkpapersHeader);

                foreach (var woc in failedWorkpaperOperationControllers)
                {
                    // Grouping by WorkpaperGuid and taking the first entry gives one line per
                    // workpaper. For example, doc results for A, A, B produce two lines, each
                    // using the first A or B entry.
                    foreach (var d in woc.DocResults.GroupBy(d => d.WorkpaperGuid).Select(g => g.First()))
                    {
                        // If FailedOperation is null, the code field is empty and the message
                        // reads "Unknown Error".
                        log.AppendFormat(
                            Resources.SyncLogBinderFailedWorkpaper,
                            d.WorkpaperGuid,
                            d.Index,
                            d.Name,
                            woc.FailedOperation?.Exception.HResult.ToString() ?? string.Empty,
                            woc.FailedOperation?.Exception.Message ?? "Unknown Error");
                    }
                }
            }
        }

        /// <summary>
        /// If any operations stopped, writes them to the log string.
        /// </summary>
        /// <param name="log">The log.</param>
        protected void PostExecute_WriteLogStoppedWorkpaperControllers(StringBuilder log)
        {
            var stoppedWorkpaperOperationControllers = _binderOperationController.WorkpaperOperationControllers.Where(woc => woc.IsStopped).ToList();

            // A Knowledge Coach controller that is both stopped and failed was already listed
            // under failed, so it is left out here. Workpaper controllers get no such filter and
            // can appear in both sections.
            if (_binderOperationController.KnowledgeCoachWorkpaperOperationController.IsStopped
                && !_binderOperationController.KnowledgeCoachWorkpaperOperationController.IsFailed)
            {
                stoppedWorkpaperOperationControllers.Add(_binderOperationController.KnowledgeCoachWorkpaperOperationController);
            }

            if (stoppedWorkpaperOperationControllers.Any())
            {
                log.AppendLine(Resources.SyncLogBinderStoppedWorkpapersHeader);

                foreach (var woc in stoppedWorkpaperOperationControllers)
                {
                    foreach (var d in woc.DocResults.GroupBy(d => d.WorkpaperGuid).Select(g => g.First()))
                    {
                        log.AppendFormat(
                            Resources.SyncLogBinderWorkpaper,
                            d.WorkpaperGuid,
                            d.Index,
                            d.Name);
                    }
                }
            }
        }

        /// <summary>
        /// If any workpapers were synced, writes the report in the log string.
        /// </summary>
        /// <param name="log">The log.</param>
        protected void PostExecute_WriteLogSuccessfulWorkpaperControllers(StringBuilder log)
        {
            // "Successful" means neither stopped nor failed. The Knowledge Coach controller is
            // tested the same way below.
            var successfulWorkpaperOperationControllers = _binderOperationController.WorkpaperOperationControllers.Where(woc => !woc.IsStopped && !woc.IsFailed).ToList();

            if (!_binderOperationController.KnowledgeCoachWorkpaperOperationController.IsFailed
                && !_binderOperationController.KnowledgeCoachWorkpaperOperationController.IsStopped)
            {
                successfulWorkpaperOperationControllers.Add(_binderOperationController.KnowledgeCoachWorkpaperOperationController);
            }

            // The header is written only if some successful controller has doc results.
            // Controllers with no doc results add no lines.
            if (successfulWorkpaperOperationControllers.Any(woc => woc.DocResults.Any()))
            {
                log.AppendLine(Resources.SyncLogBinderSuccessfulWorkpapersHeader);

                foreach (var woc in successfulWorkpaperOperationControllers)
                {
                    foreach (var d in woc.DocResults.GroupBy(d => d.WorkpaperGuid).Select(g => g.First()))
                    {
                        log.AppendFormat(
                            Resources.SyncLogBinderWorkpaper,
                            d.WorkpaperGuid,
                            d.Index,
                            d.Name);
                    }
                }
            }
        }

        /// <summary>
        /// Sends a refresh request to the local application.
        /// </summary>
        protected void PostExecute_Refresh()
        {
            // The context is disposed in the finally block whether or not a request throws.
            // Exceptions from Handle still reach the caller.
            var context = Context.Instance;

            try
            {
                IRefreshRequest refreshRequest;

                refreshRequest = new PostSyncRefreshRequest
                {
                    MachineName = _parameters.LocalComputerName,
                    FileRoomGuid = _parameters.LocalFileRoomGuid,
                    BinderGuid = _parameters.BinderGuid,
                    KnowledgeCoachRefreshNeeded = _binderOperationController.KnowledgeCoachWorkpaperOperationController.RefreshNeeded
                };

                // The local application is always refreshed. Its request carries the same
                // Knowledge Coach RefreshNeeded flag as the remote one.
                context.RequestSink.Handle(refreshRequest);

                if (_parameters.RemoteIsLocalFileRoom)
                {
                    // Reports 98 percent before the remote refresh, which is sent only when the
                    // remote side is a local file room.
                    UpdateStatus(98, "Refreshing remote application");

                    refreshRequest = new PostSyncRefreshRequest
                    {
                        MachineName = _parameters.RemoteComputerName,
                        FileRoomGuid = _parameters.RemoteFileRoomGuid,
                        BinderGuid = _parameters.BinderGuid,
                        KnowledgeCoachRefreshNeeded = _binderOperationController.KnowledgeCoachWorkpaperOperationController.RefreshNeeded
                    };

                    context.RequestSink.Handle(refreshRequest);
                }
            }
            finally
            {
                context?.Dispose();
            }
        }

        /// <summary>
        /// Prioritizes the sync of a workpaper.
        /// </summary>
        /// <param name="workpaperGuid">The workpaper to prioritize.</param>
        public void PrioritizeWorkpaper(WorkpaperGuid workpaperGuid)
        {
            // Does nothing when no binder operation controller exists yet.
            _binderOperationController?.Prioritize(workpaperGuid);
        }

        /// <summary>
        /// Returns the controller's progress for the workpaper, or 0 when no binder operation
        /// controller exists.
        /// </summary>
        public int GetWorkpaperProgress(WorkpaperGuid workpaperGuid)
        {
            return _binderOperationController?.GetWorkpaperProgress(workpaperGuid) ?? 0;
        }
    }
}
