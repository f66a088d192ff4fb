/*
 * Declares a COM-visible factory whose outputs chain: broker info made from a machine name feeds
 * CreateBrokerClient, and CreateToken builds a token from an XML string and a type.
 */
namespace Galdalin.Engagement.Facade.Com.Authentication {
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.Guid("77956489-EA90-4766-A333-E781E8134352")]
    public interface IComAuthenticationServiceFactory {
        IComBrokerInfo CreateEngagementBrokerInfo(string machineName);
        IComBrokerClient CreateBrokerClient(IComBrokerInfo brokerInfo);
        IComToken CreateToken(string xmlString, string type);
    }
}
