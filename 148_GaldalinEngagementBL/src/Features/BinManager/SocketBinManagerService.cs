/*
 * Serves one socket client for bin management. It first checks a serialized token with a broker
 * for the local machine, then loops, letting the factory read each action code and run the
 * matching command against one BinManagerService that this class owns.
 */
using System;
using Galdalin.Engagement.BL.Features.BinManager.Commands;
using Galdalin.Engagement.BL.Features.Broker;
using Galdalin.Engagement.Services.Client;
using Galdalin.CommonLibrary.Xml.Serialization;

namespace Galdalin.Engagement.BL.Features.BinManager
{
    public class SocketBinManagerService : IDisposable
    {
        private IBinManagerService _service;

        private readonly ISocketServerBinManagerCommandFactory _commandFactory;
        private readonly IBrokerClientFactory _brokerClientFactory;

        public SocketBinManagerService(ISocketServerBinManagerCommandFactory commandFactory,
            IBrokerClientFactory brokerClientFactory)
        {
            _commandFactory = commandFactory;
            // Created here rather than injected, so this class owns it and disposes it.
            _service = new BinManagerService();
            _brokerClientFactory = brokerClientFactory;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool ignored)
        {
            // The null-conditional call and the reset make a second Dispose a no-op.
            _service?.Dispose();
            _service = null;
        }

        public void HandleClient(IClient client)
        {
            // The handshake expects the serialized token, then its type name; a name Type.GetType
            // cannot resolve, or a type not implementing IToken, is rejected.
            var serializedToken = client.ReadString();
            var tokenTypeName = client.ReadString();
            var tokenType = Type.GetType(tokenTypeName);

            if (tokenType == null || !typeof(IToken).IsAssignableFrom(tokenType))
            {
                throw new UnauthorizedAccessException();
            }

            var token = (IToken)IXmlSerializableExtensions.Deserialize(serializedToken, tokenType);
            var brokerInfo = new EngagementBrokerInfo(Environment.MachineName);

            if (!_brokerClientFactory.CreateBrokerClient(brokerInfo).IsTokenValid(token))
            {
                throw new UnauthorizedAccessException();
            }

            // There is no break, so the loop ends only when the factory or a command throws, for
            // example on an unknown action code.
            while (true)
            {
                _commandFactory.CreateSocketServerBinManagerCommand(client, _service).Execute();
            }
        }
    }
}
