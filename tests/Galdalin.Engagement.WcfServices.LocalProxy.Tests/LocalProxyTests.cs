using Galdalin.CommonLibrary;
using Galdalin.Engagement.WcfServices.LocalProxy;
using Xunit;

namespace Galdalin.Engagement.WcfServices.LocalProxy.Tests
{
    public class LocalProxyTests
    {
        [Fact]
        public void CommonLibraryFindsTheProxyByItsAssemblyNameAndAsksIt()
        {
            // DBPasswordManager loads Galdalin.Engagement.WcfServices.LocalProxy by name and calls
            // WcfPwdMgrLocalProxy.GetPassword late-bound; it returns null when the proxy is not found.
            string viaCommonLibrary = DBPasswordManager.GetPassword();

            string direct;
            using (var proxy = new WcfPwdMgrLocalProxy())
            {
                // This is the same handshake DBPasswordManager passes, so both paths must return
                // the same value.
                direct = proxy.GetPassword(new StringObfuscator().GetHandshake());
            }
            // Equality alone would pass with both values null, so this catches the proxy not being
            // found by name.
            Assert.NotNull(viaCommonLibrary);
            Assert.Equal(direct, viaCommonLibrary);
        }

        [Fact]
        public void WrongHandshakeIsRefusedBeforeTheServiceIsCalled()
        {
            using (var proxy = new WcfPwdMgrLocalProxy())
            {
                // A wrong handshake gets the fixed "xyzxyz" from both GetPassword overloads and
                // null from GetEncryptedPassword.
                Assert.Equal("xyzxyz", proxy.GetPassword("wrong"));
                Assert.Equal("xyzxyz", proxy.GetPassword("wrong", "OTHERPC"));
                Assert.Null(proxy.GetEncryptedPassword("wrong"));
            }
        }

        [Fact]
        public void SettingThePasswordWithoutTheServiceReportsFailure()
        {
            using (var proxy = new WcfPwdMgrLocalProxy())
            {
                // With the service unreachable, SetPassword returns false rather than throwing.
                Assert.False(proxy.SetPassword(new StringObfuscator().GetHandshake(), "new"));
            }
        }
    }
}
