using System;
using System.Data.SqlClient;
using System.IO;
using System.Reflection;
using WMDatabaseUpgrade;
using Xunit;

namespace WMDatabaseUpgrade.Tests
{
    // One class: ProcessUpgrade keeps its log and connection in static fields.
    public class WMDatabaseUpgradeTests
    {
        private static string TempDir()
        {
            var dir = Path.Combine(Path.GetTempPath(), "wmdbupgrade-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        [Fact]
        public void UpgradeRunsUpToTheServerAndReportsItsSqlFailureInTheLog()
        {
            var dir = TempDir();
            var log = Path.Combine(dir, "upgrade.log");
            // A log left by an earlier run is kept as <log>.1 and not overwritten.
            File.WriteAllText(log, "previous run");
            File.WriteAllText(Path.Combine(dir, "admin.sql"), "SELECT 1");
            File.WriteAllText(Path.Combine(dir, "bin.sql"), "SELECT 1");

            // Each value is glued to its switch, e.g. -log<path> and -host<name>.
            int exitCode = Program.Main(new[]
            {
                "-silent", "-log" + log, "-hostlocalhost", "-fromversion2019.1.", "-targetversion2020.1.",
                "-admin" + Path.Combine(dir, "admin.sql"), "-bin" + Path.Combine(dir, "bin.sql")
            });

            Assert.Equal((int)ReturnValue.FailedWithSqlError, exitCode);
            Assert.Equal("previous run", File.ReadAllText(log + ".1"));
            string text = File.ReadAllText(log);
            Assert.Contains("Attempting to upgrade from 2019.1. to 2020.1.", text);
            Assert.Contains("Error Code: FailedWithSqlError", text);
            // The failure is reported against master.
            Assert.Contains("Database: master", text);
        }

        [Fact]
        public void ALogFolderThatDoesNotExistIsReturnedAsUnknownError()
        {
            // Conn is static, so it is cleared to stop a connection from another test being
            // reused.
            ProcessUpgrade.Conn = null;
            var request = new UpgradeRequest { SilentMode = true, HostName = "localhost", LogFilePath = Path.Combine(TempDir(), "missing", "upgrade.log") };

            Assert.Equal(ReturnValue.UnknownError, new ProcessUpgrade(request).UpgradeDatabases());
        }

        [Fact]
        public void ArgumentsAreReadInTheirFixedOrder()
        {
            var request = new UpgradeRequest();
            // Switches are read by position, and their names match regardless of case. A space may
            // follow a name, and the log and host values are trimmed. "-quiet" in the silent slot
            // parses but leaves silent mode off.
            Assert.Equal(ReturnValue.Success, CommandLine.Parse(new[]
            {
                "-quiet", "-LOG c:\\logs\\up.log ", "-host SERVER1", "-fromversion2019.1. ", "-targetversion2020.1.",
                "-adminadmin.sql", "-binbin.sql"
            }, request));
            Assert.False(request.SilentMode);
            Assert.Equal("c:\\logs\\up.log", request.LogFilePath);
            Assert.Equal("SERVER1", request.HostName);
            // The versions are taken as written, spaces and all: they must match the stored version exactly.
            Assert.Equal("2019.1. ", request.FromVersionString);
            Assert.Equal("2020.1.", request.TargetVersionString);
            Assert.Equal("admin.sql", request.AdminScript);
            Assert.Equal("bin.sql", request.BinScript);
        }

        /// <summary>
        /// The rows are, in turn: bin missing, host before log, the two versions swapped, and admin
        /// and bin swapped. Each is refused by Parse and by Main.
        /// </summary>
        [Theory]
        [InlineData("-silent", "-logx", "-hostx", "-fromversionx", "-targetversionx", "-adminx")]
        [InlineData("-silent", "-hostx", "-logx", "-fromversionx", "-targetversionx", "-adminx", "-binx")]
        [InlineData("-silent", "-logx", "-hostx", "-targetversionx", "-fromversionx", "-adminx", "-binx")]
        [InlineData("-silent", "-logx", "-hostx", "-fromversionx", "-targetversionx", "-binx", "-adminx")]
        public void TooFewOrMisplacedArgumentsAreInvalid(params string[] args)
        {
            Assert.Equal(ReturnValue.InvalidArgument, CommandLine.Parse(args, new UpgradeRequest()));
            Assert.Equal((int)ReturnValue.InvalidArgument, Program.Main(args));
        }

        /// <summary>
        /// The private static ExecuteScriptFile logs through the static LogStream. The stream is
        /// always closed and cleared so the next caller opens its own.
        /// </summary>
        private static ReturnValue ExecuteScriptFile(string path, string log)
        {
            ProcessUpgrade.LogStream = new StreamWriter(log);
            try
            {
                var method = typeof(ProcessUpgrade).GetMethod("ExecuteScriptFile", BindingFlags.NonPublic | BindingFlags.Static);
                return (ReturnValue)method.Invoke(null, new object[] { path, null, new SqlConnection() });
            }
            finally
            {
                ProcessUpgrade.LogStream.Close();
                ProcessUpgrade.LogStream = null;
            }
        }

        [Fact]
        public void ScriptRunsBatchByBatchInFileOrderAndStopsAtTheFirstFailure()
        {
            var dir = TempDir();
            var log = Path.Combine(dir, "script.log");

            // A missing script file gives SqlScriptFilesNotFound and says so in the log.
            Assert.Equal(ReturnValue.SqlScriptFilesNotFound, ExecuteScriptFile(Path.Combine(dir, "missing.sql"), log));
            Assert.Contains("could not be found", File.ReadAllText(log));

            var script = Path.Combine(dir, "admin.sql");
            // A line holding only "go", spaces allowed, ends a batch. That makes two batches here.
            File.WriteAllText(script, "EXEC sp_dbcmptlevel 'LocalAdmin', 100\r\nUPDATE ydbversion SET versionname = '2020.1.'\r\n go \r\nSELECT 'second batch'\r\n");
            // No server is open here, so the first batch fails and the second is never sent.
            Assert.Equal(ReturnValue.UnknownError, ExecuteScriptFile(script, log));
            string text = File.ReadAllText(log);
            // Each batch is written to the log behind "--" before it is sent.
            Assert.Contains("--EXEC sp_dbcmptlevel 'LocalAdmin', 100\r\nUPDATE ydbversion SET versionname = '2020.1.'", text);
            Assert.DoesNotContain("second batch", text);
            Assert.Contains("Error Code: UnknownError", text);
        }
    }
}
