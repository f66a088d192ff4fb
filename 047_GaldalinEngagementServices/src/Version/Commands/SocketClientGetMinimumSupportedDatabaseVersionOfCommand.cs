/*
 * Client side of the minimum-supported database version request: writes request code 3, then the
 * database type as an Int32, then reads one string as the reply.
 */
using System;
using Galdalin.Engagement.Services.Client;

namespace Galdalin.Engagement.Services.Version.Commands
{
    public class SocketClientGetMinimumSupportedDatabaseVersionOfCommand
    {
        private readonly IClient _client;
        private readonly VersionDatabaseType _minimumSupportedVersionOf;

        public SocketClientGetMinimumSupportedDatabaseVersionOfCommand(IClient client, VersionDatabaseType minimumSupportedVersionOf)
        {
            _client = client;
            _minimumSupportedVersionOf = minimumSupportedVersionOf;
        }

        public string Execute()
        {
            // Code 3 is the only code that pairs a minimum-supported lookup with a database type
            // argument.
            _client.WriteInt32(3, false);
            _client.WriteInt32((Int32)_minimumSupportedVersionOf, true);

            return _client.ReadString();
        }
    }
}
