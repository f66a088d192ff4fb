/*
 * Wraps a non-blocking TCP socket in timed, blocking-style helpers used by the service commands.
 * Listen, Accept and Connect create instances. Receive reads an exact byte count, polling for
 * readability, and ReceiveString and SendString add a 4-byte length prefix around UTF-8 text. Send
 * queues outgoing bytes in a 16 KB buffer that FlushSendBuffer writes when it fills or on request,
 * so the last part of a reply must be flushed. Close, also reached from Dispose and the finalizer,
 * shuts down sending, drains input and closes.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;

using Galdalin.CommonLibrary.Tracing;

namespace PortalToEngagementService
{
    public class SocketEx : IDisposable
    {
        #region IDisposable implementation
        /// <summary>
        /// Set after the first Dispose, so Close runs only once through this path, whether from
        /// Dispose or the finalizer.
        /// </summary>
        private bool disposed;

        ~SocketEx()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool bIgnored)
        {
            if (!disposed)
            {
                Close();
                disposed = true;
            }
        }
        #endregion IDisposable implementation

        /// <summary>
        /// 0x4000 is 16384 bytes; it sizes the send queue and the drain buffer in Close.
        /// </summary>
        public static int BufferSize { get { return 0x4000; } }
        /// <summary>
        /// Queued bytes occupy index 0 up to queueSendBufferSize; a partial flush moves any unsent
        /// tail back to the front to keep this true.
        /// </summary>
        private byte[] queueSendBuffer = new byte[SocketEx.BufferSize];
        private int queueSendBufferSize = 0;

        private Socket socket;

        /// <summary>
        /// connected is set for sockets from Accept or Connect and cleared by Close, a 0-byte
        /// receive or IsConnected; listening is set by Listen and cleared by Close or a null
        /// Accept.
        /// </summary>
        bool connected;
        bool listening;

        private SocketEx(Socket socket)
        {
            this.socket = socket;
        }

        public static SocketEx Listen(IPAddress ipAddress, int port)
        {
            using (new FunctionTimer(port.ToString()))
            {
                try
                {
                    IPEndPoint endPoint = new IPEndPoint(ipAddress, port);

                    // The listener is non-blocking, so Accept waits with Poll before accepting; up
                    // to 100 pending connections are queued by Listen.
                    Socket socket = new Socket(endPoint.Address.AddressFamily, SocketType.Stream, ProtocolType.Tcp)
                    {
                        Blocking = false
                    };
                    socket.Bind(endPoint);
                    socket.Listen(100);

                    return new SocketEx(socket) { listening = true };
                }
                catch (Exception e)
                {
                    GaldalinTrace.WriteException(e);
                    throw;
                }
            }
        }

        public SocketEx Accept()
        {
            try
            {
                // Poll(-1) waits with no timeout for a pending connection. An exception or a null
                // socket falls through to clear listening and return null.
                if (Poll(-1, SelectMode.SelectRead) && this.socket != null)
                {
                    using (new FunctionTimer())
                    {
                        Socket socket = this.socket.Accept();
                        socket.Blocking = false;
                        return new SocketEx(socket) { connected = true };
                    }
                }
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
            }

            listening = false;
            return null;
        }

        public static SocketEx Connect(EndPoint endPoint)
        {
            using (new FunctionTimer())
            {
                SocketEx socketEx = null;

                try
                {
                    var sock = new Socket(endPoint.AddressFamily, SocketType.Stream, ProtocolType.Tcp);
                    // Only the connect itself blocks; the socket switches to non-blocking
                    // afterwards. A failure is traced and gives a null result instead of an
                    // exception.
                    sock.Connect(endPoint);
                    sock.Blocking = false;
                    socketEx = new SocketEx(sock) { connected = true };
                }
                catch (Exception e)
                {
                    GaldalinTrace.WriteException(e);
                }

                return socketEx;
            }
        }

        /// <remarks>Public method "Close", and also called in our "Dispose".</remarks>
        public bool Close()
        {
            if (this.socket == null)
            {
                // This happens legitimately as a result of client-side "Dispose".
                return true;
            }

            using (new FunctionTimer())
            {
                try
                {
                    connected = listening = false;

                    try
                    {
                        // Shutting down the send side first lets the peer see end of stream while
                        // pending input is drained below.
                        this.socket.Shutdown(SocketShutdown.Send);
                    }
                    catch (SocketException ex)
                    {
                        // Trace, but do not throw.
                        GaldalinTrace.WriteException(ex);
                    }

                    try
                    {
                        byte[] buffer = new byte[SocketEx.BufferSize];
                        // The drain stops at a 0-byte read, or on this non-blocking socket with a
                        // SocketException such as WouldBlock when nothing is waiting, which is
                        // traced and ignored.
                        int bytes = this.socket.Receive(buffer);

                        while (bytes > 0)
                        {
                            bytes = this.socket.Receive(buffer);
                        }
                    }
                    catch (SocketException ex)
                    {
                        // Trace, but do not throw.
                        GaldalinTrace.WriteException(ex);
                    }

                    // The close is retried after a 30-second sleep each time it reports
                    // WouldBlock. Every exit clears this.socket, so later calls take the early
                    // return above.
                    while (true)
                    {
                        try
                        {
                            this.socket.Close();
                            this.socket = null;

                            return true;
                        }
                        catch (SocketException sockEx)
                        {
                            if (sockEx.SocketErrorCode == SocketError.WouldBlock)
                            {
                                System.Threading.Thread.Sleep(30000);
                            }
                            else
                            {
                                // Trace, drop the socket and report failure.
                                GaldalinTrace.WriteException(sockEx);
                                this.socket = null;

                                return false;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    this.socket = null;
                    return false;
                }
            }
        }

        public bool IsConnected
        {
            get
            {
                if (connected)
                {
                    if (this.socket != null && this.socket.Connected)
                    {
                        // With a zero timeout, Poll in read mode returns true when data is waiting
                        // or the connection was closed or reset. Available being 0 then means the
                        // peer closed.
                        if (Poll(0, SelectMode.SelectRead))
                        {
                            connected = this.socket.Available != 0;
                        }
                    }
                    else
                        connected = false;
                }

                return connected;
            }
        }

        public bool IsListening
        {
            get
            {
                return this.socket != null && listening;
            }
        }

        /// <summary>
        /// Reads exactly bufferSize bytes into buffer from index 0. With pollFirst false, the first
        /// read is tried at once, and each later attempt first waits up to timeout milliseconds, so
        /// the timeout applies per wait, not to the whole read. Returns false on a poll timeout, a
        /// 0-byte read or a socket error other than WouldBlock.
        /// </summary>
        public bool Receive(byte[] buffer, int bufferSize, int timeout, bool pollFirst)
        {
            try
            {
                int size = bufferSize;
                int offset = 0;

                while (size > 0)
                {
                    if (pollFirst)
                    {
                        if (!Poll(timeout, SelectMode.SelectRead))
                            return false;
                    }
                    else
                    {
                        // Subsequent reads should be polled first.
                        pollFirst = true;
                    }

                    try
                    {
                        int bytesReceived = this.socket.Receive(buffer, offset, size, SocketFlags.None);

                        // If bytes received is 0, connection has closed. Need to reconnect.
                        if (bytesReceived == 0)
                        {
                            GaldalinTrace.WriteLine("Bytes Received == 0, Connection gracefully closed by peer.");
                            connected = false;
                            return false;
                        }

                        offset += bytesReceived;
                        size -= bytesReceived;
                    }
                    catch (SocketException sockEx)
                    {
                        // WouldBlock only means no data yet; the loop goes round and polls.
                        if (sockEx.SocketErrorCode != SocketError.WouldBlock)
                        {
                            GaldalinTrace.WriteException(sockEx);
                            return false;
                        }
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Queues bytes and flushes each time the queue reaches 16384, flushing the rest only when
        /// flush is true. For example, with 16000 queued, sending 1000 copies 384, flushes, then
        /// queues the other 616.
        /// </summary>
        public bool Send(byte[] buffer, int bufferSize, int timeout, bool flush)
        {
            try
            {
                int size = bufferSize;
                int offset = 0;

                while (size > 0)
                {
                    int actualSize = Math.Min(size, SocketEx.BufferSize - queueSendBufferSize);
                    Buffer.BlockCopy(buffer, offset, this.queueSendBuffer, this.queueSendBufferSize, actualSize);
                    size -= actualSize;
                    offset += actualSize;

                    this.queueSendBufferSize += actualSize;

                    // send
                    if (queueSendBufferSize == SocketEx.BufferSize && !FlushSendBuffer(timeout))
                        return false;
                }

                if (flush)
                {
                    return FlushSendBuffer(timeout);
                }

                return true;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Reads a 4-byte length in this machine's byte order, then that many UTF-8 bytes. A length
        /// of 0 or less returns true with str empty and reads no payload.
        /// </summary>
        public bool ReceiveString(out string str, int timeout)
        {
            str = string.Empty;

            byte[] buffer = new byte[4];

            if (Receive(buffer, 4, timeout, false))
            {
                int length = BitConverter.ToInt32(buffer, 0);

                if (length > 0)
                {
                    buffer = new byte[length];

                    if (Receive(buffer, length, timeout, false))
                    {
                        str = Encoding.UTF8.GetString(buffer, 0, length);
                        return true;
                    }
                }
                else
                {
                    // Our caller's socket reading will block if we don't return here.
                    return true;
                }
            }

            return false;
        }

        public bool SendString(string str, int timeout, bool flush)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(str);
            // The prefix is flushed only for an empty string; otherwise prefix and text are queued
            // together and flush applies after the text. For example, "abc" queues 3 in four
            // bytes, then 3 text bytes.
            return Send(BitConverter.GetBytes(bytes.Length), 4, timeout, bytes.Length == 0 && flush) &&
                (bytes.Length <= 0 || Send(bytes, bytes.Length, timeout, flush));
        }

        /// <summary>
        /// Writes the queued bytes, polling up to timeout milliseconds for writability on each
        /// WouldBlock. On a poll timeout, the unsent tail moves to the front and stays queued: if
        /// 10000 of 16384 bytes went out, 6384 remain.
        /// </summary>
        public bool FlushSendBuffer(int timeout)
        {
            try
            {
                if (queueSendBufferSize == 0)
                {
                    return true;
                }

                // send
                int size = queueSendBufferSize;
                int offset = 0;

                while (size > 0)
                {
                    try
                    {
                        int bytesSent = this.socket.Send(this.queueSendBuffer, offset, size, SocketFlags.None);

                        size -= bytesSent;
                        offset += bytesSent;
                    }
                    catch (SocketException sockEx)
                    {
                        if (sockEx.SocketErrorCode != SocketError.WouldBlock)
                        {
                            GaldalinTrace.WriteException(sockEx);
                            return false;
                        }

                        if (!Poll(timeout, SelectMode.SelectWrite))
                        {
                            Buffer.BlockCopy(this.queueSendBuffer, offset, this.queueSendBuffer, 0, size);
                            queueSendBufferSize = size;
                            return false;
                        }
                    }
                }

                // set to 0 here after flush succeeds
                queueSendBufferSize = 0;
                return true;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Enables keep-alive with time and interval in milliseconds, or disables it when either is
        /// 0. The 12-byte argument holds three little-endian 32-bit values: flag, time and
        /// interval. Only the low 32 bits are kept, so time 60000 (0xEA60) becomes 0x60, 0xEA, 0,
        /// 0. Returns false on any exception.
        /// </summary>
        public bool SetKeepAlive(ulong time, ulong interval)
        {
            using (new FunctionTimer())
            {
                try
                {
                    byte[] inOptionValues = new byte[3 * 4];

                    ulong[] sizes = new ulong[3];

                    if (time == 0 || interval == 0)
                    {
                        sizes[0] = 0;
                    }
                    else
                    {
                        sizes[0] = 1;
                    }

                    sizes[1] = time;  // KeepAliveTime: default value is 2hr
                    sizes[2] = interval; // KeepAliveInterval: default value is 1s and there are 3 retries

                    for (int i = 0; i < sizes.Length; i++)
                    {
                        inOptionValues[(i * 4) + 3] = (byte)((sizes[i] >> 24) & 0xff);
                        inOptionValues[(i * 4) + 2] = (byte)((sizes[i] >> 16) & 0xff);
                        inOptionValues[(i * 4) + 1] = (byte)((sizes[i] >> 8) & 0xff);
                        inOptionValues[(i * 4) + 0] = (byte)(sizes[i] & 0xff);
                    }

                    this.socket.IOControl(IOControlCode.KeepAliveValues, inOptionValues, null);
                    return true;
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    return false;
                }
            }
        }

        /// <summary>
        /// Converts milliseconds to the microseconds Socket.Poll takes: -1 becomes -1000, a
        /// negative value meaning no timeout, and 0 returns at once.
        /// </summary>
        public bool Poll(int timeout, SelectMode mode)
        {
            try
            {
                // convert timeout to microseconds
                return this.socket.Poll(timeout * 1000, mode);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }
    }
}
