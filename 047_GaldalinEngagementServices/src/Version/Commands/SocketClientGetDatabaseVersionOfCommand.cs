/*
 * Client side of the database-version request: sends request code 2, then the database type as an
 * Int32 on the shared client, and returns the single string read back as the reply.
 */
using System;
using Galdalin.Engagement.Services.Client;

namespace Galdalin.Engagement.Services.Version.Commands
{
    public class SocketClientGetDatabaseVersionOfCommand
    {
        private readonly IClient _client;
        private readonly VersionDatabaseType _versionOf;

        public SocketClientGetDatabaseVersionOfCommand(IClient client, VersionDatabaseType versionOf)
        {
            _client = client;
            _versionOf = versionOf;
        }

        public string Execute()
        {
            _client.WriteInt32(2, false);
            _client.WriteInt32((Int32)_versionOf, true);

            return _client.ReadString();
        }
    }
}
