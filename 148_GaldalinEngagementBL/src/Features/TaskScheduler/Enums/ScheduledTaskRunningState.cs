/*
 * Gives a scheduled task's running state and its outcome: succeeded, failed or unknown.
 */
namespace Galdalin.Engagement.BL.Features.TaskScheduler.Enums
{
    public enum ScheduledTaskRunningState
    {
        InProgress = 0,
        Completed = 1
    }

    public enum ScheduledTaskStatus
    {
        Succeeded = 0,
        Failed = 1,
        Unknown = 2
    }
}
