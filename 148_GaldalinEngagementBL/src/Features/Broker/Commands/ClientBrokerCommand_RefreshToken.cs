/*
 * Sends the RefreshToken code followed by the token's type name and XML. The server writes no
 * reply for this command, so nothing is read back.
 */
using Galdalin.Engagement.Services.Client;
using Galdalin.CommonLibrary.Xml.Serialization;

namespace Galdalin.Engagement.BL.Features.Broker.Commands
{
    public class ClientBrokerCommand_RefreshToken
    {
        private readonly IClient _client;
        private readonly IToken _token;

        public ClientBrokerCommand_RefreshToken(IClient client, IToken token)
        {
            _client = client;
            _token = token;
        }

        public void Execute()
        {            
            _client.WriteInt32((int)BrokerCommandType.RefreshToken, false);
            _client.WriteString(_token.GetType().AssemblyQualifiedName, false);
            _client.WriteString(_token.ToXmlString(), true);
        }
    }
}
