/*
 * Client side of the application-version request: writes request code 0, then the application type
 * as an Int32, and blocks reading the one string the server-side command writes back.
 */
using System;
using Galdalin.Engagement.Services.Client;

namespace Galdalin.Engagement.Services.Version.Commands
{
    public class SocketClientGetApplicationVersionOfCommand
    {
        private readonly IClient _client;
        private readonly VersionApplicationType _versionOf;

        public SocketClientGetApplicationVersionOfCommand(IClient client, VersionApplicationType versionOf)
        {
            _client = client;
            _versionOf = versionOf;
        }

        public string Execute()
        {
            _client.WriteInt32(0, false);
            _client.WriteInt32((Int32)_versionOf, true);

            return _client.ReadString();
        }
    }
}
