/*
 * Server half of granting a token from an existing one. It reads a type name and XML, rejects
 * names that do not resolve to an IToken type, and deserializes the original token. The broker
 * service then derives a new token from it, and the reply is a boolean followed, on success, by
 * the new token's type name and XML.
 */
using System;
using Galdalin.Engagement.Services.Client;
using Galdalin.CommonLibrary.Xml.Serialization;

namespace Galdalin.Engagement.BL.Features.Broker.Commands
{
    public class ServerBrokerCommand_GrantTokenFromToken: IServerBrokerCommand
    {
        private readonly IClient _client;
        private readonly IBrokerService _brokerService;

        public ServerBrokerCommand_GrantTokenFromToken(IClient client, IBrokerService brokerService)
        {
            _client = client;
            _brokerService = brokerService;
        }

        public void Execute()
        {
            string tokenTypeQualifiedName = _client.ReadString();
            string tokenXml = _client.ReadString();

            // A rejected name is answered with false and ends the command, which the client reads
            // the same way as a refused grant.
            Type tokenType = Token.FindExpectedType(tokenTypeQualifiedName, typeof(IToken));
            if (tokenType == null)
            {
                _client.WriteBoolean(false, true);
                return;
            }

            IToken originalToken = IXmlSerializableExtensions.Deserialize(tokenXml, tokenType) as IToken;           
            IToken token = _brokerService.GrantTokenFromToken(originalToken);

            // The second argument is true only when no token strings follow.
            _client.WriteBoolean(token != null, token == null);

            if (token != null)
            {                
                _client.WriteString(token.GetType().AssemblyQualifiedName, false);
                _client.WriteString(token.ToXmlString(), true);
            }
        }
    }
}
