/*
 * Server half of the plain grant. It reads no payload, asks the broker service for a new token and
 * writes it back as assembly-qualified type name followed by XML.
 */
using Galdalin.Engagement.Services.Client;
using Galdalin.CommonLibrary.Xml.Serialization;

namespace Galdalin.Engagement.BL.Features.Broker.Commands
{
    public class ServerBrokerCommand_GrantToken: IServerBrokerCommand
    {
        private readonly IClient _client;
        private readonly IBrokerService _brokerService;

        public ServerBrokerCommand_GrantToken(IClient client, IBrokerService brokerService)
        {
            _client = client;
            _brokerService = brokerService;
        }

        public void Execute()
        {
            // The reply carries no leading boolean, unlike the other grant commands, because the
            // client reads the type name straight away.
            IToken token = _brokerService.GrantToken();
                        
            _client.WriteString(token.GetType().AssemblyQualifiedName, false);
            _client.WriteString(token.ToXmlString(), true);            
        }
    }
}
