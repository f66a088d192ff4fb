/*
 * Server half of a revoke. It reads a token as type name plus XML, deserializes it and passes it
 * to the broker service, with no reply to the client.
 */
using System;
using Galdalin.Engagement.Services.Client;
using Galdalin.CommonLibrary.Xml.Serialization;

namespace Galdalin.Engagement.BL.Features.Broker.Commands
{
    public class ServerBrokerCommand_RevokeToken: IServerBrokerCommand
    {
        private readonly IClient _client;
        private readonly IBrokerService _brokerService;

        public ServerBrokerCommand_RevokeToken(IClient client, IBrokerService brokerService)
        {
            _client = client;
            _brokerService = brokerService;
        }

        public void Execute()
        {
            string tokenTypeQualifiedName = _client.ReadString();
            string tokenXml = _client.ReadString();

            Type tokenType = Token.FindExpectedType(tokenTypeQualifiedName, typeof(IToken));
            // Unlike refresh, a rejected type name throws and the service is not called. The
            // client receives nothing in either case.
            if (tokenType == null)
                throw new InvalidOperationException("Unexpected token type.");

            IToken originalToken = IXmlSerializableExtensions.Deserialize(tokenXml, tokenType) as IToken;
            _brokerService.RevokeToken(originalToken);
        }
    }
}
