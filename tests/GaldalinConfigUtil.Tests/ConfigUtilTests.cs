using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using GaldalinConfigUtil.Properties;
using Microsoft.Win32;
using Xunit;

namespace GaldalinConfigUtil.Tests
{
    public class ConfigUtilTests
    {
        private const string InstanceKey = @"SOFTWARE\Microsoft\Microsoft SQL Server\PROFXENGAGEMENT";
        private const string ClientKey = @"SOFTWARE\Microsoft\MSSQLServer\Client";
        private static readonly string Root = Path.Combine(Path.GetTempPath(), "cfgutil" + Guid.NewGuid().ToString("N"));

        // Mono keeps HKLM under MONO_REGISTRY_PATH, read once per AppDomain at the first registry call: point it at a
        // throwaway folder for that call only, so this assembly never touches the machine's registry.
        static ConfigUtilTests()
        {
            var old = Environment.GetEnvironmentVariable("MONO_REGISTRY_PATH");
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Root, "registry"));
            Registry.LocalMachine.OpenSubKey("SOFTWARE");
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", old);
            // Discovery goes to this machine only; the hosts file is one of the test's own.
            Settings.Default["BroadcastAddress"] = "127.0.0.1";
        }

        private static string NewHostsFile(params string[] lines)
        {
            var file = Path.Combine(Root, Guid.NewGuid().ToString("N") + ".hosts");
            File.WriteAllLines(file, lines);
            Settings.Default["HostsFile"] = file;
            return file;
        }

        private static void ResetSqlKeys(bool instance)
        {
            Registry.LocalMachine.DeleteSubKeyTree(@"SOFTWARE\Microsoft", false);
            if (instance)
                Registry.LocalMachine.CreateSubKey(InstanceKey + @"\MSSQLServer\CurrentVersion").SetValue("CurrentVersion", "15.0.2000.5");
            Registry.LocalMachine.CreateSubKey(ClientKey).Close();
        }

        // The job of Auto Detect: a server announcing itself on the discovery port shows in the list, and saving
        // writes its SQL alias and hosts entry (what Save does for each listed machine but this one).
        [Fact]
        public void AutoDetectFindsAnnouncingServerAndItsAliasAndHostsEntryAreWritten()
        {
            ResetSqlKeys(true);
            var hosts = NewHostsFile("127.0.0.1\tlocalhost");
            ListViewItem found = null;
            Exception failure = null;
            var ui = new Thread(() =>
            {
                try
                {
                    using (var form = new AutoDetectHosts())
                    using (var responder = new UdpClient())
                    {
                        form.Show();
                        var list = form.Controls.OfType<ListView>().Single();
                        var announce = Encoding.ASCII.GetBytes("DBSRV01|alice|127.0.0.2");
                        for (int i = 0; i < 100 && found == null; i++)
                        {
                            if (i % 5 == 0)
                                responder.Send(announce, announce.Length, new IPEndPoint(IPAddress.Loopback, 6737));
                            Thread.Sleep(100);
                            Application.DoEvents();
                            found = list.Items.Cast<ListViewItem>().FirstOrDefault(x => x.Text == "DBSRV01");
                        }
                        if (found != null)
                        {
                            SqlFeature.ConfigureSqlAlias(found.Text, found.SubItems[2].Text, "2029", form);
                            HostFileFeature.UpdateHostFile(found.Text, found.SubItems[2].Text);
                        }
                        form.Close();
                    }
                }
                catch (Exception ex) { failure = ex; }
            });
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            Assert.True(ui.Join(30000), "the discovery window did not close");
            Assert.Null(failure);

            Assert.NotNull(found);
            Assert.Equal("alice", found.SubItems[1].Text);
            using (var connectTo = Registry.LocalMachine.OpenSubKey(ClientKey + @"\ConnectTo"))
                Assert.Equal("DBMSSOCN,127.0.0.2,2029", connectTo.GetValue(@"DBSRV01\PROFXENGAGEMENT"));
            Assert.Equal(new[] { "127.0.0.1\tlocalhost", "127.0.0.2\tDBSRV01\t#--MELRILIX--" }, File.ReadAllLines(hosts));
        }

        // A host already listed is taken over (moved to the end, labelled once); a disabled entry is re-enabled from
        // its address on; only a line holding both the name and the address counts.
        [Theory]
        [InlineData("10.0.0.5 DBSRV01", "10.0.0.5 DBSRV01\t#--MELRILIX--")]
        [InlineData("10.0.0.5\tDBSRV01\t#--MELRILIX--", "10.0.0.5\tDBSRV01\t#--MELRILIX--")]
        [InlineData("# 10.0.0.5 dbsrv01", "10.0.0.5 dbsrv01\t#--MELRILIX--")]
        public void UpdateHostFileTakesOverTheMatchingLine(string existing, string expected)
        {
            var hosts = NewHostsFile(existing, "10.0.0.6 OTHER", "10.0.0.7 DBSRV01");
            HostFileFeature.UpdateHostFile("DBSRV01", "10.0.0.5");
            Assert.Equal(new[] { "10.0.0.6 OTHER", "10.0.0.7 DBSRV01", expected }, File.ReadAllLines(hosts));
        }

        [Fact]
        public void PurgeRemovesOnlyTheToolsLabelledLines()
        {
            var hosts = NewHostsFile("127.0.0.1 localhost", "10.0.0.5\tDBSRV01\t#--MELRILIX--", "10.0.0.6 APP #--melrilix--", "10.0.0.7 KEEP");
            HostFileFeature.PurgeHostHostsFile();
            Assert.Equal(new[] { "127.0.0.1 localhost", "10.0.0.7 KEEP" }, File.ReadAllLines(hosts));
        }

        // No alias is written when this machine has no engagement SQL instance.
        [Fact]
        public void ConfigureSqlAliasWritesNothingWithoutTheInstance()
        {
            ResetSqlKeys(false);
            Assert.False(SqlFeature.ConfigureSqlAlias("DBSRV01", "10.0.0.5", "2029", null));
            Assert.Null(Registry.LocalMachine.OpenSubKey(ClientKey + @"\ConnectTo"));
        }

        // Delete removes the engagement instance's aliases only, and counts them; with no alias key it answers -1.
        // (The last-connect half reads the missing Properties.Resources strings first, so it cannot run here.)
        [Fact]
        public void DeleteRemovesOnlyTheEngagementInstanceAliases()
        {
            ResetSqlKeys(true);
            Assert.Equal(-1, SqlFeature.DeleteSqlAliases(null));
            using (var connectTo = Registry.LocalMachine.CreateSubKey(ClientKey + @"\ConnectTo"))
            {
                connectTo.SetValue(@"DBSRV01\PROFXENGAGEMENT", "DBMSSOCN,10.0.0.5,2029");
                connectTo.SetValue(@"DBSRV01\OTHER", "DBMSSOCN,10.0.0.5,1433");
            }

            Assert.Equal(1, SqlFeature.DeleteSqlAliases(null));

            using (var connectTo = Registry.LocalMachine.OpenSubKey(ClientKey + @"\ConnectTo"))
                Assert.Equal(new[] { @"DBSRV01\OTHER" }, connectTo.GetValueNames());
        }

        // Last-connect entries are cleaned only where the instance is SQL Server 2005 (9) or newer.
        [Theory]
        [InlineData("8.0.2039", false)]
        [InlineData("9.00.1399", true)]
        [InlineData("15.0.2000.5", true)]
        [InlineData("x.1", false)]
        public void SqlInstance2005OrNewer(string version, bool expected)
        {
            ResetSqlKeys(true);
            Registry.LocalMachine.CreateSubKey(InstanceKey + @"\MSSQLServer\CurrentVersion").SetValue("CurrentVersion", version);
            Assert.Equal(expected, SqlFeature.AtLeastSqlInstance2005Exists());
        }

        // The masked IP box pads each octet to three places; its text reads back as the plain address.
        [Fact]
        public void MaskedAddressRoundTrip()
        {
            Assert.Equal("10 1  20 3", StringSpacesExtensions.InsertSpaces("10.1.20.3"));
            Assert.Equal("10.1.20.3", StringSpacesExtensions.RemoveSpaces("10 .1  .20 .3  "));
        }
    }
}
