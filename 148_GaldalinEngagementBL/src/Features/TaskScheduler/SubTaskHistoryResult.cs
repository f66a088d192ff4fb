/*
 * Holds a subtask's last run: status, message, and start time in UTC and local form. The
 * constructor's defaults, RunStatus -1 and DateTime.MinValue, mark a subtask with no history.
 */
using System;

namespace Galdalin.Engagement.BL.Features.TaskScheduler
{
    public class SubTaskHistoryResult
    {
        public SubTaskHistoryResult()
        {
            LastRunDateTimeLocal = DateTime.MinValue;

            LastRunDateTimeUTC = DateTime.MinValue;

            RunStatus = -1;

            ExecutionMessage = string.Empty;
        }


        public int RunStatus { get; set; }
        public string ExecutionMessage { get; set; }

        public DateTime LastRunDateTimeLocal { get; set; }

        public DateTime LastRunDateTimeUTC { get; set; }
    }
}
