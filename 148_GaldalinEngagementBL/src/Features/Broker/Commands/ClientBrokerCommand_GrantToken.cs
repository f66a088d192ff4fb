/*
 * Client half of the plain grant: it sends only the GrantToken code, then reads an
 * assembly-qualified type name followed by that type's XML and rebuilds the token from the two.
 */
using System;
using Galdalin.Engagement.Services.Client;
using Galdalin.CommonLibrary.Xml.Serialization;

namespace Galdalin.Engagement.BL.Features.Broker.Commands
{
    public class ClientBrokerCommand_GrantToken
    {
        private readonly IClient _client;

        public ClientBrokerCommand_GrantToken(IClient client)
        {
            _client = client;
        }

        public IToken Execute()
        {            
            _client.WriteInt32((int)BrokerCommandType.GrantToken, true);
            
            string originalTokenTypeQualifiedName = _client.ReadString();             
            // The type name read on the previous line picks the concrete type to deserialize into;
            // `as` yields null if the result is not an IToken.
            IToken newToken = IXmlSerializableExtensions.Deserialize(_client.ReadString(), Type.GetType(originalTokenTypeQualifiedName)) as IToken;

            return newToken;
        }
    }
}
