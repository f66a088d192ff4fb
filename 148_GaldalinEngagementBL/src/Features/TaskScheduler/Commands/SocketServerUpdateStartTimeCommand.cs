/*
 * Reads a start time change for a scheduled task from a socket client and applies it through the
 * task scheduler service. On success it replies with a true flag. If the update throws, it replies
 * with a false flag followed by the exception message.
 */
using System;
using Galdalin.Engagement.BL.Features.TaskScheduler.Models;
using Galdalin.Engagement.Data.Enums;
using Galdalin.Engagement.Services.Client;

namespace Galdalin.Engagement.BL.Features.TaskScheduler.Commands
{
    public class SocketServerUpdateStartTimeCommand : ISocketServerTaskSchedulerCommand
    {
        private readonly IClient _client;
        private readonly ITaskSchedulerService _service;
        
        public SocketServerUpdateStartTimeCommand(IClient client, ITaskSchedulerService service)
        {
            _client = client;
            _service = service;
        }

        public void Execute()
        {
            // NewStartTime arrives as a string and is parsed with DateTime.Parse under the current
            // culture. The parse runs outside the try, so a bad value throws to the caller instead
            // of being reported back to the client.
            var model = new UpdateStartTimeCommandModel
            {
                FileRoom = (FileRoom)_client.ReadInt32(),
                ServerName = _client.ReadString(),
                TaskName = _client.ReadString(),
                NewStartTime = DateTime.Parse(_client.ReadString())
            };
            try
            {
                _service.UpdateStartTime(model);
                // On success the flag is the whole reply, so it carries true as the final write.
                _client.WriteBoolean(true, true);
            }
            catch (Exception ex)
            {
                _client.WriteBoolean(false, false);
                _client.WriteString(ex.Message, true);
            }
        }
    }
}
