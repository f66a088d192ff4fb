/*
 * Server side of the service start request: reads the file path, passes it to the injected start
 * service and replies true, or replies false plus the exception message when the call throws.
 */
using Galdalin.Engagement.Services.Client;
using System;

namespace Galdalin.Engagement.BL.Features.ElevationService.Commands
{
    public class SocketServerElevateServiceStartCommand : ISocketServerElevationCommand
    {
        private readonly IClient _client;

        private readonly IElevationServiceStart _service;

        public SocketServerElevateServiceStartCommand(IClient client, IElevationServiceStart service)
        {
            _client = client;
            _service = service;
        }
        
        public void Execute()
        {
            string filePath = _client.ReadString();

            // Each branch flushes only on its final write, so the whole reply goes out together.
            try
            {
                _service.ElevatedServiceStart(filePath);
                _client.WriteBoolean(true, flush: true);
            }
            catch (Exception ex)
            {
                _client.WriteBoolean(false, flush: false);
                _client.WriteString(ex.Message, flush: true);
            }
        }
    }
}
