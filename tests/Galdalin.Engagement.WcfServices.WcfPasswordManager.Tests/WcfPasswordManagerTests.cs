using System;
using System.Net.Security;
using System.ServiceModel;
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
        public void ServiceIsHostedOnTheNamedPipeTheLocalProxyCalls()
        {
            var host = new ServiceHost(typeof(Galdalin.Engagement.WcfServices.WcfPasswordManager),
                new Uri("net.pipe://localhost/Galdalin.Engagement.WcfServices"));
            var binding = new NetNamedPipeBinding(NetNamedPipeSecurityMode.Transport);
            binding.Security.Transport.ProtectionLevel = ProtectionLevel.EncryptAndSign;
            host.AddServiceEndpoint(typeof(IWcfPasswordManager), binding, "WcfPasswordManager");
            try
            {
                host.Open();
                Assert.Equal(CommunicationState.Opened, host.State);
                Assert.Equal("net.pipe://localhost/Galdalin.Engagement.WcfServices/WcfPasswordManager",
                    host.Description.Endpoints[0].Address.Uri.ToString());
            }
            finally
            {
                host.Close();
            }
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
            Assert.False(service.SetPassword(new StringObfuscator().GetHandshake(), "new"));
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
