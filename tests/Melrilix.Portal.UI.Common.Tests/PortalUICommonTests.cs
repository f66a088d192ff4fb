using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Threading;
using Melrilix.Portal.UI.Common.Services;
using Melrilix.Portal.UI.Common.UIClasses;
using Xunit;

namespace Melrilix.Portal.UI.Common.Tests
{
    public class LoginRuleTests
    {
        /// <summary>
        /// Surrounding spaces and case are accepted; a domain without a dot, an inner space or an
        /// empty name fails.
        /// </summary>
        [Theory]
        [InlineData("jane.doe@firm.com", true)]
        [InlineData(" Jane_Doe@Firm.co.uk ", true)]
        [InlineData("jane.doe@firm", false)]
        [InlineData("jane doe@firm.com", false)]
        [InlineData("", false)]
        public void PortalUserName_MustBeAnEmailAddress(string userName, bool valid)
        {
            Assert.Equal(valid, CommonHelper.ValidateEmailAddress(userName));
        }

        /// <summary>
        /// Exactly eight characters passes, as "secret12" shows.
        /// </summary>
        [Theory]
        [InlineData("secret12", true)]
        [InlineData("secret1", false)]       // too short
        [InlineData("secretsecret", false)]  // no digit
        [InlineData("12345678", false)]      // no letter
        public void PortalPassword_NeedsEightCharactersWithLetterAndDigit(string password, bool valid)
        {
            Assert.Equal(valid, CommonHelper.ValidatePassword(password));
        }
    }

    // One class: LocalizationService keeps its resource manager in a static field.
    public class LocalizationTests
    {
        [Fact]
        public void LocalizationService_ReadsTheNamedStringTableAndGivesEmptyForUnknownKeys()
        {
            var service = new LocalizationService();
            // ResourceFilename is the manifest base name of the string table; ResourceAssembly is
            // the full assembly name.
            service.ResourceFilename = "Melrilix.Portal.UI.Common.Tests.PortalText";
            service.ResourceAssembly = typeof(LocalizationTests).Assembly.FullName;

            Assert.Equal("Portal", service.GetString("Common_Title"));
            // An unknown key gives an empty string, not null or the key itself.
            Assert.Equal(string.Empty, service.GetString("No_Such_Key"));
        }

        [Fact]
        public void LocalizationService_ReadsTheCultureItIsSetTo_AndOtherwiseTheThreadsUICulture()
        {
            var service = new LocalizationService();
            service.ResourceFilename = "Melrilix.Portal.UI.Common.Tests.PortalText";
            service.ResourceAssembly = typeof(LocalizationTests).Assembly.FullName;
            service.SetCulture(new CultureInfo("fr"));
            Assert.Equal("Portail", service.GetString("Common_Title"));

            // With no culture set, the thread's UI culture applies; "fr-CA" falls back to the
            // neutral "fr" resources.
            var uiCulture = Thread.CurrentThread.CurrentUICulture;
            Thread.CurrentThread.CurrentUICulture = new CultureInfo("fr-CA");
            try
            {
                Assert.Equal("Portail", new LocalizationService().GetString("Common_Title"));
            }
            finally
            {
                // Restored in finally so later tests on this thread do not run under the French
                // culture.
                Thread.CurrentThread.CurrentUICulture = uiCulture;
            }
        }

        [Fact]
        public void ErrorText_WithoutAnEntry_IsShownAsGiven()
        {
            // Text with no resource entry is returned unchanged.
            Assert.Equal("The portal could not be reached.", CommonHelper.GetLocalized("The portal could not be reached."));
        }
    }

    public class ExtensionMethodTests
    {
        [Fact]
        public void ToCustomList_RunsTheActionOnEachItemBeforeAddingIt()
        {
            var seen = new List<int>();
            // Both type arguments are given because the collection type appears only in the return
            // and cannot be inferred; items keep their order.
            var list = new[] { 3, 1, 2 }.ToCustomList<int, Collection<int>>(i => seen.Add(i));

            Assert.Equal(new[] { 3, 1, 2 }, list);
            Assert.Equal(new[] { 3, 1, 2 }, seen);
        }
    }
}
