/*
 * Builds the license update job report for a COM caller. GetLicenseUpdateJobStatus creates a
 * history request and a status request for the named server and passes each to a
 * LicenseUpdateScheduledTaskCommand call. TranslateResult then merges what both requests carry
 * afterwards into one ComScheduledTaskResult. Only the history call receives isCentral. Both
 * methods log any exception to the event log and rethrow it.
 */
namespace Galdalin.Engagement.Facade.Com.ScheduledTask
{
    using System;
    using System.Linq;
    using System.Runtime.InteropServices;
    using System.Linq.Expressions;

    using Galdalin.CommonLibrary;
    using Galdalin.Engagement.BL.All;
    using Galdalin.Engagement.Commands.All;
    using Galdalin.Engagement.Facade.Com.Sync;
    using Galdalin.Engagement.Infrastructure.All;
    using Galdalin.Engagement.Services.ScheduledTask;

    using Galdalin.Engagement.BL.Features.TaskScheduler.Enums;
    using Galdalin.Engagement.BL.Features.TaskScheduler;
    using Galdalin.Engagement.Commands.ScheduledTask;

    /// <summary>
    /// To provide data for scheduled task GUIs
    /// </summary>
    [ComVisible(true)]
    [Guid("9539DD48-0834-4F45-B041-B7C4A9CB9214")]
    [ComDefaultInterface(typeof(IScheduledTask))]
    public class ScheduledTask : IScheduledTask
    {
        public IComScheduledTaskResult GetLicenseUpdateJobStatus(string strServerName, bool isCentral)
        {
            IComScheduledTaskResult comScheduledTaskResult;

            try
            {

                // get the history
                var schTaskHistoryRequest = new ScheduledTaskHistoryRequest() { ServerName = strServerName, ScheduledTaskType = ScheduledTaskType.LicenseUpdate };
                // Both calls must finish before TranslateResult runs, because it reads
                // ScheduledTask from the history request and Result from the status request, and
                // neither is set when the requests are built here.
                LicenseUpdateScheduledTaskCommand.InvokeJobHistory(schTaskHistoryRequest, isCentral);

                // get the job info
                var schTaskStatusRequest = new ScheduledTaskStatusRequest() { ServerName = strServerName, ScheduledTaskType = ScheduledTaskType.LicenseUpdate };
                LicenseUpdateScheduledTaskCommand.InvokeJobStatus(schTaskStatusRequest);

                // connect results
                comScheduledTaskResult = TranslateResult(schTaskHistoryRequest, schTaskStatusRequest);

            }
            catch (Exception ex)
            {
                EventLogWriteEntryInternalFramework.LogHandledExceptionDetailsToEventLog(ex);
                // A bare throw rethrows the same exception with its original stack trace, after
                // the event log entry has been written.
                throw;
            }

            return comScheduledTaskResult;

        }

        private IComScheduledTaskResult TranslateResult(ScheduledTaskHistoryRequest schTaskHistoryRequest, ScheduledTaskStatusRequest schTaskStatusRequest)
        {
            try
            {
                IComScheduledTaskResult comScheduledTaskResult = new ComScheduledTaskResult();

                // Starts as true and is cleared only when a matching history subtask is found
                // below, so a report with no license update history says so explicitly.
                comScheduledTaskResult.bLicenseUpdateHistoryEmpty = true;

                // fill in the history
                var taskHistoryResturned = schTaskHistoryRequest.ScheduledTask.SubTasks.FirstOrDefault(r => r.SubTaskId == ScheduledTaskSubTaskId.DownloadAndUpdateLicense);
                // FirstOrDefault yields null when no subtask has the DownloadAndUpdateLicense id;
                // the four history fields then keep their defaults, 0 for the run status and null
                // for the strings.
                if (taskHistoryResturned != null)
                {
                    // The run status enum reaches COM as its integer value.
                    comScheduledTaskResult.iLicenseUpdateRunStatus = (int)taskHistoryResturned.Result.RunStatus;
                    comScheduledTaskResult.strLicenseUpdateJobMessage = taskHistoryResturned.Result.ExecutionMessage ?? string.Empty;
                    comScheduledTaskResult.strLicenseUpdateJobLastRunDateTimeUTC = taskHistoryResturned.Result.LastRunDateTimeUTC.ToString() ?? string.Empty;
                    comScheduledTaskResult.strLicenseUpdateJobLastRunDateTimeLocal = taskHistoryResturned.Result.LastRunDateTimeLocal.ToString() ?? string.Empty;

                    comScheduledTaskResult.bLicenseUpdateHistoryEmpty = false;
                }

                // fill in the job info
                comScheduledTaskResult.bJobEnabled = schTaskStatusRequest.Result.bJobEnabled;
                comScheduledTaskResult.bJobDeleted = schTaskStatusRequest.Result.bJobDeleted;
                // Job info is copied whether or not history was found, and a null scheduled time
                // is passed on as an empty string.
                comScheduledTaskResult.SchTimeUTC = schTaskStatusRequest.Result.SchTimeUTC ?? string.Empty;

                return comScheduledTaskResult;

            }
            catch (Exception ex)
            {
                EventLogWriteEntryInternalFramework.LogHandledExceptionDetailsToEventLog(ex);
                throw;
            }

        }



    }
}
