/*
 * Holds the license update job report handed to COM clients through IComScheduledTaskResult. One
 * private field backs each of eight public properties, and TranslateResult in ScheduledTask fills
 * them from the job history and job status requests. Every getter and setter only reads or writes
 * its field inside a try/catch that writes any exception to the event log and rethrows it. The
 * constructor follows the same pattern with an empty body. No value is checked or converted, so
 * clients get exactly what was assigned.
 */
namespace Galdalin.Engagement.Facade.Com.Sync
{
    using System;
    using System.Runtime.InteropServices;
    using System.Linq.Expressions;
    using System.Xml.Serialization;
    using System.Security.Cryptography;
    using Galdalin.Engagement.Services.SecurityTimeStamp;
    using Galdalin.Engagement.Services.IpAddressValidation;
    using Galdalin.Engagement.Infrastructure.All;

    using Galdalin.Engagement.BL.All;
    using Galdalin.Engagement.Commands.All;



    /// <summary>
    /// The Guid fixes the COM class identity, and ComDefaultInterface makes IComScheduledTaskResult
    /// the interface COM clients get by default.
    /// </summary>
    [ComVisible(true)]
    [ComDefaultInterface(typeof(IComScheduledTaskResult))]
    [Guid("76D5D9D5-1FC1-4F1D-80AA-3A29C4BF7F6A")]
    public class ComScheduledTaskResult : IComScheduledTaskResult
    {

        /// <summary>
        /// Integer value of the history run status enum; it stays 0 when TranslateResult finds no
        /// license update subtask.
        /// </summary>
        private int _iLicenseUpdateRunStatus;
        /// <summary>
        /// The string fields are null until assigned, and a history without the license update
        /// subtask leaves the message and both date strings null.
        /// </summary>
        private string _strLicenseUpdateJobMessage;
        private string _strLicenseUpdateJobLastRunDateTimeUTC;
        private string _strLicenseUpdateJobLastRunDateTimeLocal;
        /// <summary>
        /// The field defaults to false, but TranslateResult sets it to true first and clears it
        /// only when history was found, so true means the four license update fields were not
        /// filled.
        /// </summary>
        private bool _bLicenseUpdateHistoryEmpty;

        /// <summary>
        /// Job status flags are copied directly from the status request result, whether or not
        /// history exists.
        /// </summary>
        private bool _bJobEnabled;
        private bool _bJobDeleted;
        private string _SchTimeUTC;

        //
        // constructor
        //

        public ComScheduledTaskResult()
        {
            // Construction only leaves the fields at their defaults; the try/catch matches the
            // logging wrapper used by every accessor.
            try
            {

                // nothing

            }
            catch (Exception ex)
            {
                EventLogWriteEntryInternalFramework.LogHandledExceptionDetailsToEventLog(ex);
                throw;
            }
        }

        /// <summary>
        /// COM clients read this as the last run status of the license update subtask; the setter
        /// accepts any int without range checking.
        /// </summary>
        public int iLicenseUpdateRunStatus
        {
            get
            {
                try
                {
                    return _iLicenseUpdateRunStatus;
                }
                catch (Exception ex)
                {
                    EventLogWriteEntryInternalFramework.LogHandledExceptionDetailsToEventLog(ex);
                    throw;
                }
            }
            set
            {
                try
                {
                    _iLicenseUpdateRunStatus = value;
                }
                catch (Exception ex)
                {
                    EventLogWriteEntryInternalFramework.LogHandledExceptionDetailsToEventLog(ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Execution message of the last license update run: empty when the run reported no
        /// message, null when no history was found.
        /// </summary>
        public string strLicenseUpdateJobMessage
        {
            get
            {
                try
                {
                    return _strLicenseUpdateJobMessage;
                }
                catch (Exception ex)
                {
                    EventLogWriteEntryInternalFramework.LogHandledExceptionDetailsToEventLog(ex);
                    throw;
                }
            }
            set
            {
                try
                {
                    _strLicenseUpdateJobMessage = value;
                }
                catch (Exception ex)
                {
                    EventLogWriteEntryInternalFramework.LogHandledExceptionDetailsToEventLog(ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Text produced by ToString on the history's UTC last-run value; no parsing or
        /// reformatting happens here.
        /// </summary>
        public string strLicenseUpdateJobLastRunDateTimeUTC
        {
            get
            {
                try
                {
                    return _strLicenseUpdateJobLastRunDateTimeUTC;
                }
                catch (Exception ex)
                {
                    EventLogWriteEntryInternalFramework.LogHandledExceptionDetailsToEventLog(ex);
                    throw;
                }
            }
            set
            {
                try
                {
                    _strLicenseUpdateJobLastRunDateTimeUTC = value;
                }
                catch (Exception ex)
                {
                    EventLogWriteEntryInternalFramework.LogHandledExceptionDetailsToEventLog(ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Local-time counterpart of the UTC string above, filled from the same history subtask in
        /// the same step.
        /// </summary>
        public string strLicenseUpdateJobLastRunDateTimeLocal
        {
            get
            {
                try
                {
                    return _strLicenseUpdateJobLastRunDateTimeLocal;
                }
                catch (Exception ex)
                {
                    EventLogWriteEntryInternalFramework.LogHandledExceptionDetailsToEventLog(ex);
                    throw;
                }
            }
            set
            {
                try
                {
                    _strLicenseUpdateJobLastRunDateTimeLocal = value;
                }
                catch (Exception ex)
                {
                    EventLogWriteEntryInternalFramework.LogHandledExceptionDetailsToEventLog(ex);
                    throw;
                }
            }
        }


        /// <summary>
        /// When true, the four license update properties above hold only their defaults, so this
        /// flag tells a client whether they carry data.
        /// </summary>
        public bool bLicenseUpdateHistoryEmpty
        {
            get
            {
                try
                {
                    return _bLicenseUpdateHistoryEmpty;
                }
                catch (Exception ex)
                {
                    EventLogWriteEntryInternalFramework.LogHandledExceptionDetailsToEventLog(ex);
                    throw;
                }
            }
            set
            {
                try
                {
                    _bLicenseUpdateHistoryEmpty = value;
                }
                catch (Exception ex)
                {
                    EventLogWriteEntryInternalFramework.LogHandledExceptionDetailsToEventLog(ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Reports whether the scheduled job is enabled, taken from the status request
        /// independently of history.
        /// </summary>
        public bool bJobEnabled
        {
            get
            {
                try
                {
                    return _bJobEnabled;
                }
                catch (Exception ex)
                {
                    EventLogWriteEntryInternalFramework.LogHandledExceptionDetailsToEventLog(ex);
                    throw;
                }
            }
            set
            {
                try
                {
                    _bJobEnabled = value;
                }
                catch (Exception ex)
                {
                    EventLogWriteEntryInternalFramework.LogHandledExceptionDetailsToEventLog(ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Reports the job's deleted flag from the same status result as bJobEnabled.
        /// </summary>
        public bool bJobDeleted
        {
            get
            {
                try
                {
                    return _bJobDeleted;
                }
                catch (Exception ex)
                {
                    EventLogWriteEntryInternalFramework.LogHandledExceptionDetailsToEventLog(ex);
                    throw;
                }
            }
            set
            {
                try
                {
                    _bJobDeleted = value;
                }
                catch (Exception ex)
                {
                    EventLogWriteEntryInternalFramework.LogHandledExceptionDetailsToEventLog(ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Scheduled time of the job as UTC text, empty rather than null when filled by
        /// TranslateResult.
        /// </summary>
        public string SchTimeUTC
        {
            get
            {
                try
                {
                    return _SchTimeUTC;
                }
                catch (Exception ex)
                {
                    EventLogWriteEntryInternalFramework.LogHandledExceptionDetailsToEventLog(ex);
                    throw;
                }
            }
            set
            {
                try
                {
                    _SchTimeUTC = value;
                }
                catch (Exception ex)
                {
                    EventLogWriteEntryInternalFramework.LogHandledExceptionDetailsToEventLog(ex);
                    throw;
                }
            }
        }

    }
}
