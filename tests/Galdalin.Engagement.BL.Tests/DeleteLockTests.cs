using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Galdalin.Engagement.BL.Entities;
using Galdalin.Engagement.BL.Entities.Enums;
using Galdalin.Engagement.BL.Features.Tab;
using Galdalin.Engagement.BL.Features.WorkpaperDelete;
using Galdalin.Engagement.Data;
using Galdalin.Engagement.Data.DataModels.Binder;
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.Engagement.Infrastructure.Guids;
using Xunit;

namespace Galdalin.Engagement.BL.Tests
{
    /// <summary>
    /// The delete and update handlers against a lock service on 127.0.0.1: each write is recorded with the number of
    /// locks the service holds at that moment.
    /// </summary>
    public class DeleteLockTests
    {
        [Fact]
        public void WorkpaperDeleteWritesWhileTheBinderAndWorkpaperAreLocked()
        {
            using (var server = new LockServer())
            {
                var writes = new List<string>();
                var request = new DeleteWorkpaperRequest
                {
                    MachineName = "127.0.0.1", FileRoomGuid = Guid.NewGuid(), BinderGuid = Guid.NewGuid(),
                    WorkpaperGuid = Guid.NewGuid(), ModifiedBy = Fakes.Make<IStaffEntity>()
                };
                var fileRoom = Fakes.Make<ILocalFileRoomEntity>(m => m.MethodName == "get_FileRoomGuid" ? request.FileRoomGuid : null);
                IWorkpaperEntity workpaper = null;
                workpaper = Fakes.Make<IWorkpaperEntity>(m =>
                {
                    if (m.MethodName == "Handle") writes.Add("entity:" + server.HeldCount);
                    return m.MethodName == "get_WorkpaperType" ? WorkpaperType.Manual
                         : m.MethodName == "get_CheckedOutByFileRoom" ? (object)fileRoom : null;
                });
                var binder = Fakes.Make<IBinderEntity>(m => m.MethodName == "GetWorkpaper" ? workpaper
                    : m.MethodName == "get_Workpapers" ? (object)new List<IWorkpaperEntity> { workpaper } : null);
                var context = Context(binder, null, writes, server);

                new DeleteWorkpaperRequestHandler(context).Handle(request);

                Assert.Equal(new[] { "DeleteWorkpaperDataRequest:2", "entity:2" }, writes);
                Assert.Equal(0, server.HeldCount);
            }
        }

        [Fact]
        public void TabDeleteAndUpdateWriteWhileTheBinderIsLocked()
        {
            using (var server = new LockServer())
            {
                var writes = new List<string>();
                var fileRoomGuid = (FileRoomGuid)Guid.NewGuid();
                var binderGuid = (BinderGuid)Guid.NewGuid();
                var tabGuid = (TabGuid)Guid.NewGuid();
                var tab = Fakes.Make<ITabEntity>(m => m.MethodName == "get_TabGuid" ? tabGuid
                    : m.MethodName == "get_Workpapers" ? new List<IWorkpaperEntity>()
                    : m.MethodName == "get_Tabs" ? (object)new List<ITabEntity>() : null);
                var binder = Fakes.Make<IBinderEntity>(m => m.MethodName == "get_DataModels" ? new BinderDataModels()
                    : m.MethodName == "get_Tabs" ? (object)new List<ITabEntity> { tab } : null);
                var fileRoom = Fakes.Make<ILocalFileRoomEntity>(m => m.MethodName == "get_FileRoomGuid" ? fileRoomGuid
                    : m.MethodName == "get_ComputerName" ? (object)"SQL1" : null);
                var context = Context(binder, fileRoom, writes, server);

                new TabDeleteRequestHandler(context).Handle(new TabDeleteRequest
                {
                    FileRoomGuid = fileRoomGuid, BinderGuid = binderGuid, TabGuid = tabGuid,
                    MachineName = "127.0.0.1", DeletedByGuid = Guid.NewGuid()
                });
                new TabUpdateRequestHandler(context).Handle(new TabUpdateRequest
                {
                    FileRoomGuid = fileRoomGuid, BinderGuid = binderGuid, TabGuid = tabGuid, Index = "A",
                    Name = "Cash", ChangedByGuid = Guid.NewGuid(), MachineName = "127.0.0.1"
                });

                Assert.Equal(new[] { "TabDeleteDataRequest:1", "TabUpdateDataRequest:1" }, writes);
                Assert.Equal(0, server.HeldCount);
            }
        }

        private static IContext Context(IBinderEntity binder, ILocalFileRoomEntity fileRoom, List<string> writes, LockServer server)
        {
            var sink = Fakes.Make<IRequestSink>(m =>
            {
                if (m.MethodName == "Handle") writes.Add(m.InArgs[0].GetType().Name + ":" + server.HeldCount);
                return null;
            });
            var dataContext = Fakes.Make<ISqlDataContext>(m => m.MethodName == "get_RequestSink" ? sink
                : m.MethodName == "get_SqlComputerName" ? (object)"SQL1" : null);
            return Fakes.Make<IContext>(m => m.MethodName == "GetBinder" ? binder
                : m.MethodName == "GetLocalFileRoom" ? fileRoom
                : m.MethodName == "GetStaff" ? Fakes.Make<IStaffEntity>()
                : m.MethodName == "get_DataContext" ? dataContext
                : m.MethodName == "get_RequestSink" ? (object)Fakes.Make<IRequestSink>() : null);
        }

        /// <summary>The resource lock service's side of ResourceLock's protocol, on port 6735; it grants every lock.</summary>
        private sealed class LockServer : IDisposable
        {
            private readonly TcpListener _listener = new TcpListener(IPAddress.Loopback, 6735);
            private readonly HashSet<string> _held = new HashSet<string>();

            public LockServer()
            {
                _listener.Start();
                Task.Run(() => Serve());
            }

            public int HeldCount
            {
                get { lock (_held) return _held.Count; }
            }

            private void Serve()
            {
                try
                {
                    while (true)
                    {
                        using (var client = _listener.AcceptTcpClient())
                        using (var stream = client.GetStream())
                        {
                            Read(stream, 268);
                            byte[] command;
                            while ((command = Read(stream, 4)) != null)
                            {
                                // lock (4) or unlock (5) of the comma-joined descriptions, then the 328-byte lock record
                                var description = Encoding.UTF8.GetString(Read(stream, BitConverter.ToInt32(Read(stream, 4), 0)));
                                Read(stream, 328);
                                lock (_held)
                                {
                                    if (BitConverter.ToInt32(command, 0) == 4) _held.Add(description);
                                    else _held.Remove(description);
                                }
                                stream.WriteByte(1);
                            }
                        }
                    }
                }
                catch (SocketException)
                {
                    // the listener was stopped
                }
                catch (ObjectDisposedException)
                {
                }
            }

            private static byte[] Read(Stream stream, int count)
            {
                var buffer = new byte[count];
                for (int offset = 0, read; offset < count; offset += read)
                {
                    read = stream.Read(buffer, offset, count - offset);
                    if (read == 0) return null;
                }
                return buffer;
            }

            public void Dispose()
            {
                _listener.Stop();
            }
        }
    }
}
