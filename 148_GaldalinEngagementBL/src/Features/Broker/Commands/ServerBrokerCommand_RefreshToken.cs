/*
 * Server half of a refresh. It reads a token as type name plus XML and hands it to the broker
 * service. Nothing is written back to the client.
 */
using System;
using Galdalin.Engagement.Services.Client;
using Galdalin.CommonLibrary.Xml.Serialization;

namespace Galdalin.Engagement.BL.Features.Broker.Commands
{
    public class ServerBrokerCommand_RefreshToken: IServerBrokerCommand
    {
        private readonly IClient _client;
        private readonly IBrokerService _brokerService;

        public ServerBrokerCommand_RefreshToken(IClient client, IBrokerService brokerService)
        {
            _client = client;
            _brokerService = brokerService;
        }

        public void Execute()
        {
            string tokenTypeQualifiedName = _client.ReadString();
            string tokenXml = _client.ReadString();

            Type tokenType = Token.FindExpectedType(tokenTypeQualifiedName, typeof(IToken));
            // A rejected type name does not stop the command: the service is still called, with
            // null. Example: a name that resolves to a type not implementing IToken yields null
            // here.
            IToken originalToken = tokenType != null
                ? IXmlSerializableExtensions.Deserialize(tokenXml, tokenType) as IToken
                : null;
            _brokerService.RefreshToken(originalToken);            
        }
    }
}
