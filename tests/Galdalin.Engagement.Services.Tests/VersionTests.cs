using System;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Threading;
using Galdalin.Engagement.Services;
using Galdalin.Engagement.Services.Client;
using Galdalin.Engagement.Services.Version;
using Galdalin.Engagement.Services.Version.Commands;
using Xunit;

namespace Galdalin.Engagement.Services.Tests
{
    /// <summary>
    /// The listener binds port 4531 on loopback. Any other listener on that port at the same time
    /// makes Start throw, so only one test may hold it at a time.
    /// </summary>
    public class VersionTests
    {
        [Fact]
        public void RemoteVersionQuestionsAreAnsweredOverTheEncryptedSocket()
        {
            // The server side as the socket service runs it: accept on the clients' port, take the
            // service type the client sends first, then let SocketVersionService answer.
            var listener = new TcpListener(IPAddress.Loopback, 4531);
            listener.Start();
            // A background thread does not keep the test process alive if it is still blocked in
            // AcceptTcpClient because the client never connected.
            var server = new Thread(() =>
            {
                using (var rsa = new RSACryptoServiceProvider(2048))
                using (var client = new ClientFactory().CreateIClient(listener.AcceptTcpClient(), rsa))
                using (var service = new SocketVersionService(new SocketServerVersionCommandFactory()))
                {
                    try
                    {
                        // The client sends its service type as the first Int32. Any other value
                        // skips HandleClient, and disposal closes the connection.
                        if ((ServiceCommandType)client.ReadInt32() == ServiceCommandType.Version)
                        {
                            service.HandleClient(client);
                        }
                    }
                    catch (Exception)
                    {
                        // The loop ends when the client closes the connection.
                    }
                }
            }) { IsBackground = true };
            server.Start();
            try
            {
                // This in-process service is the reference: each remote answer must equal what
                // this machine computes directly.
                var local = new VersionService();
                using (var remote = new VersionClientFactory().CreateVersionClient("localhost"))
                {
                    Assert.IsType<SocketVersionClient>(remote);
                    Assert.Equal(local.GetVersionOf(VersionApplicationType.TrialBalance), remote.GetVersionOf(VersionApplicationType.TrialBalance));
                    Assert.Equal(local.GetMinimumSupportedVersionOf(VersionApplicationType.KnowledgeCoach), remote.GetMinimumSupportedVersionOf(VersionApplicationType.KnowledgeCoach));
                    Assert.Equal("7.50.06.08", remote.GetVersionOf(VersionDatabaseType.WorkpaperManagementBin));
                    Assert.Equal(local.GetMinimumSupportedVersionOf(VersionDatabaseType.TrialBalanceAdmin), remote.GetMinimumSupportedVersionOf(VersionDatabaseType.TrialBalanceAdmin));
                }
                // HandleClient ends only after the remote client above is disposed, so the Join
                // has to come after its using block. It waits up to 10 s.
                Assert.True(server.Join(10000));
            }
            finally
            {
                // Stopping in finally frees the port even when an assertion fails, so the next
                // test can bind 4531.
                listener.Stop();
            }
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void ThisMachineIsAskedWithoutASocketWhateverTheCase(bool upper)
        {
            // Both casings of the machine name must give the in-process VersionService, so the
            // name comparison ignores case.
            string name = upper ? Environment.MachineName.ToUpperInvariant() : Environment.MachineName.ToLowerInvariant();
            using (var client = new VersionClientFactory().CreateVersionClient(name))
            {
                Assert.IsType<VersionService>(client);
            }
        }

        [Fact]
        public void UnknownDatabaseTypeIsRefused()
        {
            using (var service = new VersionService())
            {
                Assert.Throws<ArgumentOutOfRangeException>(() => service.GetVersionOf((VersionDatabaseType)99));
                Assert.Throws<ArgumentOutOfRangeException>(() => service.GetMinimumSupportedVersionOf((VersionDatabaseType)99));
                Assert.Equal("0.0.0.0", service.GetVersionOf((VersionApplicationType)99));
            }
        }
    }
}
