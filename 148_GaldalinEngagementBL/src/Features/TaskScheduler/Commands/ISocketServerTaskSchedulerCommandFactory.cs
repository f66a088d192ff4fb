/*
 * Declares a factory that builds a task scheduler command from a client and a task scheduler
 * service.
 */
using Galdalin.Engagement.Services.Client;

namespace Galdalin.Engagement.BL.Features.TaskScheduler.Commands
{
    public interface ISocketServerTaskSchedulerCommandFactory
    {
        ISocketServerTaskSchedulerCommand CreateSocketServerTaskSchedulerCommand(IClient client, ITaskSchedulerService service);
    }
}
