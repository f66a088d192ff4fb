/*
 * Carries values for one task history log entry; the constructor starts Message as empty rather
 * than null and State at 1.
 */
using System;

namespace Galdalin.Engagement.Data.Commands
{
    public  class LogSchTaskHistoryDataRequest
    {
        public int TaskId { get; set; }
        public int Status { get; set; }
        public string Message { get; set; }
        public DateTime StartTime { get; set; }
        public DateTime EndTime { get; set; }
        public int State { get; set; }
        public LogSchTaskHistoryDataRequest()
        {
            this.Message = string.Empty;
            this.State = 1;
        }
    }
}
