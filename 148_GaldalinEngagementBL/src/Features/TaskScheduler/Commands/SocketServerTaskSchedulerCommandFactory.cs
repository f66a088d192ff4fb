/*
 * Chooses the task scheduler command for a socket client by reading an action code from the
 * client. UpdateStartTime and GetTaskProperties map to their commands, and any other value throws
 * NotSupportedException.
 */
using System;
using Galdalin.Engagement.BL.Features.TaskScheduler.Enums;
using Galdalin.Engagement.Services.Client;

namespace Galdalin.Engagement.BL.Features.TaskScheduler.Commands
{
    public class SocketServerTaskSchedulerCommandFactory : ISocketServerTaskSchedulerCommandFactory
    {
        public ISocketServerTaskSchedulerCommand CreateSocketServerTaskSchedulerCommand(IClient client, ITaskSchedulerService service)
        {
            // The action code has to be read first because each command reads its own fields from
            // the same client right after it.
            var camType = (TaskSchedulerActionType)client.ReadInt32(-1);
            switch (camType)
            {
                case TaskSchedulerActionType.UpdateStartTime:
                    return new SocketServerUpdateStartTimeCommand(client, service);
                case TaskSchedulerActionType.GetTaskProperties:
                    return new SocketServerGetTaskPropertiesCommand(client, service);
                default:
                    throw new NotSupportedException("Unsupported Task Scheduler Action Type: " + camType);
            }
        }
    }
}
