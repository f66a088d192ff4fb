// Where 124's scheduled-task COM classes (ScheduledTask, ComScheduledTaskResult) log an exception before rethrowing it
// to the COM caller; declared nowhere in the tree. It traces the exception and writes its details to the Application
// event log; a failure to write the log entry is traced and does not replace the exception being logged.
using System;
using System.Diagnostics;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.Engagement.Infrastructure.All
{
    public static class EventLogWriteEntryInternalFramework
    {
        public static void LogHandledExceptionDetailsToEventLog(Exception ex)
        {
            GaldalinTrace.WriteException(ex);
            try
            {
                EventLog.WriteEntry("Application", ex.ToString(), EventLogEntryType.Error);
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
            }
        }
    }
}
