/*
 * Carries a task type and server name to the history handler, which overwrites ScheduledTask with
 * the Constants.ScheduledTasks entry for that type.
 */
using Galdalin.Engagement.BL.Features.TaskScheduler.Enums;

namespace Galdalin.Engagement.BL.Features.TaskScheduler
{
    public class ScheduledTaskHistoryRequest
    {
        public ScheduledTaskType ScheduledTaskType { get; set; }

        public string ServerName { get; set; } = string.Empty;

        public ScheduledTask ScheduledTask { get; set; } = new ScheduledTask();
    }
}
