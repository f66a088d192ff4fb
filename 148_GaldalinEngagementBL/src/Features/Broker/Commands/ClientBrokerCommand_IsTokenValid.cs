/*
 * Asks the broker whether a token is valid by sending the command code and the token as type name
 * plus XML, then returning the single boolean the server writes back.
 */
using Galdalin.Engagement.Services.Client;
using Galdalin.CommonLibrary.Xml.Serialization;

namespace Galdalin.Engagement.BL.Features.Broker.Commands
{
    public class ClientBrokerCommand_IsTokenValid
    {
        private readonly IClient _client;
        private readonly IToken _token;

        public ClientBrokerCommand_IsTokenValid(IClient client, IToken token)
        {
            _client = client;
            _token = token;
        }

        public bool Execute()
        {            
            _client.WriteInt32((int)BrokerCommandType.IsTokenValid, false);

            _client.WriteString(_token.GetType().AssemblyQualifiedName,false);
            _client.WriteString(_token.ToXmlString(),true);

            // The server also answers false when the sent type name does not resolve to an IToken
            // type.
            var b = _client.ReadBoolean();

            return b;
        }
    }
}
