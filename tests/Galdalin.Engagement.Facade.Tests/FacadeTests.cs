using System;
using Galdalin.CommonLibrary.Xml.Serialization;
using Galdalin.Engagement.BL.Facade;
using Galdalin.Engagement.BL.Features.Broker;
using Galdalin.Engagement.Facade.Com.Authentication;
using Galdalin.Engagement.Facade.Com.Cryptography;
using Xunit;

namespace Galdalin.Engagement.Facade.Tests
{
    public class ComCryptographyServiceTests
    {
        // A COM caller gets the server's public key, makes a session key sealed with it, the server opens the seal and
        // the two exchange an encrypted value.
        [Fact]
        public void SessionKeyExchangedThroughThePublicKeyEncryptsAndDecryptsAValue()
        {
            var server = new ComCryptographyService();
            var caller = new ComCryptographyService();
            try
            {
                // The caller seals a fresh key and IV with the server's public key and also
                // receives them in clear through the out parameters.
                string sealedKeyIV = caller.GenerateEncryptedRijndaelKeyIV(server.GetPublicyKey(), out string key, out string iv);
                server.DecryptRijndaelKeyIV(sealedKeyIV, out string serverKey, out string serverIV);

                Assert.Equal(key, serverKey);
                Assert.Equal(iv, serverIV);
                string encrypted = caller.Encrypt("staff password", key, iv);
                // The ciphertext must differ from the plain text, or the round trip below would
                // prove nothing.
                Assert.NotEqual("staff password", encrypted);
                Assert.Equal("staff password", server.Decrypt(encrypted, serverKey, serverIV));
            }
            finally
            {
                // Disposing in finally releases both services even when an assert fails.
                server.Dispose();
                caller.Dispose();
            }
        }

        [Fact]
        public void ASealNotMadeWithTheServersKeyIsRefused()
        {
            var server = new ComCryptographyService();
            var other = new ComCryptographyService();
            try
            {
                // The seal is made with the other service's public key, so the server's own
                // private key cannot open it. The exact exception type comes from the cryptography
                // library, hence ThrowsAny.
                string sealedForOther = server.GenerateEncryptedRijndaelKeyIV(other.GetPublicyKey(), out _, out _);

                Assert.ThrowsAny<Exception>(() => server.DecryptRijndaelKeyIV(sealedForOther, out _, out _));
            }
            finally
            {
                server.Dispose();
                other.Dispose();
            }
        }
    }

    public class ComAuthenticationServiceFactoryTests
    {
        [Fact]
        public void TokenRebuiltFromItsXmlAndTypeStringKeepsItsIdAndIssuer_OtherTypesAreRefused()
        {
            var factory = new ComAuthenticationServiceFactory();
            var token = new Token(new EngagementBrokerInfo("OFFICE-1"), new DateTime(2026, 3, 4, 5, 6, 7));

            // XML plus the assembly-qualified type name rebuild the token, and rebuilding from the
            // rebuilt token must give the same XML and type string.
            IComToken comToken = factory.CreateToken(IXmlSerializableExtensions.ToXmlString(token), token.GetType().AssemblyQualifiedName);
            IComToken again = factory.CreateToken(comToken.ToXmlString(), comToken.GetTypeString());

            Assert.Equal(token.GetType().AssemblyQualifiedName, again.GetTypeString());
            Assert.Equal(IXmlSerializableExtensions.ToXmlString(token), again.ToXmlString());
            // A type that is not a token and a type name that cannot be resolved both raise
            // ArgumentException.
            Assert.Throws<ArgumentException>(() => factory.CreateToken("<EngagementBrokerInfo />", typeof(EngagementBrokerInfo).AssemblyQualifiedName));
            Assert.Throws<ArgumentException>(() => factory.CreateToken("<string />", "No.Such.Type"));
        }
    }

    public class ProductVersionInfoAccessorTests
    {
        [Fact]
        public void UnknownProductOrPropertyGivesAnEmptyString()
        {
            var accessor = new ProductVersionInfoAccessor();

            // An unknown product or property gives an empty string, not null and not an exception.
            Assert.Equal(string.Empty, accessor.Get("XYZ", "Version"));
            Assert.Equal(string.Empty, accessor.Get("wm", "NoSuchProperty"));
        }
    }
}
