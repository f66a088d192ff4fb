/*
 * Server half of the validity check. It reads a token as type name plus XML, deserializes it into
 * the named type if that type implements IToken, and writes back the broker service's verdict as
 * one boolean.
 */
using System;
using Galdalin.Engagement.Services.Client;
using Galdalin.CommonLibrary.Xml.Serialization;

namespace Galdalin.Engagement.BL.Features.Broker.Commands
{
    public class ServerBrokerCommand_IsTokenValid: IServerBrokerCommand
    {
        private readonly IClient _client;
        private readonly IBrokerService _brokerService;

        public ServerBrokerCommand_IsTokenValid(IClient client, IBrokerService brokerService)
        {
            _client = client;
            _brokerService = brokerService;
        }

        public void Execute()
        {            
            string tokenTypeQualifiedName = _client.ReadString();
            string tokenXml = _client.ReadString();
            // An unresolved or non-IToken name is answered with false without asking the service.
            Type tokenType = Token.FindExpectedType(tokenTypeQualifiedName, typeof(IToken));
            if (tokenType == null)
            {
                _client.WriteBoolean(false, true);
                return;
            }
            IToken token = IXmlSerializableExtensions.Deserialize(tokenXml, tokenType) as IToken;
            bool tokenValidated = _brokerService.IsTokenValid(token);

            // This boolean is the whole reply in both branches.
            _client.WriteBoolean(tokenValidated, true);
        }
    }
}
