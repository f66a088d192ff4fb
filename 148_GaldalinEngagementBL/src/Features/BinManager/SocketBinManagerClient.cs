using System;
using Galdalin.CommonLibrary.Xml.Serialization;
using Galdalin.Engagement.BL.Features.BinManager.Commands;
using Galdalin.Engagement.BL.Features.BinManager.Models;
using Galdalin.Engagement.BL.Features.Broker;
using Galdalin.Engagement.Services.Client;

namespace Galdalin.Engagement.BL.Features.BinManager
{
    /// <summary>
    /// Represents a Socket Bin Manager Client.
    /// </summary>
    /// <seealso cref="Galdalin.Engagement.BL.Features.BinManager.IBinManagerClient" />
    public class SocketBinManagerClient : IBinManagerClient
    {
        /// <summary>
        /// The timeout in milliseconds (1 minute).
        /// </summary>
        public const int Timeout = 60 * 1000;

        /// <summary>
        /// The client factory.
        /// </summary>
        private readonly IClientFactory _clientFactory;

        /// <summary>
        /// The server name.
        /// </summary>
        private readonly string _serverName;

        /// <summary>
        /// The client.
        /// </summary>
        private IClient _client;

        /// <summary>
        /// The broker client factory.
        /// </summary>
        private readonly IBrokerClientFactory _brokerClientFactory;

        /// <summary>
        /// Initializes a new instance of the <see cref="SocketBinManagerClient"/> class.
        /// </summary>
        /// <param name="serverName">The server name.</param>
        /// <param name="clientFactory">The client factory.</param>
        /// <param name="brokerClientFactory">The broker client factory.</param>
        public SocketBinManagerClient(string serverName, IClientFactory clientFactory, IBrokerClientFactory brokerClientFactory)
        {
            _serverName = serverName;
            _clientFactory = clientFactory;
            _brokerClientFactory = brokerClientFactory;
        }

        /// <summary>
        /// Disposes an instance of the <see cref="SocketBinManagerClient"/> class.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);

            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Disposes an instance of the <see cref="SocketBinManagerClient"/> class.
        /// </summary>
        /// <param name="ignored">Ignored.</param>
        protected virtual void Dispose(bool ignored)
        {
            // Clearing _client makes a second Dispose a no-op; errors raised while closing are
            // swallowed.
            try
            {
                if (_client != null)
                {
                    _client.Dispose();
                    _client = null;
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Connects to the server.
        /// </summary>
        private void Connect()
        {
            // The connection is opened once and reused by later commands. After a failed handshake
            // _client is null again, so the next call starts over.
            if (_client == null)
            {
                _client = _clientFactory.CreateIClient(_serverName);
                try
                {
                    // The opening Int32 and then the broker token must go out in this order before
                    // any bin command is written on this connection.
                    _client.WriteInt32(2, false);
                    Authenticate();
                }
                catch
                {
                    // A failure while disposing is swallowed so that the handshake exception is
                    // the one rethrown; throw; keeps its stack trace.
                    try
                    {
                        _client.Dispose();
                    }
                    catch (Exception) { }
                    _client = null;
                    throw;
                }
            }
        }

        /// <summary>
        /// Executes the Create Bin Command.
        /// </summary>
        /// <param name="model">The Create Bin Command Model.</param>
        [EngagementMethodExceptionAspect]
        public void CreateBin(CreateBinCommandModel model)
        {
            // Connect must run first: _client is null before the first call and after Dispose.
            Connect();

            new SocketClientCreateBinCommand(_client, model).Execute();
        }

        /// <summary>
        /// Executes the Delete Bin Command.
        /// </summary>
        /// <param name="model">The Delete Bin Command Model.</param>
        [EngagementMethodExceptionAspect]
        public void DeleteBin(DeleteBinCommandModel model)
        {
            Connect();

            new SocketClientDeleteBinCommand(_client, model).Execute();
        }

        /// <summary>
        /// Authenticates this instance.
        /// </summary>
        private void Authenticate()
        {
            // The local machine's broker grants a token, and that token is then exchanged through
            // the same broker for one from the broker on _serverName.
            var localBrokerInfo = new EngagementBrokerInfo(Environment.MachineName);
            var remoteBrokerInfo = new EngagementBrokerInfo(_serverName);

            var localBrokerClient = _brokerClientFactory.CreateBrokerClient(localBrokerInfo);
            var localBrokerToken = localBrokerClient.GrantToken();
            var remoteBrokerToken = localBrokerClient.GrantTokenFromRemoteBroker(localBrokerToken, remoteBrokerInfo);

            // The token goes out as XML, followed by its assembly-qualified type name so the
            // concrete type travels with it.
            _client.WriteString(remoteBrokerToken.ToXmlString(), false);
            _client.WriteString(remoteBrokerToken.GetType().AssemblyQualifiedName);
        }
    }
}
