using System;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Threading.Tasks;
using Galdalin.Engagement.BL.Features.BinManager;
using Galdalin.Engagement.BL.Features.BinManager.Commands;
using Galdalin.Engagement.BL.Features.BinManager.Models;
using Galdalin.Engagement.Data.Enums;
using Galdalin.Engagement.Services.Client;
using Xunit;

namespace Galdalin.Engagement.BL.Tests
{
    /// <summary>The bin manager's create-bin command between its socket client and server, over 127.0.0.1.</summary>
    public class BinManagerSocketTests
    {
        [Fact]
        public void CreateBinCommandReachesTheServiceAndItsFailureComesBack()
        {
            var model = new CreateBinCommandModel
            {
                BinGuid = Guid.NewGuid(), FileRoom = FileRoom.Central, BinName = "WM_Bin1",
                ApplicationType = ApplicationType.TrialBalance, BinPath = @"C:\Bins", SetAsActiveBin = true
            };

            var service = new RecordingBinManagerService();
            RunCommand(model, service);
            Assert.Equal(model.BinGuid, service.Created.BinGuid);
            Assert.Equal(FileRoom.Central, service.Created.FileRoom);
            Assert.Equal("WM_Bin1", service.Created.BinName);
            Assert.Equal(ApplicationType.TrialBalance, service.Created.ApplicationType);
            Assert.Equal(@"C:\Bins", service.Created.BinPath);
            Assert.True(service.Created.SetAsActiveBin);

            var failing = new RecordingBinManagerService { Failure = "disk full" };
            var e = Assert.Throws<AggregateException>(() => RunCommand(model, failing));
            Assert.Equal("Create Bin Exception: disk full", e.InnerException.Message);
        }

        private static void RunCommand(CreateBinCommandModel model, IBinManagerService service)
        {
            // SocketClient(hostname) connects to the socket service's port.
            var listener = new TcpListener(IPAddress.Loopback, 4531);
            listener.Start();
            try
            {
                var server = Task.Run(() =>
                {
                    using (var rsa = new RSACryptoServiceProvider(1024))
                    using (var tcp = listener.AcceptTcpClient())
                    using (var client = new SocketClient(tcp, rsa))
                    {
                        new SocketServerBinManagerCommandFactory().CreateSocketServerBinManagerCommand(client, service).Execute();
                    }
                });
                var caller = Task.Run(() =>
                {
                    using (var client = new SocketClient("127.0.0.1"))
                    {
                        new SocketClientCreateBinCommand(client, model).Execute();
                    }
                });
                Assert.True(Task.WaitAll(new[] { server, caller }, TimeSpan.FromSeconds(30)));
            }
            finally
            {
                listener.Stop();
            }
        }

        private class RecordingBinManagerService : IBinManagerService
        {
            public string Failure { get; set; }
            public CreateBinCommandModel Created { get; private set; }

            public void CreateBin(CreateBinCommandModel model)
            {
                if (Failure != null) throw new InvalidOperationException(Failure);
                Created = model;
            }

            public void DeleteBin(DeleteBinCommandModel model) { }
            public void Dispose() { }
        }
    }
}
