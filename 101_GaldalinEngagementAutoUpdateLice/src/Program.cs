/*
 * Runs one perm key license update, turns its return code into a notification request with a
 * failure flag and reason, and passes that request to the notification handler. It then writes a
 * scheduled-task history record for task 11 with Status 1 on failure and 0 on success, the reason
 * as message, and the run's start and end times. BypassUnlocked and NotMainOfficeServer end the
 * run early, with no notification and no history record. Any exception inside the try is logged
 * instead as a failed run carrying the exception message.
 */
using Galdalin.Engagement.BL.Features.License;
using Galdalin.Engagement.Data;
using Galdalin.Engagement.Data.Commands;
using System;

namespace Galdalin.Engagement.AutoUpdate.License
{
    /// <summary>
    /// This Program program used by the 'Scheduled Task' windows service html notification.
    /// </summary>
    internal class Program
    {
        private const string _taskDescription = "Permkey download process scheduled task";

        private static void Main(string[] args)
        {
            // Taken before the update starts, so the logged start time covers the whole run in
            // both the normal and the exception path.
            var timestarted = DateTime.UtcNow;
            // Only the BypassUnlocked and NotMainOfficeServer cases set this, and it makes Main
            // return before notifying or logging.
            bool isEndProcessing = false;

            // An exception from the update, the notification or the first history write lands in
            // the catch, which writes a second, failed record.
            try
            {
                var ret = (PermKeyReturnCode)((IPermKeyLicenseUpdate)new PermKeyLicenseUpdate(_taskDescription)).ProcessLicenseUpdate();

                // Starts as failed, so only Success and the two early-return cases clear the flag;
                // every other code reaches the notification as a failure with a reason.
                var notificationRequest = new LicenseUpdateNotificationRequest { LicenseUpdateFailed = true, Reason = string.Empty };

                switch (ret)
                {
                    case PermKeyReturnCode.LicenseDownloadFailed:
                        notificationRequest.Reason = "License download failed.";
                        break;
                    case PermKeyReturnCode.ReadPermInfoFailed:
                        notificationRequest.Reason = "Read perm info failed.";
                        break;
                    case PermKeyReturnCode.ProductIdMismatch:
                        notificationRequest.Reason = "Product ID mismatch.";
                        break;
                    case PermKeyReturnCode.BrandIdMismatch:
                        notificationRequest.Reason = "Brand ID mismatch.";
                        break;
                    case PermKeyReturnCode.AccountNumberMismatch:
                        notificationRequest.Reason = "Account number mismatch.";
                        break;
                    case PermKeyReturnCode.UnknownError:
                        notificationRequest.Reason = "Unknown error occurred.";
                        break;
                    case PermKeyReturnCode.Success:
                        // Reason stays empty here, so a successful run logs an empty message.
                        notificationRequest.LicenseUpdateFailed = false;
                        break;
                    case PermKeyReturnCode.BypassUnlocked:
                    case PermKeyReturnCode.NotMainOfficeServer:
                        // version lower, license data hash same
                        notificationRequest.LicenseUpdateFailed = false;
                        isEndProcessing = true;
                        break;
                    case PermKeyReturnCode.NoPermKeysFound:
                        notificationRequest.Reason = "No perm keys found.";
                        break;
                    // Catches integers cast to the enum that match no named member, and reports
                    // them like UnknownError.
                    default:
                        // unknown error
                        notificationRequest.Reason = "Unknown error occurred.";
                        break;
                }

                if (isEndProcessing)
                {
                    return;
                }

                // notify admins on license download status
                new LicenseUpdateNotificationRequestHandler().Handle(notificationRequest);

                // Task ID 11 for License Update
                var logRequest = new LogSchTaskHistoryDataRequest
                {
                    TaskId = 11,
                    Status = notificationRequest.LicenseUpdateFailed ? 1 : 0,
                    Message = notificationRequest.Reason,
                    StartTime = timestarted,
                    EndTime = DateTime.UtcNow,
                    State = 1
                };

                // Log the output of the windows service program
                new LogSchTaskHistoryDataRequestHandler(() => DataContext.Instance).Handle(logRequest);
            }
            catch (Exception ex)
            {
                // Task ID 11 for License Update
                var logRequest = new LogSchTaskHistoryDataRequest
                {
                    TaskId = 11,
                    Status = 1,
                    Message = ex.Message,
                    StartTime = timestarted,
                    EndTime = DateTime.UtcNow,
                    State = 1
                };

                // Log the error message
                new LogSchTaskHistoryDataRequestHandler(() => DataContext.Instance).Handle(logRequest);
            }
        }
    }
}
