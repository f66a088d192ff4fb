/*
 * Server side of the minimum-supported application version request: reads the application type,
 * asks the service for its minimum supported version and writes that string back to the client.
 */
using System;
using Galdalin.Engagement.Services.Client;

namespace Galdalin.Engagement.Services.Version.Commands
{
    public class SocketServerGetMinimumSupportedApplicationVersionOfCommand : ISocketServerVersionCommand
    {
        private readonly IClient _client;
        private readonly IVersionService _service;

        public SocketServerGetMinimumSupportedApplicationVersionOfCommand(IClient client, IVersionService service)
        {
            _client = client;
            _service = service;
        }

        public void Execute()
        {
            // Mirrors SocketClientGetMinimumSupportedApplicationVersionOfCommand, which writes
            // this Int32 right after request code 1.
            VersionApplicationType minimumSupportedVersionOf = (VersionApplicationType)_client.ReadInt32();
            string result = _service.GetMinimumSupportedVersionOf(minimumSupportedVersionOf);

            _client.WriteString(result, true);
        }
    }
}
