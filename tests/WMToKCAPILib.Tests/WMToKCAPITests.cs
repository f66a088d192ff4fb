using System;
using Xunit;

namespace WMToKCAPILib.Tests
{
    public class WMToKCAPITests
    {
        private const string TitleId = "ab12cd34-0000-4000-8000-00000000abcd";

        private static string SecurityXml(string titleId)
        {
            return "<security><canEdit>true</canEdit><canDelete>false</canDelete>"
                 + "<titles><title titleid=\"" + titleId + "\" haslicence=\"true\" /></titles></security>";
        }

        // Job: the engagement hands the user's rights and title licences over, then asks for them.
        [Fact]
        public void UserSecurityXml_GivesRightsAndTitleLicences()
        {
            using (var api = new WMToKCAPI())
            {
                api.SetUserSecurityXml(SecurityXml(TitleId));

                Assert.True(api.UserHasRight("canEdit"));
                Assert.False(api.UserHasRight("canDelete"));
                Assert.True(api.UserHasLicense(new Guid(TitleId)));
            }
        }

        // A right or title that was never given reads as no right / no licence.
        [Fact]
        public void UnknownRightOrTitle_IsRefused()
        {
            using (var api = new WMToKCAPI())
            {
                api.SetUserSecurityXml(SecurityXml(TitleId));

                Assert.False(api.UserHasRight("canRelease"));
                Assert.False(api.UserHasLicense(Guid.NewGuid()));
            }
        }

        // Title keys are kept as written: an id in braces or upper case is not the Guid's own form.
        [Theory]
        [InlineData("{" + TitleId + "}")]
        [InlineData("AB12CD34-0000-4000-8000-00000000ABCD")]
        public void TitleIdNotInGuidForm_GivesNoLicence(string writtenId)
        {
            using (var api = new WMToKCAPI())
            {
                api.SetUserSecurityXml(SecurityXml(writtenId));

                Assert.False(api.UserHasLicense(new Guid(TitleId)));
            }
        }

        // Without a titles element the rights are still taken.
        [Fact]
        public void SecurityXmlWithoutTitles_KeepsRights()
        {
            using (var api = new WMToKCAPI())
            {
                api.SetUserSecurityXml("<security><canEdit>true</canEdit></security>");

                Assert.True(api.UserHasRight("canEdit"));
            }
        }

        // With no Knowledge Coach service loaded every wrapper answers its default.
        [Fact]
        public void WithoutService_WrappersAnswerDefaults()
        {
            using (var api = new WMToKCAPI())
            {
                Assert.Equal(0, api.CreateWorkPapers("{11111111-1111-1111-1111-111111111111}", "Binder", "/tmp"));
                Assert.Equal(string.Empty, api.GetWorkpaperName(0));
                // A failed title lookup never blocks opening.
                Assert.True(api.CanOpenBinder("{11111111-1111-1111-1111-111111111111}"));

                api.GetTitleNameByNum(0, out string name, out string release, out string year, out string version, out bool core);
                Assert.Equal(string.Empty, name);
                Assert.False(core);
            }
        }
    }
}
