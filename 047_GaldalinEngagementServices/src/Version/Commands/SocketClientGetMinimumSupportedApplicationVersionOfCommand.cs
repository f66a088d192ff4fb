/*
 * Client side of the minimum-supported application version request: sends request code 1 and the
 * application type as Int32 values, then reads one string reply.
 */
using System;
using Galdalin.Engagement.Services.Client;

namespace Galdalin.Engagement.Services.Version.Commands
{
    public class SocketClientGetMinimumSupportedApplicationVersionOfCommand
    {
        private readonly IClient _client;
        private readonly VersionApplicationType _minimumSupportedVersionOf;

        public SocketClientGetMinimumSupportedApplicationVersionOfCommand(IClient client, VersionApplicationType minimumSupportedVersionOf)
        {
            _client = client;
            _minimumSupportedVersionOf = minimumSupportedVersionOf;
        }

        public string Execute()
        {
            // Code 1 tells this request apart from the plain version request, which sends 0 with
            // the same kind of argument.
            _client.WriteInt32(1, false);
            _client.WriteInt32((Int32)_minimumSupportedVersionOf, true);

            return _client.ReadString();
        }
    }
}
