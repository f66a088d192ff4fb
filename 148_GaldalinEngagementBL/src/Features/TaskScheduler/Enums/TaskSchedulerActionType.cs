/*
 * Names the three actions a task scheduler request can ask for.
 */
namespace Galdalin.Engagement.BL.Features.TaskScheduler.Enums
{
    public enum TaskSchedulerActionType
    {
        UpdateStartTime = 0,
        GetTaskStatus = 1,
        GetTaskProperties = 2
    }
}
