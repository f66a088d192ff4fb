using System;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using BinMaintenanceMgr.Statistics;
using Galdalin.Engagement.Data;
using Microsoft.Win32;
using Xunit;

namespace BinMaintenanceMgr.Tests
{
    // One class: the registry of this test process is Mono's, in a folder of its own (set before the first
    // registry access).
    public class BinMaintenanceTests
    {
        static BinMaintenanceTests()
        {
            var dir = Path.Combine(Path.GetTempPath(), "binmaint-registry-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", dir);
        }

        [Fact]
        public void ACentralRunWithoutTheServerEndsAndClearsTheSharedContextFlags()
        {
            var main = typeof(SqlOperation).Assembly.GetType("BinMaintenanceMgr.CBMaintenance").GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static);

            DataContext.SingletonIsCentral = true;
            DataContext.SingletonSqlComputerName = "OTHER";

            // The central bins' connection fails; that is traced, the later checks are skipped and the shared
            // context's flags are cleared all the same.
            main.Invoke(null, new object[] { new[] { "1" } });

            Assert.False(DataContext.SingletonIsCentral);
            Assert.True(string.IsNullOrEmpty(DataContext.SingletonSqlComputerName));
        }

        [Fact]
        public void CentralKCRebuildsOnlyTheActiveBinUnlessTurnedOffLocalRebuildsEveryBin()
        {
            var factory = new DatabaseStatsModelFactory("SERVER");
            var add = typeof(DatabaseStatsModelFactory).GetMethod("AddKCReindexStoredProc", BindingFlags.NonPublic | BindingFlags.Instance);
            Func<DatabaseType, DatabaseLocation, DatabaseStatsModel> model = (type, location) =>
            {
                var m = new DatabaseStatsModel(type, location);
                m.Bins.Add(new DatabaseStats { DatabaseName = "KC_Bin1", IsActiveBin = true });
                m.Bins.Add(new DatabaseStats { DatabaseName = "KC_Bin2" });
                add.Invoke(factory, new object[] { m });
                return m;
            };
            Func<DatabaseStatsModel, string> rebuilt = m => string.Join(",", m.Bins.Where(b => b.SqlOperations.Any(o => o.StoredProcName == "USP_KC_Bin_RebuildIndexes")).Select(b => b.DatabaseName));

            var central = model(DatabaseType.KC, DatabaseLocation.Central);
            Assert.Equal("KC_Bin1", rebuilt(central));
            Assert.Equal(180, central.Bins[0].SqlOperations.Single().CommandTimeOut);
            Assert.Equal("KC_Bin1,KC_Bin2", rebuilt(model(DatabaseType.KC, DatabaseLocation.Local)));
            Assert.Equal("", rebuilt(model(DatabaseType.WM, DatabaseLocation.Local)));

            using (var key = Registry.LocalMachine.CreateSubKey(@"Software\SelvarenEngagement30\Admin"))
            {
                key.SetValue("KCReindexDisabled", 1, RegistryValueKind.DWord);
            }
            try
            {
                Assert.Equal("", rebuilt(model(DatabaseType.KC, DatabaseLocation.Central)));
                Assert.Equal("KC_Bin1,KC_Bin2", rebuilt(model(DatabaseType.KC, DatabaseLocation.Local)));
            }
            finally
            {
                Registry.LocalMachine.DeleteSubKeyTree(@"Software\SelvarenEngagement30\Admin", false);
            }
        }

        [Fact]
        public void EveryDatabaseIsTriedAndAllFailuresAreReportedTogether()
        {
            // The updater as its constructor leaves it, with a connection that is not open.
            var updator = (StatisticsUpdator)FormatterServices.GetUninitializedObject(typeof(StatisticsUpdator));
            typeof(StatisticsUpdator).GetProperty("SqlConn", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(updator, new SqlConnection());
            var model = new DatabaseStatsModel(DatabaseType.WM, DatabaseLocation.Central);
            model.Admin.DatabaseName = "CentralAdmin";
            model.Bins.Add(new DatabaseStats { DatabaseName = "WM_Bin1" });
            model.AllDatabases.Add(model.Admin);
            model.AllDatabases.AddRange(model.Bins);

            var update = typeof(StatisticsUpdator).GetMethod("Update", BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { typeof(DatabaseStatsModel) }, null);
            var e = Assert.Throws<TargetInvocationException>(() => update.Invoke(updator, new object[] { model }));

            Assert.IsType<StatisticssUpdateException>(e.InnerException);
            Assert.Contains("Failed to update statitcs on [CentralAdmin]", e.InnerException.Message);
            Assert.Contains("Failed to update statitcs on [WM_Bin1]", e.InnerException.Message);
            Assert.False(model.Bins[0].Succeeded);
        }

        [Fact]
        public void OnlyADWordQueryTimeoutOverridesTheDefault()
        {
            var read = typeof(SqlOperation).Assembly.GetType("BinMaintenanceMgr.CBMaintenance").GetMethod("ReadQueryTimeoutValueFromRegistry", BindingFlags.NonPublic | BindingFlags.Static);
            Func<object[], bool> call = args => (bool)read.Invoke(null, args);
            try
            {
                using (var key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\SelvaRenENGAGEMENT30"))
                {
                    key.SetValue("SqlQueryTimeout", "900", RegistryValueKind.String);
                }
                var args = new object[] { 3600 };
                Assert.False(call(args));
                Assert.Equal(3600, args[0]);

                using (var key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\SelvaRenENGAGEMENT30"))
                {
                    key.SetValue("SqlQueryTimeout", 900, RegistryValueKind.DWord);
                }
                Assert.True(call(args));
                Assert.Equal(900, args[0]);
            }
            finally
            {
                Registry.LocalMachine.DeleteSubKeyTree(@"SOFTWARE\SelvaRenENGAGEMENT30", false);
            }
        }
    }
}
