using System;
using System.IO;
using System.Reflection;
using Galdalin.KnowledgeCoach.TitleInstall;
using UserRights;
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

        [Fact]
        public void DeleteExtensions_TitleWithoutExtensionDll_LeavesTheProgramsLibraries()
        {
            string appPath = Path.Combine(Path.GetTempPath(), "kcapp-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(appPath);
            string library = Path.Combine(appPath, "Galdalin.CommonLibrary.dll");
            File.WriteAllText(library, "");
            var appPathField = typeof(CommonFunctions).GetField("m_LocalDBPath", BindingFlags.NonPublic | BindingFlags.Static);
            object saved = appPathField.GetValue(null);
            try
            {
                appPathField.SetValue(null, appPath);

                ContentLibrary.DeleteExtensions(new BaseTitleVersionData());

                Assert.True(File.Exists(library));
            }
            finally
            {
                appPathField.SetValue(null, saved);
                Directory.Delete(appPath, true);
            }
        }

        [Fact]
        public void WorkpaperRights_DecodeBit0x400AndStillBuildTheTypedView()
        {
            var bytes = new byte[32];
            BitConverter.GetBytes(0x400 | 0x8000).CopyTo(bytes, (int)FunctionalRightCategory.WP * 4);

            GroupRights rights = new RightsBuilder().BuildGroupRights(1, bytes);

            Assert.True(rights.Check(FunctionalRightCategory.WP, FunctionalRights.BinderReceivePackage));
            Assert.False(rights.Check(FunctionalRightCategory.WP, FunctionalRights.BinderBackup));
            Assert.True(rights.WorkpaperRights.Assign);
            Assert.False(rights.WorkpaperRights.Create);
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
