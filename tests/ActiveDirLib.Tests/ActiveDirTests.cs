using System.Collections.Specialized;
using CommonLib;
using Xunit;

namespace ActiveDirLib.Tests
{
    /// <summary>
    /// The Active Directory look-ups on a machine with no directory (Mono binds no LDAP entry): sign-in fails, and
    /// the look-ups that need a signed-in user give nothing; the domain list reports the failed bind.
    /// </summary>
    public class ActiveDirTests
    {
        [Fact]
        public void NoGroupsOrUserPropertiesWithoutASuccessfulSignIn()
        {
            var ad = new ActiveDir();
            var groups = new GaldalinDictionary();
            var props = new GaldalinDictionary();
            string err = "";

            Assert.False(ad.Authenticate("corp.example.com", "jdoe", "secret", false));
            ad.GetGroups(ref groups, AD_DATA_TYPE.eDataTypeClassInfo);
            Assert.False(ad.GetUserProperties(ref props, ref err));

            Assert.Empty(groups);
            Assert.Empty(props);
            Assert.Equal("", err);
        }

        [Fact]
        public void DomainListReportsTheFailedBind()
        {
            var domains = new StringCollection();
            string err = "";

            Assert.False(new ActiveDir().GetDomainList(ref domains, ref err));

            Assert.Empty(domains);
            Assert.NotEqual("", err);
        }
    }
}
