using System;
using System.Net.Security;
using System.Reflection;
using System.ServiceModel;
using System.ServiceModel.Description;
using Galdalin.Engagement.WcfServices.LocalProxy;
using Galdalin.Engagement.WcfServices;
using Xunit;

namespace PasswordService.Tests
{
    public class WcfPasswordManagerTests
    {
        private static IWcfPasswordManager CreateService()
        {
            // The service's constructor is private: WCF creates it per call; so does this test.
            return (IWcfPasswordManager)Activator.CreateInstance(typeof(Galdalin.Engagement.WcfServices.WcfPasswordManager), true);
        }

        [Fact]
        public void ServiceEndpointIsTheNamedPipeAndBindingTheLocalProxyCalls()
        {
            EndpointAddress proxyAddress;
            NetNamedPipeBinding proxyBinding;
            using (var proxy = new WcfPwdMgrLocalProxy())
            {
                proxyAddress = (EndpointAddress)ProxyField(proxy, "_endPoint");
                proxyBinding = (NetNamedPipeBinding)ProxyField(proxy, "_netNamedPipeBinding");
            }
            // The host is described, not opened: an opened net.pipe listener leaves a thread that Mono aborts on.
            var host = new ServiceHost(typeof(Galdalin.Engagement.WcfServices.WcfPasswordManager),
                new Uri("net.pipe://localhost/Galdalin.Engagement.WcfServices"));
            var endpoint = host.AddServiceEndpoint(typeof(IWcfPasswordManager), proxyBinding, "WcfPasswordManager");
            Assert.Equal(proxyAddress.Uri, endpoint.Address.Uri);
            Assert.Equal(NetNamedPipeSecurityMode.Transport, proxyBinding.Security.Mode);
            Assert.Equal(ProtectionLevel.EncryptAndSign, proxyBinding.Security.Transport.ProtectionLevel);
            Assert.Equal(endpoint.Contract.Operations.Count,
                ContractDescription.GetContract(typeof(IWcfPasswordManager), typeof(WcfPasswordManagerClient)).Operations.Count);
        }

        private static object ProxyField(WcfPwdMgrLocalProxy proxy, string name)
        {
            return typeof(WcfPwdMgrLocalProxy).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(proxy);
        }

        [Fact]
        public void WrongHandshakeGetsNothingAndChangesNothing()
        {
            var service = CreateService();
            Assert.Equal(string.Empty, service.GetPassword("wrong"));
            Assert.Equal(string.Empty, service.GetData("wrong", 1));
            Assert.Equal(string.Empty, service.GetRemotePassword("wrong", "OTHERPC"));
            Assert.Null(service.GetEncryptedPassword("wrong"));
            // A refused caller is told the change went through, and nothing is touched.
            Assert.True(service.SetPassword("wrong", "new"));
        }

        [Fact]
        public void RightHandshakeTriesTheChangeAndReportsItsFailure()
        {
            // With the right handshake the service changes the se login on the local SQL instance
            // first; no SQL Server is here, so it reports failure.
            var service = CreateService();
            Assert.False(service.SetPassword(new Galdalin.Engagement.WcfServices.StringObfuscator().GetHandshake(), "new"));
        }

        [Fact]
        public void CachedPasswordIsFoundByMachineNameInAnyCaseUntilItExpires()
        {
            var cache = new CacheManager();
            bool expired;

            Assert.Equal(string.Empty, cache.GetCachedPassword("SERVER1", out expired));
            Assert.True(expired);

            cache.CacheThePassword("Server1", "first");
            cache.CacheThePassword("SERVER1", "second");
            Assert.Equal("second", cache.GetCachedPassword("server1", out expired));
            Assert.False(expired);
        }
    }
}
