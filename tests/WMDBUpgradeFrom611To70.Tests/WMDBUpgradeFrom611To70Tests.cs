using System;
using System.Data.SqlClient;
using System.IO;
using System.Reflection;
using WMDatabaseUgrade;
using Xunit;

namespace WMDBUpgradeFrom611To70.Tests
{
    // One class: ProcessUpgrade keeps its log and connection in static fields.
    public class WMDBUpgradeFrom611To70Tests
    {
        private static string TempDir()
        {
            var dir = Path.Combine(Path.GetTempPath(), "wmdb611-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        [Fact]
        public void UpgradeRunsUpToTheServerAndReportsItsSqlFailureInTheLog()
        {
            var log = Path.Combine(TempDir(), "upgrade.log");

            // Switch values are glued on: -l<log> and -h<host>. With -s there are no message
            // boxes, and with no database server reachable the run ends in the SQL failure.
            int exitCode = ProcessUpgrade.Main(new[] { "-s", "-l" + log, "-hlocalhost" });

            Assert.Equal((int)ProcessUpgrade.ReturnValues.FailedWithSQLError, exitCode);
            Assert.False(ProcessUpgrade.bShowMessageBox);
            string text = File.ReadAllText(log);
            Assert.Contains("Start Upgrading Engagement WM databases from 7.5 to 7.5 Q4", text);
            Assert.Contains("Error Code: FailedWithSQLError", text);
        }

        [Fact]
        public void ALogFolderThatDoesNotExistIsReturnedAsUnknownError()
        {
            // conn is static, so it is cleared to stop a connection from another test being
            // reused.
            ProcessUpgrade.conn = null;
            var log = Path.Combine(TempDir(), "missing", "upgrade.log");

            // The log cannot be opened in a missing folder, and that ends as UnknownError.
            Assert.Equal(ProcessUpgrade.ReturnValues.UnknownError, ProcessUpgrade.UpgradeDatabases(true, log, "localhost"));
        }

        /// <summary>
        /// The order is fixed as silent, log, host. Fewer arguments, a log path without -l, or host
        /// before log are all refused.
        /// </summary>
        [Theory]
        [InlineData("-s", "-l/tmp/x.log")]
        [InlineData("-s", "/tmp/x.log", "-hlocalhost")]
        [InlineData("-s", "-hlocalhost", "-l/tmp/x.log")]
        public void TooFewOrMisplacedArgumentsAreInvalid(params string[] args)
        {
            Assert.Equal((int)ProcessUpgrade.ReturnValues.InvalidArgument, ProcessUpgrade.Main(args));
        }

        [Fact]
        public void ScriptsComeFromTheProgramsResourcesAndAreReportedWhenMissing()
        {
            var log = Path.Combine(TempDir(), "script.log");
            // logStream is static. It is set for the private method and always closed and cleared
            // afterwards.
            ProcessUpgrade.logStream = new StreamWriter(log);
            ProcessUpgrade.ReturnValues result;
            try
            {
                var method = typeof(ProcessUpgrade).GetMethod("ExecuteScriptFile", BindingFlags.NonPublic | BindingFlags.Static);
                result = (ProcessUpgrade.ReturnValues)method.Invoke(null, new object[] { "Upgrade_Encrypted_Bin.sql", null, new SqlConnection() });
            }
            finally
            {
                ProcessUpgrade.logStream.Close();
                ProcessUpgrade.logStream = null;
            }

            // The upgrade scripts are embedded resources that are not in the source tree.
            Assert.Equal(ProcessUpgrade.ReturnValues.SQLScriptFilesNotFound, result);
            Assert.Contains("The Script file [Upgrade_Encrypted_Bin.sql] is missing from the Resource.", File.ReadAllText(log));
        }
    }
}
