/*
 * Asks a remote service on a named computer, over TCP, to set a state for a binder and reports
 * whether it agreed. Set checks its arguments, connects, writes one command and reads one
 * fixed-size reply. The socket and stream stay open in fields afterwards, so Clear must be called
 * to release them.
 */
using System;
using System.Net.Sockets;
using Galdalin.CommonLibrary.IO;
using Galdalin.CommonLibrary.Net.Sockets;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.BL.Features.Locks
{
    internal class TrialBalanceStateLock
    {
        #region Constants

        /// <summary>
        /// Keep-alive times and stream timeouts are all in milliseconds, so 60000 is one minute.
        /// </summary>
        private const int KeepAliveTime = 60000;
        private const int KeepAliveInterval = 60000;
        private const int StreamWriteTimeout = 60000;
        private const int StreamReadTimeout = 60000;

        #endregion

        #region Fields

        private TcpClient _tcpClient;
        private NetworkStream _networkStream;

        #endregion

        #region Public Methods

        /// <summary>
        /// Arguments are checked before any connection is made, so bad input never opens a socket.
        /// </summary>
        public bool Set(int requestingProcess, int requestingLocation, BinderGuid binderGuid, string fileRoomPath,
            string computerName)
        {
            if (binderGuid == null) throw new ArgumentNullException("binderGuid");
            if (string.IsNullOrEmpty(fileRoomPath)) throw new ArgumentException("fileRoomPath");
            if (string.IsNullOrEmpty(computerName)) throw new ArgumentException("computerName");

            Connect(computerName);
            return TrySetState(requestingProcess, requestingLocation, binderGuid, fileRoomPath);
        }

        #endregion

        #region Private Methods

        private void Connect(string computerName)
        {
            _tcpClient = new TcpClient(computerName, 6735);
            _tcpClient.SetKeepAlive(KeepAliveTime, KeepAliveInterval);
            _networkStream = _tcpClient.GetStream();
            _networkStream.ReadTimeout = StreamReadTimeout;
            _networkStream.WriteTimeout = StreamWriteTimeout;
        }

        private bool TrySetState(int requestingProcess, int requestingLocation, BinderGuid binderGuid,
            string fileRoomPath)
        {
            // The command goes out as header, process, location and binder guid string in that
            // order, then is flushed so the whole request is sent before the blocking read.
            var header = GaldalinSynPftService.CreateCommandHeader(8, 0, fileRoomPath);
            _networkStream.Write(header, 0, header.Length);
            _networkStream.WriteInt32(requestingProcess);
            _networkStream.WriteInt32(requestingLocation);
            _networkStream.WriteStringToCpp((string)binderGuid);
            _networkStream.Flush();

            var buffer = new byte[2060];
            _networkStream.ReadBytes(ref buffer);
            var result = GaldalinSynPftService.GetCommandFooterResult(buffer);

            // Only a footer result of 100 counts as success; any other code returns false.
            return result == 100;
        }

        public void Clear()
        {
            // Null-conditional calls let Clear run even if Set was never called or Connect threw
            // before both fields were set.
            _networkStream?.Dispose();
            _tcpClient?.Dispose();
        }

        #endregion
    }
}
