using System;
using Galdalin.Engagement.BL.Features.Broker;

namespace Galdalin.TrialBalance.Api
{
    /// <summary>
    /// Concrete Api Context for use in client Api.
    /// </summary>
    internal class ApiContext : IApiContext, IDisposable
    {
        /// <summary>
        /// Used only in Dispose, to reach the broker that revokes the token.
        /// </summary>
        private readonly IBrokerClientFactory _brokerClientFactory;

        /// <summary>
        /// Name of the machine.
        /// </summary>
        public string MachineName { get; }

        /// <summary>
        /// Returns whether the server for the Api Context is a central or local instance.  Some commands are not available
        /// on central servers because they change the state of the server.
        /// </summary>
        public bool IsCentral { get; }

        /// <summary>
        /// The unique identifier of the staff associated with the token being presented with this Api Context.
        /// </summary>
        public Guid StaffGuid { get; }

        /// <summary>
        /// Represents a security token that the server can use to check authentication and authorisation
        /// for remote execution of Api operations.
        /// </summary>
        public IToken Token { get; private set; }

        /// <summary>
        /// Is TB license available
        /// </summary>
        public bool HasTbLicense { get; }

        // Internal constructor.  This prevents client code shortcutting the Api Context provider.
        internal ApiContext(string machineName, bool isCentral, Guid staffGuid, IToken token, IBrokerClientFactory brokerClientFactory, bool hasTbLicense, bool isDefaultAdmin)
        {
            MachineName = machineName;
            IsCentral = isCentral;
            StaffGuid = staffGuid;
            // A default admin is treated as licensed even when no TB license was granted.
            HasTbLicense = hasTbLicense || isDefaultAdmin;

            Token = token;
            _brokerClientFactory = brokerClientFactory;
        }

        /// <summary>
        /// Dispose logic for Api Context.
        /// If the Token has been acquired by this Api Context, this will be revoked for you. 
        /// </summary>
        public void Dispose()
        {
            // Dispose is idempotent: Token is cleared after revocation, so a second call does
            // nothing.
            if (Token != null)
            {
                using (var broker = _brokerClientFactory.CreateBrokerClient(new EngagementBrokerInfo(MachineName)))
                {
                    //We have acquired the token so revoke it ourselves to ensure we tidy up after ourselves.
                    broker.RevokeToken(Token);
                    // Token is cleared only after RevokeToken returns. If revocation throws, the
                    // token stays set and a later Dispose will try again.
                    Token = null;
                }
            }
        }
    }
}
