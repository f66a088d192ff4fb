/*
 * Declares a COM-visible broker client that grants, revokes and checks IComToken values.
 * GrantTokenFromRemoteBroker takes an existing token plus a second broker's info.
 */
namespace Galdalin.Engagement.Facade.Com.Authentication {
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.Guid("0ACAB815-D7E8-4EF9-82B7-0BECF13DBCDB")]
    public interface IComBrokerClient {
        IComToken GrantToken();
        IComToken GrantTokenFromRemoteBroker(IComToken originalToken, IComBrokerInfo brokerInfo);
        void RevokeToken(IComToken token);
        bool IsTokenValid(IComToken token);
    }
}
