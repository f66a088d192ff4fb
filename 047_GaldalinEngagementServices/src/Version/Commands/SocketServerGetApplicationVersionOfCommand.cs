/*
 * Server side of the application-version request: reads the application type sent by the client,
 * looks it up in the version service and writes the resulting string back.
 */
using System;
using Galdalin.Engagement.Services.Client;

namespace Galdalin.Engagement.Services.Version.Commands
{
    public class SocketServerGetApplicationVersionOfCommand : ISocketServerVersionCommand
    {
        private readonly IClient _client;
        private readonly IVersionService _service;

        public SocketServerGetApplicationVersionOfCommand(IClient client, IVersionService service)
        {
            _client = client;
            _service = service;
        }

        public void Execute()
        {
            VersionApplicationType versionOf = (VersionApplicationType)_client.ReadInt32();
            string result = _service.GetVersionOf(versionOf);

            _client.WriteString(result, true);
        }
    }
}
