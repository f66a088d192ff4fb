/*
 * Asks the elevation server to start a service from the given file path. It writes the
 * StartService action code and then the path, flushing once after both, and throws with the
 * server's message if the reply reports failure.
 */
using Galdalin.Engagement.BL.Features.ElevationService.Enums;
using Galdalin.Engagement.Services.Client;
using System;

namespace Galdalin.Engagement.BL.Features.ElevationService.Commands
{
    public class SocketClientElevateServiceStartCommand : ISocketServerElevationCommand
    {
        private readonly IClient _client;
        private readonly string _filePath;

        public SocketClientElevateServiceStartCommand(IClient client, string filePath)
        {
            _client = client;
            _filePath = filePath;
        }

        public void Execute()
        {
            _client.WriteInt32((int)ElevationActionType.StartService, flush: false);
            _client.WriteString(_filePath, flush: true);

            // The reply is read even on success, which keeps the stream aligned for the next
            // request.
            bool success = _client.ReadBoolean();
            if (!success)
            {
                string errorMsg = _client.ReadString();
                throw new Exception("Configure Authorization Exception: " + errorMsg);
            }
        }
    }
}
