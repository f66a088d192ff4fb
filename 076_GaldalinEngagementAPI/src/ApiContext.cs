/*
 * Holds one signed-in session: the database machine, the central flag, the staff member's id and
 * the broker token that ApiInvoker checks before each call. Disposing it revokes that token
 * through a broker client for the same machine.
 */
using System;
using Galdalin.Engagement.BL.Features.Broker;
using Galdalin.Engagement.BL.Features.Broker.Resolvers;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.API
{
    internal class ApiContext : IApiContext, IDisposable
    {
        private readonly string _machineName;
        private readonly bool _isCentral;
        private readonly StaffGuid _staffGuid;
        /// <summary>
        /// Not readonly because Dispose clears it once the token has been revoked.
        /// </summary>
        private IToken _token;
        private readonly IBrokerClientFactory _brokerClientFactory;

        public string MachineName
        {
            get { return this._machineName; }
        }

        public bool IsCentral
        {
            get { return this._isCentral; }
        }

        public StaffGuid StaffGuid
        {
            get { return this._staffGuid; }
        }

        public IToken Token
        {
            get { return this._token; }
            private set
            {
                this._token = value;
            }
        }

        /// <summary>
        /// The token is expected to have been granted by a broker for machineName, since Dispose
        /// revokes it on that machine.
        /// </summary>
        internal ApiContext(string machineName, bool isCentral, StaffGuid staffGuid, IToken token, IBrokerClientFactory brokerClientFactory)
        {
            this._machineName = machineName;
            this._isCentral = isCentral;
            this._staffGuid = staffGuid;
            this.Token = token;
            this._brokerClientFactory = brokerClientFactory;
        }

        /// <summary>
        /// A null token skips the broker, so a second Dispose does nothing.
        /// </summary>
        public void Dispose()
        {
            if (this.Token != null)
            {
                using (var client = this._brokerClientFactory.CreateBrokerClient(new EngagementBrokerInfo(this.MachineName))){
                    client.RevokeToken(this.Token);
                    // Cleared only after RevokeToken returns, so if revoking throws, the token
                    // stays set and a later Dispose tries again.
                    this.Token = null;
                }
            }
        }
    }
}
