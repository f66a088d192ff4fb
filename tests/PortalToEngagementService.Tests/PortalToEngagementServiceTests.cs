using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using PortalToEngagementService;
using PortalToEngagementService.ServiceCommands;
using Xunit;

namespace PortalToEngagementService.Tests
{
    /// <summary>
    /// The service's connections over 127.0.0.1 only: the service itself listens on every address (ports 943 and
    /// 4530), so each test listens through SocketEx on the loopback address, accepts the one connection and hands
    /// it to the service's own handlers; every listener and connection is closed before the test ends.
    /// </summary>
    public class PortalToEngagementServiceTests
    {
        private static void Serve(Action<SocketEx> server, Action<NetworkStream> client)
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();

            var listener = SocketEx.Listen(IPAddress.Loopback, port);
            try
            {
                using (var tcp = new TcpClient())
                {
                    tcp.Connect(IPAddress.Loopback, port);
                    var accepted = listener.Accept();
                    Assert.NotNull(accepted);
                    var thread = new Thread(() => server(accepted)) { IsBackground = true };
                    thread.Start();
                    var stream = tcp.GetStream();
                    stream.ReadTimeout = 20000;
                    client(stream);
                    tcp.Client.Shutdown(SocketShutdown.Send);
                    Assert.True(thread.Join(20000));
                    accepted.Close();
                }
            }
            finally
            {
                listener.Close();
            }
        }

        private static void SendInt(NetworkStream s, int value) { s.Write(BitConverter.GetBytes(value), 0, 4); }

        private static void SendString(NetworkStream s, string text)
        {
            var bytes = Encoding.UTF8.GetBytes(text);
            SendInt(s, bytes.Length);
            s.Write(bytes, 0, bytes.Length);
        }

        private static byte[] Read(NetworkStream s, int count)
        {
            var buffer = new byte[count];
            for (var offset = 0; offset < count;)
            {
                var n = s.Read(buffer, offset, count - offset);
                if (n == 0) throw new EndOfStreamException();
                offset += n;
            }
            return buffer;
        }

        private static string ReadString(NetworkStream s) { return Encoding.UTF8.GetString(Read(s, BitConverter.ToInt32(Read(s, 4), 0))); }

        /// <summary>The result a command sends: "ok", or "code: message".</summary>
        private static string ReadResult(NetworkStream s)
        {
            if (Read(s, 1)[0] != 0) return "ok";
            var code = BitConverter.ToInt32(Read(s, 4), 0);
            return code + ": " + ReadString(s);
        }

        private static void RunClientConnection(SocketEx socket)
        {
            typeof(AppService).GetMethod("ClientConnection", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(new AppService(), new object[] { socket });
        }

        [Fact]
        public void A_portal_client_reads_the_version_and_writes_a_file_through_one_connection()
        {
            var path = Path.Combine(Path.GetTempPath(), "p2e-" + Guid.NewGuid().ToString("N") + ".txt");
            try
            {
                Serve(RunClientConnection, s =>
                {
                    SendInt(s, (int)ServiceCommandType.CheckVersion);
                    Assert.Equal("6.11", ReadString(s));

                    var data = new byte[3000];
                    for (var i = 0; i < data.Length; i++) data[i] = (byte)(i % 251);
                    SendInt(s, (int)ServiceCommandType.WriteFile);
                    SendString(s, path);
                    s.Write(BitConverter.GetBytes((long)data.Length), 0, 8);
                    Assert.Equal("ok", ReadResult(s));
                    s.Write(data, 0, data.Length);
                    Assert.Equal("ok", ReadResult(s));
                    Assert.Equal(data, File.ReadAllBytes(path));
                });
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void Write_file_over_a_longer_file_leaves_only_the_new_content()
        {
            var path = Path.Combine(Path.GetTempPath(), "p2e-" + Guid.NewGuid().ToString("N") + ".txt");
            try
            {
                File.WriteAllText(path, "old content that is longer");
                Serve(socket => new CommandWriteFile(socket).Execute(), s =>
                {
                    SendString(s, path);
                    s.Write(BitConverter.GetBytes(3L), 0, 8);
                    Assert.Equal("ok", ReadResult(s));
                    s.Write(Encoding.ASCII.GetBytes("new"), 0, 3);
                    Assert.Equal("ok", ReadResult(s));
                });
                Assert.Equal("new", File.ReadAllText(path));
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void Write_file_refuses_an_empty_path_or_an_empty_file()
        {
            Serve(socket => new CommandWriteFile(socket).Execute(), s =>
            {
                SendString(s, "");
                s.Write(BitConverter.GetBytes(5L), 0, 8);
                Assert.Equal("0: filePath.Length == 0", ReadResult(s));
            });
            Serve(socket => new CommandWriteFile(socket).Execute(), s =>
            {
                SendString(s, Path.Combine(Path.GetTempPath(), "never-written.txt"));
                s.Write(BitConverter.GetBytes(0L), 0, 8);
                Assert.Equal("0: fileSize == 0", ReadResult(s));
            });
        }

        [Fact]
        public void Engagement_commands_need_a_user_and_a_running_engagement_app()
        {
            Serve(socket => new CommandCheckEngagementAppRegistration(socket).Execute(), s =>
            {
                SendString(s, "");
                SendString(s, "secret");
                Assert.Equal("0: User.Length == 0", ReadResult(s));
            });
            Serve(socket => new CommandLaunchIWW(socket).Execute(), s =>
            {
                SendString(s, "nobody-" + Guid.NewGuid().ToString("N"));
                SendString(s, "secret");
                SendString(s, "Portal");
                SendString(s, @"C:\binders\b1");
                Assert.Equal("1: Galdalin Engagement is not running.", ReadResult(s));
            });
        }

        /// <summary>
        /// Plays a registered engagement app that makes <paramref name="directory"/> as the portal's temp directory,
        /// as CreateTempDirectory does once the user is authenticated; the portal side gets the path and "ok".
        /// </summary>
        private static void HandOutTempDirectory(string directory)
        {
            EngagementApp app = null;
            Serve(appSocket => app = new EngagementApp("user-" + Guid.NewGuid().ToString("N"), "sql", appSocket), appStream =>
            {
                Serve(portalSocket => app.CreateTempDirectory(new CommandCreateTempDirectory(portalSocket)), portal =>
                {
                    Assert.Equal(105, BitConverter.ToInt32(Read(appStream, 4), 0));
                    SendString(appStream, directory);
                    appStream.WriteByte(1);
                    Assert.Equal(directory, ReadString(portal));
                    Assert.Equal("ok", ReadResult(portal));
                });
                app.Unregister();
                Assert.Equal(-1, appStream.ReadByte());
            });
        }

        [Fact]
        public void Delete_directory_removes_the_temp_directory_but_no_other_directory()
        {
            var temp = Path.Combine(Path.GetTempPath(), "p2e-" + Guid.NewGuid().ToString("N"));
            var other = Path.Combine(Path.GetTempPath(), "p2e-" + Guid.NewGuid().ToString("N"));
            try
            {
                Directory.CreateDirectory(Path.Combine(temp, "sub"));
                Directory.CreateDirectory(Path.Combine(other, "sub"));
                HandOutTempDirectory(temp);

                Serve(socket => new CommandDeleteDirectory(socket).Execute(), s =>
                {
                    SendString(s, other);
                    s.WriteByte(1);
                    Assert.Equal("0: path is not in a temp directory.", ReadResult(s));
                });
                Assert.True(Directory.Exists(Path.Combine(other, "sub")));

                Serve(socket => new CommandDeleteDirectory(socket).Execute(), s =>
                {
                    SendString(s, temp);
                    s.WriteByte(1);
                    Assert.Equal("ok", ReadResult(s));
                });
                Assert.False(Directory.Exists(temp));
            }
            finally
            {
                if (Directory.Exists(temp)) Directory.Delete(temp, true);
                if (Directory.Exists(other)) Directory.Delete(other, true);
            }
        }

        [Fact]
        public void Delete_file_removes_a_file_in_the_temp_directory_but_no_other_file()
        {
            var temp = Path.Combine(Path.GetTempPath(), "p2e-" + Guid.NewGuid().ToString("N"));
            var other = Path.Combine(Path.GetTempPath(), "p2e-" + Guid.NewGuid().ToString("N") + ".txt");
            try
            {
                Directory.CreateDirectory(temp);
                File.WriteAllText(Path.Combine(temp, "export.txt"), "export");
                File.WriteAllText(other, "keep");
                HandOutTempDirectory(temp);

                Serve(socket => new CommandDeleteFile(socket).Execute(), s =>
                {
                    SendString(s, other);
                    Assert.Equal("0: filePath is not in a temp directory.", ReadResult(s));
                });
                Assert.True(File.Exists(other));

                Serve(socket => new CommandDeleteFile(socket).Execute(), s =>
                {
                    SendString(s, Path.Combine(temp, "export.txt"));
                    Assert.Equal("ok", ReadResult(s));
                });
                Assert.False(File.Exists(Path.Combine(temp, "export.txt")));
            }
            finally
            {
                if (Directory.Exists(temp)) Directory.Delete(temp, true);
                File.Delete(other);
            }
        }

        [Fact]
        public void The_policy_server_answers_only_the_policy_request()
        {
            var service = new PolicyRequestService();
            Serve(service.ClientConnection, s =>
            {
                var request = Encoding.UTF8.GetBytes("<POLICY-FILE-REQUEST/>");
                s.Write(request, 0, request.Length);
                var reply = new StreamReader(s, Encoding.UTF8).ReadToEnd();
                Assert.Contains("<socket-resource port=\"4530\" protocol=\"tcp\" />", reply);
            });
            Serve(service.ClientConnection, s =>
            {
                var request = Encoding.UTF8.GetBytes("<something-else-here/>");
                s.Write(request, 0, request.Length);
                s.ReadTimeout = 2000;
                Assert.Throws<IOException>(() => s.ReadByte());
            });
        }
    }
}
