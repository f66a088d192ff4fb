/*
 * Wraps the broker and token API in COM-visible objects. The factory creates broker info for a
 * machine name and broker clients built from that info. It also rebuilds tokens from an XML string
 * and a type name. The internal wrappers ComBrokerClient, ComBrokerInfo and ComToken each hold one
 * inner object. Methods that receive a COM interface cast it back to its wrapper to reach that
 * object, so arguments must be wrappers created here. A token round-trips as the pair ToXmlString
 * and GetTypeString, which CreateToken accepts.
 */
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Xml.Serialization;

using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Xml.Serialization;
using Galdalin.Engagement.BL.Features.Broker;

namespace Galdalin.Engagement.Facade.Com.Authentication
{
    [ComVisible(true)]
    [ComDefaultInterface(typeof (IComAuthenticationServiceFactory))]
    [Guid("13A5A8C7-3F4D-47D0-B399-132269916929")]
    public class ComAuthenticationServiceFactory : IComAuthenticationServiceFactory
    {
        /// <summary>
        /// Each factory instance creates one broker client factory and uses it for every
        /// CreateBrokerClient call.
        /// </summary>
        private readonly IBrokerClientFactory _brokerClientFactory = new BrokerClientFactory();

        [ExceptionTrace(ExceptionDisposition.Rethrow)]
        public IComBrokerInfo CreateEngagementBrokerInfo(string machineName)
        {
            return new ComBrokerInfo(new EngagementBrokerInfo(machineName));
        }

        [ExceptionTrace(ExceptionDisposition.Rethrow)]
        public IComBrokerClient CreateBrokerClient(IComBrokerInfo brokerInfo)
        {
            // The cast succeeds only for a ComBrokerInfo, such as one returned by
            // CreateEngagementBrokerInfo. Any other IComBrokerInfo implementation throws
            // InvalidCastException.
            var brokerInfoCom = (ComBrokerInfo) brokerInfo;
            return new ComBrokerClient(_brokerClientFactory.CreateBrokerClient(brokerInfoCom.BrokerInfo));
        }

        [ExceptionTrace(ExceptionDisposition.Rethrow)]
        public IComToken CreateToken(string xmlString, string type)
        {
            // Type.GetType(string) returns null for a name it cannot resolve. A name from
            // GetTypeString is assembly-qualified, so it resolves outside the current assembly
            // too.
            var tokenType = System.Type.GetType(type);
            // Rejecting unresolved types and types that are not both IToken and IXmlSerializable
            // means the deserializer only builds token types. It also makes the cast to IToken
            // below always succeed.
            if (tokenType == null
                || !typeof(IToken).IsAssignableFrom(tokenType)
                || !typeof(IXmlSerializable).IsAssignableFrom(tokenType))
            {
                throw new System.ArgumentException("The type is not a serializable token type.", "type");
            }
            return new ComToken((IToken) IXmlSerializableExtensions.Deserialize(xmlString, tokenType));
        }
    }

    internal class ComBrokerClient : IComBrokerClient
    {
        private readonly IBrokerClient _brokerClient;

        public ComBrokerClient(IBrokerClient brokerClient)
        {
            _brokerClient = brokerClient;
        }

        [ExceptionTrace(ExceptionDisposition.Rethrow)]
        public IComToken GrantToken()
        {
            return new ComToken(_brokerClient.GrantToken());
        }

        [ExceptionTrace(ExceptionDisposition.Rethrow)]
        public IComToken GrantTokenFromRemoteBroker(IComToken originalToken, IComBrokerInfo brokerInfo)
        {
            // Both arguments must be wrappers made by this factory; the unwrapped token and broker
            // info are what the inner client uses.
            var tokenCom = (ComToken) originalToken;
            var brokerInfoCom = (ComBrokerInfo) brokerInfo;
            return new ComToken(_brokerClient.GrantTokenFromRemoteBroker(tokenCom.Token, brokerInfoCom.BrokerInfo));
        }

        [ExceptionTrace(ExceptionDisposition.Rethrow)]
        public void RevokeToken(IComToken token)
        {
            var tokenCom = (ComToken) token;
            _brokerClient.RevokeToken(tokenCom.Token);
        }

        [ExceptionTrace(ExceptionDisposition.Rethrow)]
        public bool IsTokenValid(IComToken token)
        {
            var tokenCom = (ComToken) token;
            return _brokerClient.IsTokenValid(tokenCom.Token);
        }
    }

    internal class ComBrokerInfo : IComBrokerInfo
    {
        [ExceptionTrace(ExceptionDisposition.Rethrow)]
        public IBrokerInfo BrokerInfo { get; private set; }

        public ComBrokerInfo(IBrokerInfo brokerInfo)
        {
            BrokerInfo = brokerInfo;
        }
    }

    internal class ComToken : IComToken
    {
        [ExceptionTrace(ExceptionDisposition.Rethrow)]
        public IToken Token { get; private set; }

        public ComToken(IToken token)
        {
            Token = token;
        }

        [ExceptionTrace(ExceptionDisposition.Rethrow)]
        public string ToXmlString()
        {
            // The token must implement IXmlSerializable. Paired with GetTypeString, this XML lets
            // CreateToken rebuild an equal token.
            return IXmlSerializableExtensions.ToXmlString((IXmlSerializable) Token);
        }

        [ExceptionTrace(ExceptionDisposition.Rethrow)]
        public string GetTypeString()
        {
            // An assembly-qualified name is used so that Type.GetType in CreateToken can find the
            // type in whichever assembly defines it.
            return Token.GetType().AssemblyQualifiedName;
        }
    }
}
