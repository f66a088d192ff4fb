using System;
using System.IO;
using Galdalin.KnowledgeCoach.TitleInstall;
using Ionic.Zip;
using Xunit;

namespace Galdalin.KnowledgeCoach.TitleInstall.Tests
{
    public class TitlePackageTests
    {
        private const string KcXml =
            "<KC><Ecosystem.TitleVersion><TitleVersionID>TV-1</TitleVersionID><Name>2024 Audit Title</Name>" +
            "<ItemXML>&lt;title licenceguid=\"LIC-9\" KCVersionApp=\"7.1\" KCVersionContent=\"3\" basetitleid=\"BASE-2\" isbasetitle=\"false\" /&gt;</ItemXML>" +
            "</Ecosystem.TitleVersion></KC>";

        private static string MakePackage(string password)
        {
            string file = Path.Combine(Path.GetTempPath(), "kcp-" + Guid.NewGuid().ToString("N") + ".kcp");
            using (ZipFile zip = new ZipFile())
            {
                zip.Password = password;
                zip.AddEntry("KC.xml", KcXml);
                zip.Save(file);
            }
            return file;
        }

        [Fact]
        public void Extract_UnzipsThePasswordProtectedPackageAndReadsTheTitle()
        {
            string package = MakePackage("ZIP_PASSWORD_PLACEHOLDER");
            var info = new KCPInfo();

            info.Extract(package, "TV-1-" + Guid.NewGuid().ToString("N"));

            Assert.Equal("TV-1", info.TitleVersionID);
            Assert.Equal("2024 Audit Title", info.TitleName);
            Assert.Equal("LIC-9", info.LicenceID);
            Assert.Equal("7.1", info.KCVersionAppKCP);
            Assert.Equal("BASE-2", info.BaseTitleVersionID);
            Assert.Equal("BASE-2", info.BaseTitleName);   // no base title name: the id stands in
            Assert.False(info.IsBaseTitle);
        }

        [Fact]
        public void Extract_PackageWithAnotherPassword_IsRejectedAsInvalidPackage()
        {
            string package = MakePackage("another password");
            var info = new KCPInfo();

            var ex = Assert.Throws<ApplicationException>(() => info.Extract(package, "TV-X-" + Guid.NewGuid().ToString("N")));
            Assert.Equal(ResourceHelper.GetString("Msg_InvalidPasswordInContentPackage"), ex.Message);
        }

        [Theory]
        [InlineData("1", false, true)]
        [InlineData("0", true, false)]
        [InlineData("TRUE", false, true)]
        [InlineData("no", true, true)]
        [InlineData(null, true, true)]
        public void GetBoolSafely_AcceptsRegistryFormsAndFallsBack(string text, bool fallback, bool expected)
        {
            Assert.Equal(expected, text.GetBoolSafely(fallback));
        }
    }
}
