/*
 * Server side of the minimum-supported database version request: reads the database type the
 * client sent after request code 3 and replies with the service's string.
 */
using System;
using Galdalin.Engagement.Services.Client;

namespace Galdalin.Engagement.Services.Version.Commands
{
    public class SocketServerGetMinimumSupportedDatabaseVersionOfCommand : ISocketServerVersionCommand
    {
        private readonly IClient _client;
        private readonly IVersionService _service;

        public SocketServerGetMinimumSupportedDatabaseVersionOfCommand(IClient client, IVersionService service)
        {
            _client = client;
            _service = service;
        }

        public void Execute()
        {
            // Undefined Int32 values pass the cast; VersionService then throws
            // ArgumentOutOfRangeException, which leaves Execute without writing a reply.
            VersionDatabaseType minimumSupportedVersionOf = (VersionDatabaseType) _client.ReadInt32();
            string result = _service.GetMinimumSupportedVersionOf(minimumSupportedVersionOf);

            _client.WriteString(result, true);
        }
    }
}
