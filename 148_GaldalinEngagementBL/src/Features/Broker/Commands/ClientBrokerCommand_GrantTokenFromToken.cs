/*
 * Client half of granting a token from an existing one. It sends the command code and the original
 * token as type name plus XML, then reads a boolean. On true it reads the new token's type name
 * and XML; on false it returns null.
 */
using System;
using Galdalin.Engagement.Services.Client;
using Galdalin.CommonLibrary.Xml.Serialization;

namespace Galdalin.Engagement.BL.Features.Broker.Commands
{
    public class ClientBrokerCommand_GrantTokenFromToken
    {
        private readonly IClient _client;
        private readonly IToken _originalToken;

        public ClientBrokerCommand_GrantTokenFromToken(IClient client, IToken originalToken)
        {
            _client = client;
            _originalToken = originalToken;
        }

        public IToken Execute()
        {
            _client.WriteInt32((int)BrokerCommandType.GrantTokenFromToken, false);
            _client.WriteString(_originalToken.GetType().AssemblyQualifiedName, false);
            _client.WriteString(_originalToken.ToXmlString(), true);

            // False arrives both when the server rejects the sent type name and when the service
            // grants nothing.
            var tokenExists = _client.ReadBoolean();
            if (tokenExists)
            {
                string originalTokenTypeQualifiedName = _client.ReadString();
                IToken newToken = IXmlSerializableExtensions.Deserialize(_client.ReadString(), Type.GetType(originalTokenTypeQualifiedName)) as IToken;

                return newToken;
            }

            return null;
        }
    }
}
