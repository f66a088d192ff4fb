using System;
using System.Diagnostics;
using System.IO;
using RunSQLPackage_Form;
using Xunit;

namespace RunSQLPackage_Form.Tests
{
    public class DoWorkTests
    {
        // A server name that does not resolve, so the SSDT query step fails at once (no SQL Server here).
        private const string NoServer = "nohost.invalid";

        private static string NewUpgradeDir(bool withSqlPackage)
        {
            string dir = Path.Combine(Path.GetTempPath(), "kctb" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            if (withSqlPackage)
            {
                // Stand-in for SqlPackage.exe: prints its arguments on stdout and a line on stderr.
                string exe = Path.Combine(dir, "SqlPackage.exe");
                File.WriteAllText(exe, "#!/bin/sh\necho \"publishing $*\"\necho \"warning from sqlpackage\" >&2\n");
                Process.Start("chmod", "+x \"" + exe + "\"").WaitForExit();
            }
            return dir;
        }

        [Theory]
        [InlineData("KC", true)]
        [InlineData("TB", false)]
        public void Publishes_the_dacpac_with_SqlPackage_and_logs_its_output(string targetdb, bool keepsIndexes)
        {
            string dir = NewUpgradeDir(true);

            // The package name goes in quoted. The expected path shows it unquoted as
            // Upgrade.dacpac.
            new DoWork().RunExeWithParameters(dir, "\"Upgrade\"", NoServer, targetdb);

            // The log is named KCTB_DBUpgrade_<database>.log and is written into the upgrade
            // folder.
            string log = File.ReadAllText(Path.Combine(dir, "KCTB_DBUpgrade_" + targetdb + ".log"));
            // The source path is joined with a backslash, and the server name gets the
            // PROFXENGAGEMENT instance appended.
            Assert.Contains(" - publishing /Action:Publish /SourceFile:" + dir + "\\Upgrade.dacpac /TargetServerName:" + NoServer + "\\PROFXENGAGEMENT /TargetDatabaseName:" + targetdb, log);
            // Only KC publishes with DropIndexesNotInSource=False, so indexes missing from the
            // package stay in place.
            Assert.Equal(keepsIndexes, log.Contains("/p:DropIndexesNotInSource=False"));
            Assert.Contains("StandardError output from SqlPackage.exe: " + Environment.NewLine + "warning from sqlpackage", log);
            Directory.Delete(dir, true);
        }

        [Fact]
        public void Logs_the_error_when_SqlPackage_is_not_there()
        {
            string dir = NewUpgradeDir(false);

            new DoWork().RunExeWithParameters(dir, "Upgrade", NoServer, "KC");

            Assert.Contains("Error starting or reading SqlPackage.exe: ", File.ReadAllText(Path.Combine(dir, "KCTB_DBUpgrade_KC.log")));
            Directory.Delete(dir, true);
        }
    }
}
