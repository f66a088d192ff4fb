/*
 * Builds a socket-based settings client for the named server, giving each call its own new client
 * factory.
 */
using Galdalin.Engagement.Services.Client;

namespace Galdalin.Engagement.BL.Features.DatabaseSettings
{
    public class DatabaseSettingsClientFactory : IDatabaseSettingsClientFactory
    {
        public IDatabaseSettingsClient DatabaseSettingsClient(string serverName)
        {
            return new SocketDatabaseSettingsClient(serverName, new ClientFactory());
        }
    }
}
