/*
 * Chooses the IVersionClient for a server name: the in-process VersionService when the name
 * matches this machine's name ignoring case, otherwise a SocketVersionClient; for example "host"
 * against machine name "HOST" stays local.
 */
using System;
using Galdalin.Engagement.Services.Client;

namespace Galdalin.Engagement.Services.Version
{
    public class VersionClientFactory : IVersionClientFactory
    {
        public IVersionClient CreateVersionClient(String serverName)
        {
            return
                String.Equals(serverName, Environment.MachineName, StringComparison.CurrentCultureIgnoreCase)
                    ? (IVersionClient)new VersionService()
                    : new SocketVersionClient(serverName, new ClientFactory());
        }
    }
}
