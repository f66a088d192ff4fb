/*
 * Server half of a grant through a remote broker. It reads the original token and the broker info,
 * each as type name plus XML, checks both names against the interface they must implement and
 * deserializes them. It passes both to the broker service and replies with a boolean. When a token
 * was granted, the boolean is followed by the token's type name and XML.
 */
using System;
using Galdalin.Engagement.Services.Client;
using Galdalin.CommonLibrary.Xml.Serialization;

namespace Galdalin.Engagement.BL.Features.Broker.Commands
{
    public class ServerBrokerCommand_GrantTokenFromRemoteBroker: IServerBrokerCommand
    {
        private readonly IClient _client;
        private readonly IBrokerService _brokerService;

        public ServerBrokerCommand_GrantTokenFromRemoteBroker(IClient client, IBrokerService brokerService)
        {
            _client = client;
            _brokerService = brokerService;
        }

        public void Execute()
        {
            string tokenTypeQualifiedName = _client.ReadString();
            string tokenXml = _client.ReadString();
            string brokerTypeQualifiedName = _client.ReadString();
            string brokerXml = _client.ReadString();

            // Both names are checked before any XML is deserialized, so text naming a type that is
            // missing or does not implement the expected interface is never turned into an object.
            Type tokenType = Token.FindExpectedType(tokenTypeQualifiedName, typeof(IToken));
            Type brokerType = Token.FindExpectedType(brokerTypeQualifiedName, typeof(IBrokerInfo));
            if (tokenType == null || brokerType == null)
            {
                _client.WriteBoolean(false, true);
                return;
            }

            IToken originalToken = IXmlSerializableExtensions.Deserialize(tokenXml, tokenType) as IToken;
            IBrokerInfo brokerInfo = IXmlSerializableExtensions.Deserialize(brokerXml, brokerType) as IBrokerInfo;

            IToken token = _brokerService.GrantTokenFromRemoteBroker(originalToken, brokerInfo);

            // The second argument is true only when no token strings follow this boolean.
            _client.WriteBoolean(token != null, token == null);

            if (token != null)
            {
                _client.WriteString(token.GetType().AssemblyQualifiedName, false);
                _client.WriteString(token.ToXmlString(), true);
            }
        }
    }
}
