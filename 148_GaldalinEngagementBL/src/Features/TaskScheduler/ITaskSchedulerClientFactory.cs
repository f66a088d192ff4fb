/*
 * Declares a factory that returns a task scheduler client for a named server.
 */
namespace Galdalin.Engagement.BL.Features.TaskScheduler
{
    public interface ITaskSchedulerClientFactory
    {
        ITaskSchedulerClient TaskSchedulerClient(string serverName);
    }
}
