using System;
using System.IO;
using System.Reflection;
using System.ServiceModel;
using Galdalin.KnowledgeCoach.Configuration;
using Galdalin.KnowledgeCoach.Interface;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Galdalin.KnowledgeCoach.Configuration.Tests
{
    /// <summary>AppConfig reads KCConfig.xml from the application folder (CommonFunctions.GetAppPath).</summary>
    public class AppConfigTests : IDisposable
    {
        private readonly string m_Folder = Path.Combine(Path.GetTempPath(), "kcconfig-" + Guid.NewGuid().ToString("N"));

        public AppConfigTests()
        {
            Directory.CreateDirectory(m_Folder);
            // The application folder is read once from the registry and cached; point the cache at this test's folder.
            typeof(CommonFunctions).GetField("m_AppPath", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, m_Folder);
        }

        public void Dispose()
        {
            Directory.Delete(m_Folder, true);
        }

        private void WriteConfig(string body)
        {
            File.WriteAllText(Path.Combine(m_Folder, "KCConfig.xml"), "<?xml version=\"1.0\" encoding=\"utf-8\" ?><kcconfig>" + body + "</kcconfig>");
        }

        [Fact]
        public void ReadConfig_ReadsAssembliesVersionBindingAndOtherValues()
        {
            WriteConfig(
                "<assemblies>" +
                "<assembly key='ContentLibrary' description='d' dllname='Galdalin.KnowledgeCoach.DAL.dll' classname='Galdalin.KnowledgeCoach.DAL.DBContentLibrary' issingleton='false'/>" +
                "<assembly key='contentlibrary' dllname='Other.dll' classname='Other.Class'/>" +
                "<assembly key='LicenceCheck' dllname='Galdalin.KnowledgeCoach.KCPermissions.dll' classname='Galdalin.KnowledgeCoach.KCPermissions.LicenceCheck'/>" +
                "</assemblies>" +
                "<frameworkversion>v4.0</frameworkversion>" +
                "<bindingtype> tcp </bindingtype>" +
                "<KCServer>first</KCServer>" +
                "<kcserver>second</kcserver>");
            AppConfig config = new AppConfig();

            config.ReadConfig();

            KCAssemblyInfo library = config.GetAssemblyInfo("  contentLIBRARY ");
            Assert.Equal("Galdalin.KnowledgeCoach.DAL.dll", library.AssemblyName);
            Assert.Equal("Galdalin.KnowledgeCoach.DAL.DBContentLibrary", library.ClassName);
            Assert.False(library.Singleton);
            Assert.True(config.GetAssemblyInfo("LicenceCheck").Singleton);
            Assert.Null(config.GetAssemblyInfo("DLLCompiler"));
            Assert.Null(config.GetAssemblyInfo(null));
            Assert.Equal("v4.0", config.GetFrameworkVersion());
            Assert.Equal(BindingType.TCP, config.GetBindingType());
            Assert.Equal("first", config.GetValue(" KCSERVER "));
            Assert.Equal(string.Empty, config.GetValue("Unknown"));
            Assert.Equal("https://titles.example/KC/TitleVersions.KC.xml", config.GetValue("TitleVersionFile"));
        }

        [Theory]
        [InlineData("HTTP")]
        [InlineData("")]
        [InlineData("named pipe")]
        public void BindingType_AnythingButTcp_IsHttp(string bindingType)
        {
            WriteConfig("<bindingtype>" + bindingType + "</bindingtype>");
            AppConfig config = new AppConfig();

            config.ReadConfig();

            Assert.Equal(BindingType.HTTP, config.GetBindingType());
            WSHttpBinding binding = Assert.IsType<WSHttpBinding>(config.GetBinding());
            Assert.Equal(SecurityMode.None, binding.Security.Mode);
        }

        [Fact]
        public void HttpBinding_KeepsTheSizeQuotasLiftedAndLimitsTheDepth()
        {
            // Workpaper data and XML travel as large byte[] and string values; no message of the
            // service nests deeper than a few elements. (Mono does not enforce reader quotas, so
            // the binding's quotas are checked rather than a refused message.)
            WriteConfig("<bindingtype>HTTP</bindingtype>");
            AppConfig config = new AppConfig();
            config.ReadConfig();

            WSHttpBinding binding = Assert.IsType<WSHttpBinding>(config.GetBinding());

            Assert.Equal(int.MaxValue, binding.MaxReceivedMessageSize);
            Assert.Equal(int.MaxValue, binding.ReaderQuotas.MaxStringContentLength);
            Assert.Equal(int.MaxValue, binding.ReaderQuotas.MaxArrayLength);
            Assert.Equal(32, binding.ReaderQuotas.MaxDepth);
        }

        [Fact]
        public void ReadConfig_AfterAFailedPass_ReadsAgainAndKeepsWhatWasRead()
        {
            // A comment under the root ends the pass (the loop casts every child to an element).
            WriteConfig("<frameworkversion>v3.5</frameworkversion><!-- note --><KCServer>srv</KCServer>");
            AppConfig config = new AppConfig();
            config.ReadConfig();
            Assert.Equal("v3.5", config.GetFrameworkVersion());
            Assert.Equal(string.Empty, config.GetValue("KCServer"));

            WriteConfig("<frameworkversion>v4.0</frameworkversion><KCServer>srv</KCServer>");
            config.ReadConfig();
            Assert.Equal("v4.0", config.GetFrameworkVersion());
            Assert.Equal("srv", config.GetValue("KCServer"));

            // Once a pass has succeeded, the file is not read again.
            WriteConfig("<frameworkversion>v9</frameworkversion>");
            config.ReadConfig();
            Assert.Equal("v4.0", config.GetFrameworkVersion());
        }

        [Fact]
        public void WithNoSettingsFileTheBuiltInDefaultNamesTheSameClasses()
        {
            AppConfig config = new AppConfig();

            config.ReadConfig();

            Assert.Equal("Galdalin.KnowledgeCoach.KCPermissions.LicenceCheck", config.GetAssemblyInfo("LicenceCheck").ClassName);
            Assert.Equal("Galdalin.KnowledgeCoach.WordWorkPaperManager.dll", config.GetAssemblyInfo("Word").AssemblyName);
        }

        [Fact]
        public void TheFactoryBuildsTheLicenceCheckFromTheShippedSettingsAndItStillGrantsNothing()
        {
            // The program folder: KCConfig.xml and 131's assembly are copied beside this test assembly.
            typeof(CommonFunctions).GetField("m_AppPath", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, Path.GetDirectoryName(typeof(AppConfig).Assembly.Location));

            ILicenceCheck licence = Factory.GetLicenceCheck();

            Assert.Equal("Galdalin.KnowledgeCoach.KCPermissions.LicenceCheck", licence.GetType().FullName);
            Assert.Same(licence, Factory.GetLicenceCheck());
            Assert.False(licence.IsLicenceAvailable(KCLicenceCheckModule.AddRisks, false));
        }
    }
}
