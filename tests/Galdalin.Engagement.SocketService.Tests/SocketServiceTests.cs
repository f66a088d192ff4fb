using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Security.Cryptography;
using System.Threading;
using Galdalin.Engagement.BL.Features.DatabaseSettings;
using Galdalin.Engagement.BL.Features.DatabaseSettings.Commands;
using Galdalin.Engagement.BL.Features.ElevationService;
using Galdalin.Engagement.BL.Features.ElevationService.Commands;
using Galdalin.Engagement.Services.Client;
using Galdalin.Engagement.Services.Version;
using Galdalin.Engagement.Services.Version.Commands;
using Xunit;

namespace Galdalin.Engagement.SocketService.Tests
{
    /// <summary>
    /// The service's client loop (SocketService.ClientThread) over 127.0.0.1 on the clients' port. OnStart would
    /// also listen on every address, so the services it creates are set here as it sets them, and the test accepts
    /// the one connection itself.
    /// </summary>
    public class SocketServiceTests
    {
        /// <summary>
        /// GetField returns null for a renamed or missing field, and SetValue on that null then
        /// throws NullReferenceException.
        /// </summary>
        private static void Set(SocketService service, string field, object value)
        {
            typeof(SocketService).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(service, value);
        }

        /// <summary>
        /// When databaseSettings is null, _databaseSettingsService stays unset, so only tests that
        /// pass one exercise that service.
        /// </summary>
        private static void Serve(Action<SocketService> client, IDatabaseSettingsService databaseSettings = null)
        {
            using (var rsa = new RSACryptoServiceProvider(2048))
            using (var service = new SocketService())
            {
                // Every field ClientThread reads is set here before the thread starts, because
                // nothing else in this test sets them.
                Set(service, "_running", true);
                Set(service, "_rsa", rsa);
                Set(service, "_clients", new List<IClient>());
                Set(service, "_clientThreads", new List<Thread>());
                Set(service, "_versionService", new SocketVersionService(new SocketServerVersionCommandFactory()));
                Set(service, "_elevationService", new SocketElevationService(new SocketServerElevationCommandFactory()));
                if (databaseSettings != null)
                    Set(service, "_databaseSettingsService", new SocketDatabaseSettingsService(new SocketServerDatabaseSettingsCommandFactory(), databaseSettings));

                // This is the same port the client factories connect to when given only a host.
                var listener = new TcpListener(IPAddress.Loopback, 4531);
                listener.Start();
                Thread server = null;
                try
                {
                    // Only one connection is accepted, so a test must open a single client.
                    server = new Thread(() => service.ClientThread(listener.AcceptTcpClient())) { IsBackground = true };
                    server.Start();
                    // The client runs on the test thread and must close its connection before
                    // returning. Otherwise Join waits the full 20 s and fails.
                    client(service);
                    // The loop ends once the client has closed its connection.
                    Assert.True(server.Join(20000));
                }
                finally
                {
                    // Reset in finally so a failed assertion still stops the listener and frees
                    // the port for the next test.
                    Set(service, "_running", false);
                    listener.Stop();
                }
            }
        }

        [Fact]
        public void AVersionClientIsAnsweredByTheServiceLoop()
        {
            Serve(service =>
            {
                using (var remote = new VersionClientFactory().CreateVersionClient("127.0.0.1"))
                {
                    Assert.IsType<SocketVersionClient>(remote);
                    Assert.Equal(new VersionService().GetVersionOf(VersionApplicationType.TrialBalance), remote.GetVersionOf(VersionApplicationType.TrialBalance));
                    Assert.Equal("7.50.06.08", remote.GetVersionOf(VersionDatabaseType.WorkpaperManagementBin));
                }
            });
        }

        [Fact]
        public void TheElevationClientsNumberReachesTheElevationServiceWhichCopiesTheFile()
        {
            // A unique directory per run stops a leftover b.txt from an earlier run from making
            // the final assertion pass.
            var dir = Path.Combine(Path.GetTempPath(), "socketsvc-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            var source = Path.Combine(dir, "a.txt");
            var target = Path.Combine(dir, "b.txt");
            File.WriteAllText(source, "copied by the service");

            Serve(service =>
            {
                using (var client = new SocketElevationClient("127.0.0.1", new ClientFactory()))
                {
                    client.ElevatedFileAccessCopy(source, target, false);
                }
            });

            // This is read after Serve has joined the service thread, so the copy has finished by
            // then.
            Assert.Equal("copied by the service", File.ReadAllText(target));
        }

        [Fact]
        public void AnUnknownServiceNumberClosesTheConnection()
        {
            Serve(service =>
            {
                using (var client = new SocketClient("127.0.0.1"))
                {
                    // 99 is an unknown service number; the loop gives no answer, so the read must
                    // fail.
                    client.WriteInt32(99, true);
                    // The service returns without answering and closes its side.
                    Assert.ThrowsAny<Exception>(() => client.ReadInt32());
                }
            });
        }

        // Both sides flush their last write, so the answer comes back at once (each side used to keep it
        // buffered and the client timed out after 60 s).
        [Fact]
        public void TheDatabaseSettingsClientGetsTheServicesAnswer()
        {
            // The fake records the CLR security flag and throws on authorization, so one call
            // succeeds and one failure crosses the socket.
            var settings = new DatabaseSettingsServiceFailingAuthorization();
            Serve(service =>
            {
                using (var client = new DatabaseSettingsClientFactory().DatabaseSettingsClient("127.0.0.1"))
                {
                    client.ConfigureClrSecurity(true);
                    var e = Assert.Throws<Exception>(() => client.ConfigureAuthorization(false));
                    // The server's exception text comes back after the client's "Configure
                    // Authorization Exception: " prefix.
                    Assert.Equal("Configure Authorization Exception: cannot connect to SQL Server", e.Message);
                }
            }, settings);
            // The handler ran on the service thread, so its recorded flag is checked only after
            // Serve returns.
            Assert.True(settings.ClrSecurityLocal);
        }

        /// <summary>
        /// This fake never touches SQL Server; ConfigureAuthorization always throws, with a fixed
        /// message.
        /// </summary>
        private class DatabaseSettingsServiceFailingAuthorization : IDatabaseSettingsService
        {
            public bool ClrSecurityLocal { get; private set; }
            public void ConfigureAuthorization(bool local) { throw new InvalidOperationException("cannot connect to SQL Server"); }
            public void ConfigureClrSecurity(bool local) { ClrSecurityLocal = local; }
            public void Dispose() { }
        }
    }
}
