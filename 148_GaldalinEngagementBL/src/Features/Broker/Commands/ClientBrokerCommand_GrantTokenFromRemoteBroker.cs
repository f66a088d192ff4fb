/*
 * Client half of a grant through a remote broker. It sends the command code, then the original
 * token and the broker info, each as an assembly-qualified type name followed by its XML. The
 * server reads these four strings in the same order. A true boolean reply is followed by the new
 * token's type name and XML; on false the method returns null.
 */
using System;
using Galdalin.Engagement.Services.Client;
using Galdalin.CommonLibrary.Xml.Serialization;

namespace Galdalin.Engagement.BL.Features.Broker.Commands
{
    public class ClientBrokerCommand_GrantTokenFromRemoteBroker
    {
        private readonly IClient _client;
        private readonly IToken _originalToken;
        private readonly IBrokerInfo _brokerInfo;

        public ClientBrokerCommand_GrantTokenFromRemoteBroker(IClient client, IToken originalToken, IBrokerInfo brokerInfo)
        {
            _client = client;
            _originalToken = originalToken;
            _brokerInfo = brokerInfo;
        }

        public IToken Execute()
        {
            _client.WriteInt32((int)BrokerCommandType.GrantTokenFromRemoteBroker, false);
            
            _client.WriteString(_originalToken.GetType().AssemblyQualifiedName, false);
            _client.WriteString(_originalToken.ToXmlString(), true);

            _client.WriteString(_brokerInfo.GetType().AssemblyQualifiedName, false);
            _client.WriteString(_brokerInfo.ToXmlString(), true);

            // The server writes false either when it rejects one of the type names or when no
            // token is granted, and sends nothing after it in both cases.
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
