/*
 * Checks the state of the WorkpaperManagement license type and emails alerts about it. Handle
 * opens a context, loads that type, checks whether it is stale or over-allocated, and sends a
 * failure email when the request reports a failed update; any exception escaping these steps is
 * traced and returned as RequestResult.Error. The stale and over-allocated alerts go out only when
 * the bypass check is off and a global option holds "1". SendEmail itself sends nothing while
 * bypass is on, and takes its recipients from a serialized global option. The bypass result is
 * computed once per handler instance and then reused.
 */
using System;
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.CommonLibrary.Tracing;
using  Galdalin.Engagement.BL.Features.Email;
using System.Windows.Forms;
using Galdalin.Engagement.Infrastructure.Enums;
using Galdalin.Engagement.BL.Features.GlobalOptions;
using Galdalin.Engagement.BL.Entities;
using Galdalin.Engagement.BL.Entities.Enums;

namespace Galdalin.Engagement.BL.Features.License
{
    public class LicenseUpdateNotificationRequestHandler
    {
        /// <summary>
        /// Set as a side effect of IsLicenseOutOfDate and read by NotifyLicenseOutOfDate when it
        /// builds the message, so the check has to run first.
        /// </summary>
        private int _numberOfDaysSinceLastLicenseUpdate;
        private bool _backdoorIsUnlocked;
        /// <summary>
        /// Records that the bypass check has run, so the cached result in the field above is valid.
        /// </summary>
        private bool _backdoorHasBeenVerified;

        public RequestResult Handle(object request)
        {
            if (request == null)
            {
                throw new ArgumentNullException("request");
            }

            return Handle(request as LicenseUpdateNotificationRequest);
        }

        private RequestResult Handle(LicenseUpdateNotificationRequest request)
        {
            if (request == null)
            {
                throw new ArgumentNullException("request");
            }

            try
            {
                // The context is disposed when this block ends; the option property and SendEmail
                // each open their own.
                using (IContext entityContext = Context.Instance)
                {
                    ILicenseTypeEntity wmLicense = entityContext.GetLicenseType(LicenseTypeGuidConstants.WorkpaperManagement);
                    NotifyIfLicenseIsOutOfDate(wmLicense);
                    NotifyIfLicensesAreOverallocated(wmLicense);

                    // Unlike the other two alerts, this one ignores the firm option; only the
                    // bypass check inside SendEmail can suppress it.
                    if (request.LicenseUpdateFailed)
                    {
                        NotifyLicenseUpdateFailure(request.Reason);
                    }

                    return RequestResult.Done;
                }
            }
            catch (Exception ex)
            {
                // Lookup errors end here, while email failures are already caught and traced
                // inside each Notify method.
                GaldalinTrace.WriteException(ex);
                return RequestResult.Error;
            }
        }
        
        private static string ProductName
        {
            get
            {
                return Resources.APPLICATION_CAPTION;
            }
        }
            
        private static bool AlertRequiredInFirmOption
        {
            get
            {
                using (IContext entityContext = Context.Instance)
                {
                    IGlobalOptionEntity globalOption =
                        entityContext.GetGlobalOption(GlobalOptionIds.DONOTALERTVERUTILITIES);
                    // A missing option counts as false; only the exact value "1" turns these
                    // alerts on.
                    return globalOption != null && globalOption.Value == "1";
                }
            }
        }

        private bool BackdoorIsUnlocked
        {
            get
            {
                // The first access runs the bypass verification, and every later access returns
                // the stored result.
                if (!_backdoorHasBeenVerified)
                {
                    var permKeyBypassVerification = new PermKeyBypassVerification();
                    _backdoorIsUnlocked = permKeyBypassVerification.ShouldBypassAutoLicenseUpdate();

                    _backdoorHasBeenVerified = true;
                }

            return _backdoorIsUnlocked;
            }
        }

        private bool IsLicenseOutOfDate(ILicenseTypeEntity wmLicense)
        {
            // DateTime.Today is midnight of the current day; Convert.ToInt32 rounds TotalDays to
            // the nearest whole number, ties to even, so 14.5 days gives 14 and is not out of
            // date, while 14.6 gives 15 and is.
            TimeSpan dateDiff = DateTime.Today.Subtract(wmLicense.LastChangedDate);
            _numberOfDaysSinceLastLicenseUpdate = Convert.ToInt32(dateDiff.TotalDays);
            return _numberOfDaysSinceLastLicenseUpdate > 14;
        }

        public void NotifyIfLicenseIsOutOfDate(ILicenseTypeEntity wmLicense)
        {
            // Thanks to short-circuit evaluation, IsLicenseOutOfDate, and with it the day count,
            // runs only when the first two conditions pass, just before the message that reads the
            // count.
            if (!BackdoorIsUnlocked && AlertRequiredInFirmOption && IsLicenseOutOfDate(wmLicense))
            {
                NotifyLicenseOutOfDate();
            }
        }

        private void NotifyLicenseOutOfDate()
        {
            try
            {
                // The computer name and the day count fill the format's first two placeholders.
                string message = string.Format(Resources.LICENSE_OUT_OF_DATE, SystemInformation.ComputerName, _numberOfDaysSinceLastLicenseUpdate);
                message += Environment.NewLine;

                SendEmail(Resources.SUBJECT_LICENSE_OUT_OF_DATE, message);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        public void NotifyLicenseUpdateFailure(string failureReason)
        {
            try
            {
                // The subject resource also serves as the body's format string, taking the
                // computer name.
                string message = string.Format(Resources.SUBJECT_LICENSE_UPDATE_FAILED, SystemInformation.ComputerName);
                message += Environment.NewLine;

                // A reason line is added only when the reason has visible text.
                if (!string.IsNullOrWhiteSpace(failureReason))
                {
                    message += Environment.NewLine + "Reason: " + failureReason + Environment.NewLine;
                }

                SendEmail(Resources.SUBJECT_LICENSE_UPDATE_FAILED, message);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
        
        public void NotifyIfLicensesAreOverallocated(ILicenseTypeEntity wmLicense)
        {
            // Relies on the entity's own IsOverAllocated flag instead of counting assignments
            // here.
            if (!BackdoorIsUnlocked && AlertRequiredInFirmOption && wmLicense.IsOverAllocated)
            {
                NotifyLicensesAreOverallocated();
            }
        }

        private void NotifyLicensesAreOverallocated()
        {
            try
            {
                string message = string.Format(Resources.LICENSES_OVERALLOCATED, SystemInformation.ComputerName);

                SendEmail(Resources.SUBJECT_LICENSE_OVERALLOCATED, message);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
        

        public void SendEmail(string subject, string message)
        {
            // While bypass is on, the method returns without sending anything.
            if (!BackdoorIsUnlocked)
            {
                // The subject is prefixed with the application caption and ends with a zero-width
                // space (U+200B).
                subject = ProductName + " " + subject + "\u200B";
                string serverNameMessage = string.Format(Resources.SERVER_NAME_MESSAGE, SystemInformation.ComputerName);
                serverNameMessage = serverNameMessage + " " + Environment.NewLine;
                string body = string.Format(Resources.REVIEW_MESSAGE, ProductName);
                body = body + " " + Environment.NewLine + Environment.NewLine + "\u200B";
                // Final body order: server name line, review message, blank line, then the
                // caller's message.
                body = serverNameMessage + body + message;

                IGlobalOptionEntity globalOption;
                using (IContext entityContext = Context.Instance)
                {
                    globalOption = entityContext.GetGlobalOption(GlobalOptionIds.SENDALERTDATABASEMAINTENANCEANDBACKUP);
                    if (globalOption == null)
                    {
                        // This exception reaches the calling Notify method's catch, which traces
                        // it, so no email goes out.
                        throw new ArgumentNullException("AlertEmailRecipients");
                    }
                }

                // Recipients come from the option's XML data, deserialized into an item that holds
                // the notification address list.
                var databaseMaintenanceGlobalOption = new SendAlertDatabaseMaintenanceAndBackupItemDataSerializer().Deserialize(globalOption.XMLData);

                ISmtpEmail _smtpEmail = new SmtpEmail();
                _smtpEmail.SendEmail(subject, body, databaseMaintenanceGlobalOption.NotificationsEmailList);
            }
        }
    }
}
