using System;
using System.IO;
using System.Linq;
using AppCheckerUI;
using ApplicationChecker;
using ApplicationChecker.LookupTables;
using ApplicationChecker.Models;
using Xunit;

namespace ApplicationChecker.Tests
{
    /// <summary>
    /// The Excel xlb folder lies under the user's roaming data: here a temporary folder stands for it.
    /// </summary>
    [Collection("AppData")]
    public class CheckerTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets its own empty folder. The
        /// AppData collection keeps tests that change process environment variables from running in
        /// parallel.
        /// </summary>
        private readonly string _appData = Path.Combine(Path.GetTempPath(), "appchecker-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Kept so Dispose can put it back. When it was unset, setting it to null removes the
        /// variable again.
        /// </summary>
        private readonly string _oldConfig = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");

        public CheckerTests()
        {
            Directory.CreateDirectory(_appData);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", _appData);
            // Proves the redirect took effect before any test writes, so no test touches the real
            // roaming folder.
            Assert.Equal(_appData, Paths.GetAppDataRoamingFilePath());
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", _oldConfig);
            Directory.Delete(_appData, true);
        }

        private string XlbFolder()
        {
            // A fresh root has no xlb folder yet. CreateDirectory does nothing when the folder
            // already exists.
            string folder = Paths.GetExcelXlbFilePath();
            Directory.CreateDirectory(folder);
            return folder;
        }

        [Fact]
        public void RepairCommandDeletesTheOlderExcelXlbFiles()
        {
            string folder = XlbFolder();
            foreach (string name in new[] { "excel12.xlb", "excel14.xlb", "excel16.xlb", "other.xlb" })
                File.WriteAllText(Path.Combine(folder, name), name);

            string[] diagnose = Program.Run(new[] { "diagnose" });
            // Before the repair, the older excel12 and excel14 files make the check fail.
            Assert.Contains("Repaired Excel xlb: Fail", diagnose);

            string[] output = Program.Run(new[] { "/REPAIR", "xlb" });

            // The repair prints exactly one line, indented by three spaces.
            Assert.Equal(new[] { "   Repaired Excel xlb: Success!" }, output);
            // Only the older excelNN files go: the newest version and names outside that pattern
            // stay. The order of GetFiles is not fixed, hence the sort.
            Assert.Equal(new[] { "excel16.xlb", "other.xlb" }, Directory.GetFiles(folder).Select(Path.GetFileName).OrderBy(n => n));
        }

        [Fact]
        public void XlbCheckNamesTheLatestAndTheOlderVersions()
        {
            // With no xlb folder at all the check reports nothing installed.
            Assert.False(Plugins.MultipleExcelXlbFiles().IsInstalled);

            string folder = XlbFolder();
            File.WriteAllText(Path.Combine(folder, "excel16.xlb"), "");
            IIsValidResponseModel one = Plugins.MultipleExcelXlbFiles();
            Assert.True(one.IsValid);

            File.WriteAllText(Path.Combine(folder, "excel14.xlb"), "");
            IIsValidResponseModel two = Plugins.MultipleExcelXlbFiles();
            Assert.False(two.IsValid);
            // With 16 and 14 present, the newest file is named first and the older versions are
            // listed by number.
            Assert.Equal("excel16.xlb", two.AdditionalInformation1);
            Assert.Equal("version(s) 14", two.AdditionalInformation2);
        }

        [Theory]
        [InlineData("status")]
        [InlineData("repair outlook")]
        [InlineData("restart")]
        public void UnknownCommandsGiveNoReport(string commandLine)
        {
            // Unknown verbs and a known verb with an unknown target both give null rather than an
            // empty report.
            Assert.Null(Program.Run(commandLine.Split(' ')));
        }

        [Fact]
        public void RestartReportsEveryNameButRestartsOnlyTheProductsServices()
        {
            Assert.True(Services.IsOurProcess("p2ewinservice"));
            Assert.False(Services.IsOurProcess("sshd"));

            // sshd is not one of the product's processes, so it is only reported, never restarted.
            string[] report = CommandLine.RestartService(new[] { "sshd" });

            Assert.Equal(new[] { "sshd: Not found/could not start" }, report);
        }

        [Fact]
        public void PluginFileIsValidOnlyWhenItMatchesTheGoldenCopy()
        {
            string a = Path.Combine(_appData, "a.dot"), b = Path.Combine(_appData, "b.dot");
            File.WriteAllText(a, "template");
            // A missing golden copy makes the file invalid.
            Assert.False(FileValidation.IsValid(a, b));
            File.WriteAllText(b, "template");
            Assert.True(FileValidation.IsValid(a, b));
            File.WriteAllText(b, "changed");
            Assert.False(FileValidation.IsValid(a, b));
        }

        [Theory]
        [InlineData("20090811", "2009-08-11")]
        [InlineData("8/11/2009", "2009-8-11")]
        [InlineData("2009", "2009")]
        [InlineData(null, null)]
        public void InstallDateIsWrittenYearFirst(string raw, string shown)
        {
            Assert.Equal(shown, new ProgramModel { InstallDate = raw }.InstallDate);
        }

        [Theory]
        [InlineData("13.0.5026.0", "SQL Server 2016")]
        [InlineData("10.50.1600.1", "SQL Server 2008 R2")]
        [InlineData("15.0.2000.5", "SQL Server 15.0.2000.5")]
        [InlineData(" ", "Not installed")]
        public void SqlReleaseIsNamedFromItsVersion(string version, string name)
        {
            Assert.Equal(name, SqlVersionTable.SqlName(version));
        }
    }
}
