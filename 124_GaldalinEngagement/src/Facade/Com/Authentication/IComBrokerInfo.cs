namespace Galdalin.Engagement.Facade.Com.Authentication {
    /// <summary>
    /// The broker a COM caller names: an opaque handle that the factory makes (CreateEngagementBrokerInfo) and takes
    /// back (CreateBrokerClient, GrantTokenFromRemoteBroker); COM reads nothing from it.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    public interface IComBrokerInfo {
    }
}
