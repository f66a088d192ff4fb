using Galdalin.Engagement.BL.Features.Broker;
using Galdalin.Engagement.Services.Client;

namespace Galdalin.Engagement.BL.Features.BinManager
{
    /// <summary>
    /// Represents a factory for building Bin Manager Clients.
    /// </summary>
    /// <seealso cref="Galdalin.Engagement.BL.Features.BinManager.IBinManagerClientFactory" />
    public class BinManagerClientFactory : IBinManagerClientFactory
    {
        /// <summary>
        /// Builds a Bin Manager Client for the specified Server Name.
        /// </summary>
        /// <param name="serverName">The Server Name.</param>
        /// <returns>IBinManagerClient.</returns>
        public IBinManagerClient BinManagerClient(string serverName)
        {
            // Each call builds a new client with its own factories; no connection exists until its
            // first command, and the caller owns the returned client and must dispose it.
            return new SocketBinManagerClient(serverName, new ClientFactory(), new BrokerClientFactory());
        }
    }
}
