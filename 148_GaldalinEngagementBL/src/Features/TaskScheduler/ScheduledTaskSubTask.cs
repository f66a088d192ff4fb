/*
 * One subtask of a scheduled task. Result starts as a default SubTaskHistoryResult and is replaced
 * when history for SubTaskId is found.
 */
using Galdalin.Engagement.BL.Features.TaskScheduler.Enums;

namespace Galdalin.Engagement.BL.Features.TaskScheduler
{
    public class ScheduledTaskSubTask
    {
        public ScheduledTaskSubTaskId SubTaskId { get; set; }

        public string Name { get; set; } = string.Empty;

        public SubTaskHistoryResult Result { get; set; } = new SubTaskHistoryResult();
    }
}
