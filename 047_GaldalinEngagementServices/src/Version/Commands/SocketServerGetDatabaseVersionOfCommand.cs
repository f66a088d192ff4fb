/*
 * Server side of the database-version request: reads the database type as an Int32, asks the
 * version service for its version and writes that string as the reply.
 */
using System;
using Galdalin.Engagement.Services.Client;

namespace Galdalin.Engagement.Services.Version.Commands
{
    public class SocketServerGetDatabaseVersionOfCommand : ISocketServerVersionCommand
    {
        private readonly IClient _client;
        private readonly IVersionService _service;

        public SocketServerGetDatabaseVersionOfCommand(IClient client, IVersionService service)
        {
            _client = client;
            _service = service;
        }

        public void Execute()
        {
            // Only the argument is read here, so the request code the client sent first must
            // already have been consumed before Execute runs; an undefined value makes
            // VersionService throw ArgumentOutOfRangeException.
            VersionDatabaseType versionOf = (VersionDatabaseType)_client.ReadInt32();
            string result = _service.GetVersionOf(versionOf);

            _client.WriteString(result, true);
        }
    }
}
