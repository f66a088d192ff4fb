/*
 * Hands out a database login password to callers that present a matching handshake string, and
 * caches decrypted passwords per machine name with an expiry. For the local machine the password
 * comes from an encrypted file, decrypted through a COM security object. For another machine,
 * encrypted bytes are fetched over a TCP connection made with SocketEx and then decrypted here.
 * CacheManager holds the shared, lock-guarded cache, while SocketEx wraps a non-blocking socket
 * with whole-buffer receive, queued send and length-prefixed strings. WcfPasswordManager's static
 * handshake and crypt strings must be loaded by Initialize before ShakeHands or any decrypt call
 * can succeed, and SetPassword rotates the password by altering the login first and rewriting the
 * file second.
 */
using System;
using System.Data.SqlClient;
using System.Runtime.InteropServices;
using System.ServiceModel;
using System.Text;
using System.Threading;

using Microsoft.Win32;

using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;


namespace Galdalin.Engagement.WcfServices
{
    /// <summary>
    /// Summary description for CacheManager.
    /// </summary>
    public class CacheManager
    {
        /// <summary>
        /// Two minutes. It stays the expiry age unless the registry value is greater than 1, and
        /// GenTimeSpanFromSeconds falls back to it whenever its conversion fails.
        /// </summary>
        private readonly TimeSpan defaultTimeInterval = new TimeSpan(0, 2, 0);
        /// <summary>
        /// Age at which a cached entry counts as expired; the constructor runs Initialize, so this
        /// is set before any lookup.
        /// </summary>
        private TimeSpan flushInterval;
        /// <summary>
        /// When false, GetCachedPassword returns an empty string with expired true and
        /// CacheThePassword stores nothing; a registry value of exactly 1 is the only thing that
        /// clears it.
        /// </summary>
        private bool bUseCache = true;
        
        /// <summary>
        /// the SE passwords Cache
        /// </summary>
        private System.Collections.Generic.Dictionary<string, PwdObject> theSEPasswordsCache = null;

        /// <summary>
        /// Initialize rethrows its failures, so a bad registry value makes construction throw; for
        /// the static instance held by WcfPasswordManager that surfaces as a type initialization
        /// failure of that class.
        /// </summary>
        public CacheManager()
        {
            Initialize();
        }


        /// <summary>
        /// Gets the cached password. Tries to get the password from cache. If the 
        ///  cache is expired then returns expired to true and the returned password is null.
        /// </summary>
        /// <param name="machineName">Name of the machine.</param>
        /// <param name="expired">if set to <c>true</c> [expired].</param>
        /// <returns></returns>
        public string GetCachedPassword(string machineName, out bool expired)
        {
            // With these defaults, a disabled cache, a missing key or a caught exception all
            // return an empty string with expired set to true, so callers treat each such case
            // like a stale miss and go to the source.
            string returnPassword = string.Empty ;
            expired = true;
            try
            {
                if (bUseCache)
                {
                    // The dictionary isn't thread-safe, so reads here and CacheThePassword's
                    // remove-and-add share this one lock on the instance.
                    lock (this)
                    {
                        // Keys are upper-cased here and on store, so "host1" and "HOST1" hit one
                        // entry; a null machineName throws inside the try and ends as an empty,
                        // expired result.
                        string NameTag = machineName.ToUpper();
                        if (theSEPasswordsCache.ContainsKey(NameTag))
                        {
                            PwdObject obj = theSEPasswordsCache[NameTag];
                            returnPassword = obj.pwd;

                            if (obj != null)
                            {
                                // Age is measured on the local clock from the moment the PwdObject
                                // was built.
                                TimeSpan diff = DateTime.Now - obj.timeCreated;
                                // Expiry is inclusive. With the two-minute default, an entry
                                // stored 90 seconds ago gives 90 < 120, so it is not expired,
                                // while one stored exactly 120 seconds ago gives CompareTo 0 and
                                // counts as expired. An expired entry still hands back its
                                // password, which callers use as a fallback.
                                expired = diff.CompareTo(this.flushInterval) >= 0;
                            }
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                // Errors are only logged; the caller gets the defaults set at the top.
                GaldalinTrace.WriteException(exception);
            }
            return returnPassword;
        }


        /// <summary>
        /// Caches the the password.
        /// </summary>
        /// <param name="machineName">Name of the machine.</param>
        /// <param name="pwd">The PWD.</param>
        public void CacheThePassword(string machineName, string pwd)
        {
            using (var ft = new FunctionTimer(TraceLevel.Info, machineName))
            {
                try
                {
                    if (bUseCache)
                    {
                        lock (this)
                        {
                            // Same key normalization as GetCachedPassword, so stores and lookups
                            // meet on one entry.
                            string NameTag = machineName.ToUpper();
                            // A fresh PwdObject restamps the creation time, so storing a password
                            // again restarts its expiry window.
                            var obj = new PwdObject(pwd);
                            if (theSEPasswordsCache.ContainsKey(NameTag))
                            {
                                // Dictionary.Add throws on a duplicate key, so any existing entry
                                // is removed first; together the two calls act as an overwrite.
                                theSEPasswordsCache.Remove(NameTag);                    	    
                            }
                            theSEPasswordsCache.Add(NameTag, obj);
                        }
                    }
                }
                catch (Exception exception)
                {
                    // Store failures are swallowed; the calling method still returns its password,
                    // only without it being cached.
                    GaldalinTrace.WriteException(exception);
                }
            }
        }
        
        /// <summary>
        /// Initializes this instance.
        /// </summary>
        private void Initialize()
        {
            using (new FunctionTimer(TraceLevel.Info))
            {
                try
                {
                    // Set before reading the registry so the default holds when the value is
                    // missing, zero, negative or 1.
                    flushInterval = defaultTimeInterval;
                    theSEPasswordsCache = new System.Collections.Generic.Dictionary<string, PwdObject>();
                    long timeInterval = 0;
                    // Registry.GetValue returns null when the key itself is absent and the
                    // supplied 0 when only the value name is missing; both end with timeInterval
                    // at 0.
                    object value = Registry.GetValue(RegKeys.HKLM_ENGAGEMENT30, "cacheFlushInterval", 0);
                    if (value != null)
                    {
                        // A non-numeric value makes long.Parse throw, which is logged and rethrown
                        // below.
                        timeInterval = long.Parse(value.ToString());
                    }

                    // Value map: 0 or below keeps the cache on with the two-minute default;
                    // exactly 1 turns caching off; anything above 1 is a number of seconds, so 300
                    // gives a five-minute expiry.
                    if (timeInterval <= 0)
                    {
                        bUseCache = true;
                    }
                    else if (timeInterval == 1)
                    {
                        bUseCache = false;
                    }
                    else if (timeInterval > 1)
                    {
                        bUseCache = true;
                        flushInterval = this.GenTimeSpanFromSeconds((double)timeInterval);
                    }
                    
                }

                catch (Exception exception)
                {
                    GaldalinTrace.WriteException(exception);
                    // Rethrowing makes a broken setting fail construction instead of leaving a
                    // half-set cache.
                    throw;
                }
            }
        }


        /// <summary>
        /// Gens the time span from seconds.
        /// </summary>
        /// <param name="seconds">The seconds.</param>
        /// <returns></returns>
        private TimeSpan GenTimeSpanFromSeconds(double seconds)
        {
            // Starts from the default so any path that fails to convert still returns two minutes.
            TimeSpan retSpan = defaultTimeInterval;
            bool bGotTimeSpan = false;
            try
            {
                // The clamp keeps huge registry values in range: 3,000,000,000 seconds becomes
                // 2,147,483,647 seconds, about 68 years, before conversion.
                if (seconds > Int32.MaxValue)
                    seconds = Int32.MaxValue;

                retSpan = System.TimeSpan.FromSeconds(seconds);
                bGotTimeSpan = true;
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
            }
            finally
            {
                // The flag is set only after FromSeconds succeeds, so an exception always leaves
                // the default in place.
                if (!bGotTimeSpan)
                    retSpan = defaultTimeInterval;
            }
            return retSpan;
        }

        // private class that holds the info stored in the cache
        internal class PwdObject
        {
            /// <summary>
            /// Stamped in the constructor and read by GetCachedPassword to compute the entry's age.
            /// </summary>
            public DateTime timeCreated;
            public string pwd;

            public PwdObject(string password)
            {
                pwd = password;
                timeCreated = DateTime.Now;
            }
        }
    }    

    
    /// <summary>
    /// Summary description for SocketEx.
    /// </summary>
    public class SocketEx : IDisposable
    {
        /// <summary>
        /// Gets the size of the buffer.
        /// </summary>
        /// <value>The size of the buffer.</value>
        public static int BufferSize
        {
            // Sizes both the outgoing queue and the drain buffer in Close; Send flushes whenever
            // the queue reaches exactly this many bytes.
            get { return 16384; }
        }
        /// <summary>
        /// Lets Dispose run Close once, even when Dispose is called repeatedly or again from the
        /// finalizer.
        /// </summary>
        private bool disposed = false;
        // Buffer for passive send operation
        private byte[] queueSendBuffer = new byte[BufferSize];
        // Current number of bytes in queueSendBuffer
        private int queueSendBufferSize = 0;
        // Wrapped socket object
        private System.Net.Sockets.Socket socket = null;
        /// <summary>
        /// Set only by Accept and Connect; cleared by Close, by a zero-byte read in Receive and by
        /// IsConnected when the peer has gone.
        /// </summary>
        private bool connected = false;
        /// <summary>
        /// True only for a wrapper made by Listen; a failed Accept or a Close clears it.
        /// </summary>
        private bool listening;

        /// <summary>
        /// Private, so instances come only from Listen, Accept or the Connect overloads, which set
        /// the connected or listening flag themselves.
        /// </summary>
        private SocketEx(System.Net.Sockets.Socket socket)
        {
            this.socket = socket;
        }

        /// <summary>
        /// Finalizes an instance of the <see cref="SocketEx"/> class.
        /// </summary>
        ~SocketEx()
        {
            // The flag passed to Dispose is ignored, so finalization takes the same Close path as
            // an explicit Dispose.
            Dispose(false);
        }

        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, 
        /// or resetting unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            // Call the GC version of Dispose passing true to clean up managed 
            // and unmanaged resources.
            Dispose(true);

            // Ensure the garbage collector doesn't call Finalize() later.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases the unmanaged resources used by the 
        /// <see cref="SocketEx"/> class and optionally 
        /// releases the managed resources.
        /// </summary>
        /// <param name="bIgnored">if set to <c>true</c> releases both 
        /// managed and unmanaged resources; <c>false</c> releases only 
        /// unmanaged resources.</param>
        protected virtual void Dispose(bool bIgnored)
        {
            // Check for duplicate calls to Dispose()
            if (!disposed)
            {
                // Close's result is discarded, and disposed is set even if closing reported
                // failure, so a later Dispose won't try again.
                Close();
                this.disposed = true;
            }
        }

        /// <summary>
        /// Create socket, bind and start listening
        /// </summary>
        /// <param name="ipAddress">The ip address.</param>
        /// <param name="port">The port.</param>
        /// <returns></returns>
        public static SocketEx Listen(System.Net.IPAddress ipAddress, int port)
        {
            using (new FunctionTimer(TraceLevel.Info, port.ToString()))
            {
                // create server
                try
                {
                    // The address family comes from the endpoint, so the same code serves IPv4 and
                    // IPv6 addresses.
                    System.Net.IPEndPoint serverEndPoint = new System.Net.IPEndPoint(ipAddress, port);
                    System.Net.Sockets.Socket socket = new System.Net.Sockets.Socket(serverEndPoint.Address.AddressFamily,
                        System.Net.Sockets.SocketType.Stream, System.Net.Sockets.ProtocolType.Tcp);
                    // set socket to unblocking
                    socket.Blocking = false;
                    // Bind and Listen failures throw, are logged and are rethrown, so callers see
                    // a failed Listen as an exception rather than null.
                    socket.Bind(serverEndPoint);
                    socket.Listen(100); // allow 100 backlog connections
                    
                    var socketEx = new SocketEx(socket);
                    // Marks the wrapper as listening so IsListening reports true until Accept
                    // fails or Close runs.
                    socketEx.listening = true;
                    return socketEx;
                }
                catch (Exception exception)
                {
                    GaldalinTrace.WriteException(exception);
                    throw;
                }
            }
        }

        /// <summary>
        /// Accept the connections sequentially
        /// </summary>
        /// <returns></returns>
        public SocketEx Accept()
        {
            // Poll(-1) becomes a negative microsecond value inside Poll, which makes Socket.Poll
            // wait with no time limit until a connection is pending.
            try
            {
                // waiting for any data
                if (this.Poll(-1, System.Net.Sockets.SelectMode.SelectRead))
                {
                    if (socket != null)
                    {
                        using (new FunctionTimer(TraceLevel.Info))
                        {
                            // The accepted socket is switched to non-blocking too, matching how
                            // Receive and FlushSendBuffer expect WouldBlock errors.
                            System.Net.Sockets.Socket acceptedSocket = socket.Accept();
                            acceptedSocket.Blocking = false;
                            SocketEx clientSocket = new SocketEx(acceptedSocket);
                            clientSocket.connected = true;
                            return clientSocket;
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
            }
            // Reached when the poll returns false, the socket is null or anything throws. The
            // listener is marked not listening and null is returned, so an accept loop can end on
            // null.
            listening = false;
            return null;
        }

        /// <summary>
        /// Connects the specified end point.
        /// </summary>
        /// <param name="endPoint">The end point.</param>
        /// <returns></returns>
        public static SocketEx Connect(System.Net.EndPoint endPoint)
        {
            using (new FunctionTimer(TraceLevel.Info))
            {
                // Unlike the name-based overload, this one swallows errors and returns null.
                SocketEx socketEx = null;
                try
                {
                    System.Net.Sockets.Socket socket = new System.Net.Sockets.Socket(endPoint.AddressFamily,
                        System.Net.Sockets.SocketType.Stream, System.Net.Sockets.ProtocolType.Tcp);
                    // The connect runs while the socket is still blocking; only afterwards is it
                    // made non-blocking for later reads and writes.
                    socket.Connect(endPoint);
                    socket.Blocking = false;
                    socketEx = new SocketEx(socket);
                    socketEx.connected = true;
                }
                catch (Exception exception)
                {
                    GaldalinTrace.WriteException(exception);
                }
                return socketEx;
            }
        }

        /// <summary>
        /// Connects the specified computer name.
        /// </summary>
        /// <param name="computerName">Name of the computer.</param>
        /// <param name="port">The port.</param>
        /// <returns></returns>
        public static SocketEx Connect(string computerName, int port)
        {
            // Resolves the name, then tries each returned address in order until one yields a
            // connected wrapper; it throws when it ends without a wrapper.
            using (new 
                FunctionTimer(TraceLevel.Info, 
                              string.Format("ComputerName: {0} - Port: {1}", computerName, port)))
            {
                SocketEx socketEx = null;
                // attempt to connect to an existing client
                try
                {
                    System.Net.IPHostEntry hostEntry = System.Net.Dns.GetHostEntry(computerName);

                    GaldalinTrace.WriteLine(TraceLevel.Info,
                                       string.Format("Host Address List count: {0}",
                                       hostEntry.AddressList.Length));
                    // The counter only numbers the attempts in the trace output.
                    int i = 1;

                    foreach (System.Net.IPAddress ipAddress in hostEntry.AddressList)
                    {
                        try
                        {
                            GaldalinTrace.WriteLine(TraceLevel.Info,
                                               string.Format("Address : {0}; Order: {1}",
                                               ipAddress.ToString(), i++));
                            // socketEx is overwritten on each try, so after the loop it holds the
                            // latest attempt's result, and the null check below looks only at that
                            // one.
                            socketEx = Connect(new System.Net.IPEndPoint(ipAddress, port));
                            if (socketEx != null && socketEx.IsConnected)
                            {
                                break;
                            }
                        }
                        catch (Exception exception)
                        {
                            GaldalinTrace.WriteException(exception);
                        }
                    }
                    if (socketEx == null)
                    {
                        // Thrown inside the outer try, so it is logged once there and then
                        // rethrown to the caller.
                        throw new Exception("EXCEPTION: socketEx object is null. Failed to connect to any of the IP addresses.");
                    }

                }
                catch (Exception exception)
                {
                    GaldalinTrace.WriteException(exception);
                    throw;
                }
                return socketEx;
            }
        }

        /// <summary>
        /// Close the socket gracefully but still receive exiting data
        /// </summary>
        /// <returns></returns>
        public bool Close()
        {
            // A null socket means the wrapper is already closed, so calling Close again, or
            // Dispose after Close, returns true without doing any work.
            if (socket == null)
            {
                return true;
            }
            using (new FunctionTimer())
            {
                try
                {
                    // The flags are cleared first so IsConnected and IsListening read false even
                    // if the steps below fail.
                    connected = false;
                    listening = false;
                    try
                    {
                        // Shutting down only the send side tells the peer no more data is coming,
                        // while this side can still read what the peer sends.
                        socket.Shutdown(System.Net.Sockets.SocketShutdown.Send);
                    }
                    catch (System.Net.Sockets.SocketException se)
                    {
                        GaldalinTrace.WriteException(se);
                    }
                    try
                    {
                        // Reads until the peer closes (Receive returns 0) or an error occurs. On a
                        // non-blocking socket with nothing pending, Receive throws a WouldBlock
                        // SocketException, which ends the drain and is logged.
                        byte[] buffer = new byte[BufferSize];
                        int receivedBytes = socket.Receive(buffer);
                        while (receivedBytes > 0)
                        {
                            receivedBytes = socket.Receive(buffer);
                        }
                    }
                    catch (System.Net.Sockets.SocketException se)
                    {
                        GaldalinTrace.WriteException(se);
                    }
                    // Retries the close while it reports WouldBlock, sleeping 30 seconds each
                    // time; any other socket error gives false. The socket field is set to null on
                    // every exit from this loop.
                    while (true)
                    {
                        try
                        {
                            socket.Close();
                            socket = null;
                            return true;
                        }
                        catch (System.Net.Sockets.SocketException se)
                        {
                            if (se.SocketErrorCode == System.Net.Sockets.SocketError.WouldBlock)
                            {
                                System.Threading.Thread.Sleep(30000);
                                continue;
                            }
                            else
                            {
                                GaldalinTrace.WriteException(se);
                                socket = null;
                                return false;
                            }
                        }
                    }
                }
                catch (Exception exception)
                {
                    GaldalinTrace.WriteException(exception);
                }
                // Reached only after an exception from the steps above that is not a
                // SocketException.
                socket = null;
                return false;
            }
        }

        /// <summary>
        /// Determines whether this instance is connected.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is connected; otherwise, <c>false</c>.
        /// </value>
        public bool IsConnected
        {
            // Reading this property can change state. Once connected turns false it stays false,
            // because no code in this class sets it back to true on an existing instance.
            get
            {
                if (connected)
                {
                    if (socket != null && socket.Connected)
                    {
                        // A zero wait makes this a non-blocking check. A socket that is readable
                        // but has zero bytes available is taken as closed by the peer; a readable
                        // socket with data pending stays connected, and a socket that is not
                        // readable leaves the flag untouched.
                        if (Poll(0, System.Net.Sockets.SelectMode.SelectRead))
                        {
                            // see http://msdn.microsoft.com/library/default.asp?url=/library/en-us/cpref/html/frlrfsystemnetsocketssocketclasspolltopic.asp
                            // on proper testing when using Poll.
                            connected = (socket.Available != 0);
                        }

                    }
                    else
                    {
                        // A null socket, or one the runtime no longer reports as connected, clears
                        // the flag for good.
                        connected = false;
                    }
                }
                return connected;
            }
        }

        /// <summary>
        /// False once Close has nulled the socket, whatever the flag says.
        /// </summary>
        public bool IsListening
        {
            get
            {
                if (socket == null)
                    return false;
                else
                    return listening;
            }
        }

        /// <summary>
        /// Receive the byte array buffer. Block until entire buffer is received. If the timeout
        /// occurs then return false.
        /// </summary>
        public bool Receive(byte[] buffer, int bufferSize, int timeout, bool pollFirst)
        {
            // Timeout is in milliseconds and applies to each wait, not to the whole call, so a
            // slow trickle of data can take longer than timeout overall.
            try
            {
                // Example: for a 268-byte read where the first read returns 200, receivedBytes
                // becomes 200 and remainBytes 68, and the next read fills offsets 200 to 267.
                int remainBytes = bufferSize;
                int receivedBytes = 0;

                while (remainBytes > 0)
                {
                    // With pollFirst false, the first read is tried straight away. The flag then
                    // becomes true, so every later pass, including retries after WouldBlock, waits
                    // for readability first.
                    if (pollFirst)
                    {
                        if (!this.Poll(timeout, System.Net.Sockets.SelectMode.SelectRead))
                        {
                            // A poll timeout returns false with the buffer partly filled and no
                            // count of how much arrived.
                            return false;
                        }
                    }
                    else
                    {
                        pollFirst = true;
                    }
                    try
                    {
                        int receivedThisTime = socket.Receive(buffer,
                            receivedBytes, remainBytes,
                            System.Net.Sockets.SocketFlags.None);

                        // Zero bytes from Receive means the peer closed its side, so the wrapper
                        // is marked disconnected.
                        if (receivedThisTime == 0)
                        {
                            GaldalinTrace.WriteLine("Bytes Received == 0, Connection gracefully closed by peer.");
                            this.connected = false;
                            return false;
                        }

                        receivedBytes += receivedThisTime;
                        remainBytes -= receivedThisTime;
                    }
                    catch (System.Net.Sockets.SocketException se)
                    {
                        if (se.SocketErrorCode == System.Net.Sockets.SocketError.WouldBlock)
                        {
                            // No data yet, so the loop goes round again; because pollFirst is now
                            // true, the next pass waits up to timeout for data.
                            continue;
                        }
                        else
                        {
                            GaldalinTrace.WriteException(se);
                            return false;
                        }

                    }
                }
                return true;
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
                // Non-socket errors, such as a call after Close has nulled the socket, are logged
                // and rethrown rather than returned as false.
                throw;
            }
        }

        /// <summary>
        /// Send the byte array buffer. Send to queueSendBuffer first, when queueSendBuffer is full, 
        /// send it without poll.
        /// </summary>
        public bool Send(byte[] buffer, int bufferSize, int timeout, bool flush)
        {
            try
            {
                // Data is queued rather than sent directly, so small writes collect into chunks of
                // BufferSize bytes.
                int remainBytes = bufferSize;
                int sentBytes = 0;
                while (remainBytes > 0)
                {
                    int queueEmptyBytes = BufferSize - queueSendBufferSize;
                    // Example: with 16,000 bytes queued and 1,000 to send, 384 bytes fit, the full
                    // queue is flushed, and the next pass copies the remaining 616 to the front.
                    int copyBytes = Math.Min(remainBytes, queueEmptyBytes);
                    System.Buffer.BlockCopy(buffer, sentBytes, queueSendBuffer, queueSendBufferSize, copyBytes);
                    remainBytes -= copyBytes;
                    sentBytes += copyBytes;
                    queueSendBufferSize += copyBytes;
                    if (queueSendBufferSize == BufferSize)
                    {
                        if (!FlushSendBuffer(timeout))
                        {
                            // On a failed flush, the bytes of buffer not yet copied stay unsent
                            // and false is returned.
                            return false;
                        }
                    }
                }
                // Without flush, the tail stays queued until a later Send fills the queue or
                // FlushSendBuffer runs.
                if (flush)
                {
                    return FlushSendBuffer(timeout);
                }
                return true;
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
                throw;
            }
        }

        /// <summary>
        /// Receives the string.
        /// </summary>
        /// <param name="str">The STR.</param>
        /// <param name="timeout">The timeout.</param>
        /// <returns></returns>
        public bool ReceiveString(out string str, int timeout)
        {
            // Wire format: a 4-byte Int32 length in BitConverter's machine byte order, followed by
            // that many UTF-8 bytes, as SendString writes it.
            str = string.Empty;
            byte[] lenBuffer = new byte[4];
            // With pollFirst false the read is tried before any wait, and Receive polls for
            // whatever is still missing.
            if (Receive(lenBuffer, 4, timeout, false))
            {
                int len = System.BitConverter.ToInt32(lenBuffer, 0);
                // A zero or negative length is treated as an empty string and succeeds without
                // reading further.
                if (len > 0)
                {
                    byte[] buffer = new byte[len];
                    if (Receive(buffer, len, timeout, false))
                    {
                        // Example: "abc" arrives as length 3 followed by the bytes 61 62 63 in
                        // hex, and decodes back to "abc".
                        str = System.Text.Encoding.UTF8.GetString(buffer, 0, len);
                        return true;
                    }
                }
                else
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Sends the string.
        /// </summary>
        /// <param name="str">The STR.</param>
        /// <param name="timeout">The timeout.</param>
        /// <param name="flush">if set to <c>true</c> [flush].</param>
        /// <returns></returns>
        public bool SendString(string str, int timeout, bool flush)
        {
            // Lengths are counted in encoded bytes, so "héllo" sends a prefix of 6, not 5.
            byte[] strBytes = System.Text.Encoding.UTF8.GetBytes(str);
            // The prefix is flushed only when the string is empty. Otherwise it stays queued, so
            // prefix and body go out together in the body's flush.
            if (Send(System.BitConverter.GetBytes(strBytes.Length), 4, timeout, strBytes.Length == 0 & flush))
            {
                if (strBytes.Length > 0)
                {
                    return Send(strBytes, strBytes.Length, timeout, flush);
                }
                else
                {
                    // An empty string needs nothing after the prefix, which was already flushed if
                    // flush was requested.
                    return true;
                }
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Flush the queueSendBuffer, if blocks occurrs, then poll until it is writable.
        /// </summary>
        public bool FlushSendBuffer(int timeout)
        {
            try
            {
                // An empty queue needs no socket call.
                if (queueSendBufferSize == 0)
                {
                    return true;
                }
                int remainBytes = queueSendBufferSize;
                int sentBytes = 0;
                while (remainBytes > 0)
                {
                    try
                    {
                        // Send may take fewer bytes than offered, so the loop advances by what was
                        // taken each time.
                        int numBytesSent = socket.Send(queueSendBuffer, sentBytes, remainBytes, System.Net.Sockets.SocketFlags.None);
                        remainBytes -= numBytesSent;
                        sentBytes += numBytesSent;
                    }
                    catch (System.Net.Sockets.SocketException se)
                    {
                        if (se.SocketErrorCode == System.Net.Sockets.SocketError.WouldBlock)
                        {
                            // WouldBlock means the socket's send buffer is full; the code waits up
                            // to timeout for the socket to become writable and then retries from
                            // the same offset.
                            if (!this.Poll(timeout, System.Net.Sockets.SelectMode.SelectWrite))
                            {
                                // On timeout, the unsent tail is moved to the front and kept
                                // queued, so a later flush resumes where this one stopped; for
                                // example, 10,000 of 16,384 bytes sent leaves 6,384 bytes at
                                // offset 0.
                                System.Buffer.BlockCopy(queueSendBuffer, sentBytes, queueSendBuffer, 0, remainBytes);
                                queueSendBufferSize = remainBytes;
                                return false;
                            }
                            continue;
                        }
                        else
                        {
                            GaldalinTrace.WriteException(se);
                            return false;
                        }
                    }
                }
                // The queue is emptied only once every byte has gone out.
                queueSendBufferSize = 0;
                return true;
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
                throw;
            }
        }

        /// <summary>
        /// Sets the keep alive.
        /// </summary>
        /// <param name="time">The time.</param>
        /// <param name="interval">The interval.</param>
        /// <returns></returns>
        public bool SetKeepAlive(ulong time, ulong interval)
        {
            using (new FunctionTimer())
            {
                try
                {
                    // resulting structure
                    byte[] SIO_KEEPALIVE_VALS = new byte[3 * 4];
                    // Three values in order: an on/off flag, the keep-alive time and the interval.
                    // A zero time or interval writes flag 0, which turns keep-alive off.
                    ulong[] keepAlive = new ulong[3];
                    if (time == 0 || interval == 0)
                        keepAlive[0] = 0;
                    else
                        keepAlive[0] = 1;
                    keepAlive[1] = time;
                    keepAlive[2] = interval;
                    // Each value is written as 4 little-endian bytes, so only its low 32 bits are
                    // used; for example, a time of 60000 (0xEA60) becomes 60 EA 00 00 in bytes 4
                    // to 7.
                    for (uint i = 0; i < keepAlive.Length; i++)
                    {
                        SIO_KEEPALIVE_VALS[i * 4 + 3] = (byte)(keepAlive[i] >> 24 & 0xFF);
                        SIO_KEEPALIVE_VALS[i * 4 + 2] = (byte)(keepAlive[i] >> 16 & 0xFF);
                        SIO_KEEPALIVE_VALS[i * 4 + 1] = (byte)(keepAlive[i] >> 8 & 0xFF);
                        SIO_KEEPALIVE_VALS[i * 4] = (byte)(keepAlive[i] & 0xFF);
                    }
                    // Applies the 12-byte structure through IOControl; any failure is logged and
                    // reported as false rather than thrown.
                    socket.IOControl(System.Net.Sockets.IOControlCode.KeepAliveValues, SIO_KEEPALIVE_VALS, null);
                    return true;
                }
                catch (Exception exception)
                {
                    GaldalinTrace.WriteException(exception);
                    return false;
                }
            }

        }

        /// <summary>
        /// Poll the IO to determine the whether read/write/error IO is avalable.
        /// </summary>
        /// <param name="timeout">The timeout.</param>
        /// <param name="mode">The mode.</param>
        /// <returns></returns>
        public bool Poll(int timeout, System.Net.Sockets.SelectMode mode)
        {
            try
            {
                // Callers give milliseconds and Socket.Poll takes microseconds, hence the
                // multiplication by 1000; -1 stays negative, which means an unbounded wait.
                return socket.Poll(timeout * 1000, mode);
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
                throw;
            }
        }

    }

    /// <summary>
    /// WcfPassword Manager is responsible for retrieving passwords. It is the client side
    /// of the password retrieval process.
    /// </summary>
    public class WcfPasswordManager : IWcfPasswordManager, IDisposable
    {
        /// <summary>
        /// Static, so all instances share the values. An empty string means not yet loaded and
        /// triggers a load in ShakeHands or Initialize.
        /// </summary>
        static string _handshake = String.Empty;
        /// <summary>
        /// Passed with _cryptHandshake to each COM encrypt or decrypt call; DecryptPasswordFromFile
        /// refuses to run while either is empty.
        /// </summary>
        static string _cryptPassword = String.Empty;
        static string _cryptHandshake = String.Empty;

        /// <summary>
        /// One cache for all instances. The local password is stored under LocalMachineName and
        /// remote ones under the name the caller passed.
        /// </summary>
        static readonly CacheManager PasswordCacheManager = new CacheManager();
        /// <summary>
        /// Upper-cased up front to match the cache's key normalization.
        /// </summary>
        static readonly string LocalMachineName = System.Environment.MachineName.ToUpper();

        /// <summary>
        /// Loads the shared strings; because Initialize only fills empty ones, later instances keep
        /// the values already loaded.
        /// </summary>
        private WcfPasswordManager()
        {
            this.Initialize();
        }

        #region IWcfPasswordManager Members

        /// <summary>
        /// Obsolete. Use GetPassword and do not pass any parameter. The int parameter is no longer used here.
        /// </summary>
        /// <param name="handShake">The hand shake.</param>
        /// <param name="value">The value.</param>
        /// <returns></returns>
        public string GetData(string handShake, int value)
        {
            // The handshake is checked here and again inside GetPassword; the int argument is
            // ignored.
            if (!ShakeHands(handShake))
            {
                return string.Empty;
            }

            try
            {
                return GetPassword(handShake);
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
            }
            
            return string.Empty;
        }


        /// <summary>
        /// Gets the password.
        /// </summary>
        /// <param name="handShake">The hand shake.</param>
        /// <returns></returns>
        public string GetPassword(string handShake)
        {
            // Order of sources: a fresh cache entry, then the decrypted local file (which is then
            // cached), then an expired cache entry, then an empty string.
            using (new FunctionTimer(TraceLevel.Info, LocalMachineName))
            {
                if (!ShakeHands(handShake))
                {
                    return string.Empty;
                }
                //--- If the password is not in the cache then read it from the file, store it in the cache
                //    and return 
                // Try the cached value first.
                try
                {
                    bool expired;
                    string returnPassword = PasswordCacheManager.GetCachedPassword(LocalMachineName, out expired);
                    // An empty cached password is never returned, even when it is not expired.
                    if (!expired && !string.IsNullOrEmpty(returnPassword))
                    {
                        return returnPassword;
                    }

                    // get the file version
                    string fileVersion = DecryptPasswordFromFile();

                    if (!string.IsNullOrEmpty(fileVersion))
                    {
                        // Caching restarts the expiry window; with a 300-second setting, for
                        // example, the next 300 seconds are served from memory.
                        PasswordCacheManager.CacheThePassword(LocalMachineName, fileVersion);
                        return fileVersion;
                    }
                    else
                    {
                        //return the expired cached password if exists.
                        if( !string.IsNullOrEmpty(returnPassword))
                            return returnPassword;
                    }
                }
                catch (Exception exception)
                {
                    GaldalinTrace.WriteException(exception);
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// Gets the encrypted password.
        /// </summary>
        /// <param name="handShake">The hand shake.</param>
        /// <returns></returns>
        public byte[] GetEncryptedPassword(string handShake)
        {
            using (new FunctionTimer(TraceLevel.Info))
            {
                if (!ShakeHands(handShake))
                {
                    return null;
                }

                try
                {
                    // Raw encrypted bytes are returned with no caching and no decryption; any read
                    // failure yields null.
                    return GetEncryptedPasswordFromFile();
                }
                catch (Exception exception)
                {
                    GaldalinTrace.WriteException(exception);
                }
                return null;
            }
        }

        
        /// <summary>
        /// Gets the remote password.
        /// </summary>
        /// <param name="handShake">The hand shake.</param>
        /// <param name="strComputerName">Name of the STR computer.</param>
        /// <returns></returns>
        public string GetRemotePassword(string handShake, string strComputerName)
        {
            using (new FunctionTimer(TraceLevel.Info, strComputerName))
            {
                if (!ShakeHands(handShake))
                {
                    return string.Empty;
                }

                string returnPassword = string.Empty;

                try
                {
                    bool expired;
                    // The cache is keyed by the caller's name, upper-cased inside CacheManager, so
                    // remote entries share a slot with the local one only when the name is this
                    // machine's.
                    returnPassword = PasswordCacheManager.GetCachedPassword(strComputerName, out expired);

                    if (!expired && !string.IsNullOrEmpty(returnPassword))
                    {
                        return returnPassword;
                    }

                    // Fetches encrypted bytes over TCP and decrypts them here with the local crypt
                    // strings. A failure in either step gives an empty password and falls through
                    // to the stale value.
                    var encryptedPassword = GetEncryptedPasswordFromRemote(strComputerName);
                    string password = DecryptPassWord(encryptedPassword);

                    if (!string.IsNullOrEmpty(password))
                    {
                        PasswordCacheManager.CacheThePassword(strComputerName, password);
                        return password;
                    }
                    else
                    {
                        if( !string.IsNullOrEmpty(returnPassword))
                            return returnPassword;
                    }
                }
                catch (Exception exception)
                {
                    GaldalinTrace.WriteException(exception);
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// Sets the password.
        /// </summary>
        /// <param name="handShake">The hand shake.</param>
        /// <param name="value">obsolete - not used</param>
        /// <returns></returns>
        public bool SetPassword(string handShake, string value)
        {
            // The steps run in a fixed order: read the current password, change the login with it,
            // write the new encrypted file, then cache the new value. Each later step relies on
            // the earlier one having succeeded.
            using (new FunctionTimer(TraceLevel.Info))
            {
                if (!ShakeHands(handShake))
                {
                    return true;
                }

                bool returnValue = true;
                try
                {
                    // The current password is needed as the login's old password; an empty or
                    // wrong value makes the login attempt fail, and the method returns false.
                    string currentPwd = GetPassword(handShake);
                    string FilePath = GetFilepath();
                    string newPwd = GenerateRandomSecurePassword();

                    // The login is changed before the file, so a failure here leaves both the file
                    // and the login unchanged and still matching.
                    if (UpdateDBInstance(currentPwd, newPwd))
                    {
                        // Writing to a side file first keeps the live file intact until Replace
                        // swaps the new one in, keeping the previous file as the .bak copy.
                        string tempFile = FilePath + ".new";
                        try
                        {
                            EncryptPasswordToFile(newPwd, tempFile);
                            var filedTempInfo = new System.IO.FileInfo(tempFile);
                            // ignoreMetadataErrors true lets the swap go ahead even if attributes
                            // or access control lists can't be merged.
                            filedTempInfo.Replace(FilePath, FilePath + ".bak", true);
                        }
                        catch
                        {
                            // restore the database password so it matches the file
                            UpdateDBInstance(newPwd, currentPwd);
                            // Rethrown after the revert so the outer catch logs it and returns
                            // false.
                            throw;
                        }

                        //-- cache the password 
                        PasswordCacheManager.CacheThePassword(WcfPasswordManager.LocalMachineName, newPwd);
                    }
                    else
                    {
                        // The login refused the change, so the file and cache are left alone.
                        returnValue = false;
                    }
                }
                catch (Exception exception)
                {
                    GaldalinTrace.WriteException(exception);
                    returnValue = false;
                }
                return returnValue;
            }
        }
        #endregion

        /// <summary>
        /// Reloads the shared strings if the handshake is still empty, for example after an earlier
        /// failed load.
        /// </summary>
        private bool ShakeHands(string handShake)
        {
            if (_handshake.Length <= 0)
            {
                this.Initialize();
            }
            // string.CompareTo is culture-sensitive and returns a positive value for a null
            // argument, so a null handshake is rejected.
            if (_handshake.CompareTo(handShake) != 0)
            {
                GaldalinTrace.WriteLine("UnAuthorized access to service....");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Decrypts the password from local file.
        /// </summary>
        /// <returns></returns>
        private string DecryptPasswordFromFile()
        {
            try
            {
                var FilePath = GetFilepath();
                // Each empty input throws an ArgumentException, which the catch below turns into
                // an empty result.
                if (string.IsNullOrEmpty(FilePath))
                {
                    throw new ArgumentException("passwordFile");
                }
                if (String.IsNullOrEmpty(_cryptPassword))
                {
                    throw new ArgumentException("_cryptPassword");
                }
                if (String.IsNullOrEmpty(_cryptHandshake))
                {
                    throw new ArgumentException("_cryptHandshake");
                }

                // Create the instance
                var ep = (LandeTia.fensaTiaSecurityObj)Activator.CreateInstance(Marshal.GetTypeFromCLSID(new Guid("C530E880-DE34-48C5-BABF-4B61029ACE7F")));
                if (ep == null)
                {
                    throw new ArgumentNullException("ep");
                }
                // Decrypts the file at FilePath with the two shared strings and expects a byte
                // array back.
                byte[] decryptedPassword =
                    (byte[]) ep.DecryptToDataStream(FilePath, _cryptPassword, _cryptHandshake);
                // An empty result counts as failure and ends as the empty-string return below.
                if (decryptedPassword == null || decryptedPassword.Length == 0)
                {
                    throw new ApplicationException("DecryptToDataStream failed, decrypted password is empty/null.");
                }
                // Each byte becomes one char, the inverse of EncryptPasswordToFile's char-to-byte
                // cast. Passwords from GenerateRandomSecurePassword contain only hex digits and
                // 'A', so they survive this round trip unchanged.
                var stringbuild = new StringBuilder();
                foreach (byte b in decryptedPassword)
                {
                    stringbuild.Append((char)b);
                }
                return stringbuild.ToString();
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);

            }
            // Any failure, including a COM error, ends here as an empty string.
            return string.Empty;
        }


        /// <summary>
        /// Decrypts the pass word.
        /// </summary>
        /// <param name="encryptedPassword">The encrypted password.</param>
        /// <returns></returns>
        private string DecryptPassWord(byte[] encryptedPassword)
        {
            try
            {
                // Uses the same COM class as the file path but decrypts bytes already in memory,
                // here those fetched from a remote machine.
                var ep = (LandeTia.fensaTiaSecurityObj)Activator.CreateInstance(Marshal.GetTypeFromCLSID(new Guid("C530E880-DE34-48C5-BABF-4B61029ACE7F")));
                byte[] decryptedPassword = (byte[]) ep.DecryptDataStreamEx(encryptedPassword, _cryptPassword, _cryptHandshake);
                var stringbuild = new StringBuilder();
                // Same byte-to-char mapping as DecryptPasswordFromFile. Unlike that method there
                // is no empty check, so an empty result returns an empty string and the caller
                // falls back.
                foreach (byte b in decryptedPassword)
                {
                    stringbuild.Append((char)b);
                }
                return stringbuild.ToString();
                
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
            }
            return string.Empty;
        }

        /// <summary>
        /// Gets the encrypted password from file.
        /// </summary>
        /// <returns></returns>
        private byte[] GetEncryptedPasswordFromFile()
        {
            try
            {
                string FilePath = GetFilepath();
                // Opens the file read-only and reads the whole file into one array sized from its
                // length.
                using (var fstream = new System.IO.FileStream(FilePath, System.IO.FileMode.Open, System.IO.FileAccess.Read))
                {
                    var bFileContent = new byte[fstream.Length];
                    bFileContent.Initialize();
                    fstream.Read(bFileContent, 0, (int) fstream.Length);
                    return bFileContent;
                }
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
            }
            return null;
        }

        /// <summary>
        /// Gets the encrypted password from remote.
        /// </summary>
        /// <param name="strComputerName">Name of the STR computer.</param>
        /// <returns></returns>
        private byte[] GetEncryptedPasswordFromRemote(string strComputerName)
        {
            try
            {
                // Disposal closes the connection once the exchange ends, including when an
                // exception leaves the block. The name-based Connect throws when it ends without a
                // socket; that is caught below and gives null.
                using (var socketEx = SocketEx.Connect(strComputerName, 6735))
                {
                    // The request is a fixed 268-byte block, with the Int16 value 10 in its first
                    // two bytes in machine byte order and zeros after.
                    var bExchange = new byte[268];
                    BitConverter.GetBytes((Int16) 10).CopyTo(bExchange, 0);
                    // 90,000 ms per wait, which Poll turns into 90,000,000 microseconds.
                    const int timeout = 90000;
                    // flush true pushes the whole request out now instead of leaving it queued.
                    socketEx.Send(bExchange, 268, timeout, true);

                    bExchange = new byte[268];
                    bExchange.Initialize();
                    // Reads exactly 268 bytes back: a 4-byte Int32 length followed by the payload.
                    socketEx.Receive(bExchange, 268, timeout, true);
                    int msgLength = BitConverter.ToInt32(bExchange, 0);

                    const int size = 4;
                    // The length must fit in the 264 bytes after the prefix. For example, 100
                    // copies bytes 4 to 103, while 300 or -1 throws.
                    if (msgLength < 0 || msgLength > bExchange.Length - size)
                    {
                        throw new ApplicationException(string.Format("Invalid message length received: {0}", msgLength));
                    }
                    var bFileContent = new byte[msgLength];
                    bFileContent.Initialize();
                    for (int i = 0; i < msgLength; i++)
                    {
                        bFileContent[i] = bExchange[i + size];
                    }
                    return bFileContent;
                }
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
            }
            return null;
        }


        /// <summary>
        /// Encrypts the password to file.
        /// </summary>
        /// <param name="password">The password.</param>
        /// <param name="filePath">The file path.</param>
        private void EncryptPasswordToFile(string password, string filePath)
        {
            // Each char is cast to one byte, keeping only its low 8 bits.
            var bArryPass = new byte[password.Length];
            for (int i = 0; i < password.Length; i++)
            {
                bArryPass[i] = (byte)password[i];
            }
            // Create the instance
            var ep = (LandeTia.fensaTiaSecurityObj)Activator.CreateInstance( Marshal.GetTypeFromCLSID(new Guid("C530E880-DE34-48C5-BABF-4B61029ACE7F")));
            // There is no try here, so any COM failure propagates to SetPassword, which then
            // reverts the login.
            ep.EncryptDataStream(bArryPass, filePath, _cryptPassword, _cryptHandshake);
        }

        /// <summary>
        /// This function determines shether a server is in a economy mode,
        /// i.e. the cluster service is stopped
        /// </summary>
        /// <param name="strClusterName"></param>
        /// <returns></returns>
        private bool IsClusteredEnvironment(ref string strClusterName)
        {
            // the default for the cluster_admin key is 'true'. When it is false
            // the cluster service does not have to be stopped
            Object oDefaultMachineName = string.Empty;
            // Cleared first so callers read an empty name whenever clustering isn't detected.
            strClusterName = string.Empty;
            // Fallback for a missing value name; 999 parses but isn't 1, so it reads as not
            // clustered.
            object oDefaultResult = 999;

            //  convert the object to expected pointer
            uint uiIsClustered = 0;
            bool bIsClustered = false;
            try
            {
                // A missing key gives null and leaves the result false; a non-numeric value throws
                // in UInt32.Parse, is logged and also leaves it false.
                object oIsClustered = Registry.GetValue(RegKeys.HKLM_ADMIN, "Cluster_ADMIN", oDefaultResult);
                if (oIsClustered != null)
                {
                    uiIsClustered = UInt32.Parse(oIsClustered.ToString());              	    
                    // Only exactly 1 counts as clustered.
                    bIsClustered = (uiIsClustered == 1);
                }

                if (bIsClustered)
                {
                    oIsClustered = null;
                    oIsClustered = Registry.GetValue(RegKeys.HKLM_ADMIN, "SqlCxnName",
                                                     oDefaultMachineName);
                    if (oIsClustered != null)
                    {
                        strClusterName = oIsClustered.ToString();
                        // A value equal to the empty default is treated as no name found; it is
                        // thrown and then logged below.
                        if (strClusterName.CompareTo(oDefaultMachineName.ToString()) == 0)
                        {
                            throw new Exception(string.Format("EXCEPTION: Cluster Name not found: << {0} >>", strClusterName));
                        }
                    }
                }

            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
            }

            return bIsClustered;
        }

        /// <summary>
        /// Changes the password of the se login on the database instance.
        /// </summary>
        /// <param name="oldPwd">The old password.</param>
        /// <param name="newPwd">The new password.</param>
        /// <returns></returns>
        private bool UpdateDBInstance(string oldPwd, string newPwd)
        {
            // Returns true only when the login change commits; any exception makes it false.
            bool bRetVal = true;
            SqlConnection sqlCxn = null;
            SqlTransaction sqlTrans = null;
           
            // The default server is the local one; a detected cluster name replaces it.
            string SQLServerInstance = "(local)";
            using (new FunctionTimer(TraceLevel.Info))
            {
                try
                {
                    string strClusterName = string.Empty;
                    if (IsClusteredEnvironment(ref strClusterName))
                    {
                        SQLServerInstance = strClusterName;                    	    
                    }

                    var cxnBuilder = new SqlConnectionStringBuilder();
                    // The server name is joined to a named instance with a backslash.
                    cxnBuilder.DataSource = SQLServerInstance + "\\PROFXENGAGEMENT";
                    cxnBuilder.InitialCatalog = "master";
                    // Connects with SQL authentication as the very login being changed, using its
                    // old password, so a wrong old password fails at Open.
                    cxnBuilder.UserID = "se";
                    cxnBuilder.Password = oldPwd;
                    cxnBuilder.IntegratedSecurity = false;
                    string cxnString = cxnBuilder.ConnectionString;
                    sqlCxn = new SqlConnection(cxnString);
                    sqlCxn.Open();
                    // create a transaction which will be committed
                    sqlTrans = sqlCxn.BeginTransaction();

                    var cmd = new SqlCommand();
                    cmd.Connection = sqlCxn;
                    // QuoteName with a single-quote delimiter wraps each value in quotes and
                    // doubles any quote inside it, so a password such as Ab'c becomes 'Ab''c' in
                    // the built statement; the values themselves arrive as parameters.
                    cmd.CommandText = @"DECLARE @sql NVARCHAR(500)
                        SET @sql = 'ALTER LOGIN se WITH PASSWORD= ' + QuoteName(@newPwd, '''') + ' OLD_PASSWORD = ' + QuoteName(@oldPwd, '''')
                        EXEC(@sql)";

                    cmd.Parameters.AddWithValue("@newPwd", newPwd);
                    cmd.Parameters.AddWithValue("@oldPwd", oldPwd);
                    cmd.Transaction = sqlTrans;
                    cmd.CommandType = System.Data.CommandType.Text;
                    int rowAffected = cmd.ExecuteNonQuery();

                    // The change is committed only after the statement succeeds.
                    sqlTrans.Commit();
                }
                catch (SqlException sqlException)
                {
                    GaldalinTrace.WriteException(sqlException);
                    sqlTrans.Rollback();
                    bRetVal = false;
                }
                catch (Exception exception)
                {
                    GaldalinTrace.WriteException(exception);
                    sqlTrans.Rollback();
                    bRetVal = false;
                }
                finally
                {
                    // The connection is closed on every path where it was opened.
                    if (sqlCxn != null && sqlCxn.State != System.Data.ConnectionState.Closed)
                    {
                        sqlCxn.Close();
                    }
                }
            }

            return bRetVal;
        }

        private string GetFilepath()
        {
            string FilePath = string.Empty;
            string strDefualt = "Key Not Found";
            try
            {
                FilePath = RegistryHelper.GetStringSafely(RegKeys.HKLM_ENGAGEMENT30, "PfxsdPath", strDefualt);
                // Adds a trailing backslash only when it is missing, so "C:\Data" and "C:\Data\"
                // both give "C:\Data\Pfxsd.config".
                if (FilePath.Length > 0)
                {
                    if (FilePath[FilePath.Length - 1] != '\\')
                        FilePath += "\\";
                }
                FilePath += "Pfxsd.config";
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
            }
            // If the registry read throws, the empty path is returned and DecryptPasswordFromFile
            // rejects it.
            return FilePath;
        }
        private void Initialize()
        {
            using (new FunctionTimer(TraceLevel.Info))
            {
                try
                {
                    var so = new StringObfuscator();
                    // Each string is fetched only while still empty, so repeated calls keep the
                    // values already loaded.
                    if (_handshake.Length <= 0)
                    {
                        _handshake = so.GetHandshake();
                    }
                    if (_cryptPassword.Length <= 0)
                    {
                        _cryptPassword = so.GetChellenge();
                    }
                    if (_cryptHandshake.Length <= 0)
                    {
                        _cryptHandshake = so.GetMagic();
                    }
                }

                catch (Exception exception)
                {
                    // A failure is only logged, leaving empty strings that make ShakeHands call
                    // this again next time.
                    GaldalinTrace.WriteException(exception);
                }
            }
        }

        private string GenerateRandomSecurePassword()
        {
            var returnStr = new StringBuilder();
            try
            {
                // The "N" format gives 32 hex digits with no hyphens.
                returnStr.Append(Guid.NewGuid().ToString("N"));
                returnStr.Remove(0, 1);
                // Drops the first digit and puts 'A' in front, so the result stays 32 characters
                // and starts with a letter; for example, 3f2a… becomes Af2a….
                returnStr.Insert(0, 'A');
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
            }
            finally 
            {
                // If the first attempt failed, one more attempt is made here; an exception from
                // this second attempt propagates to the caller.
                if (string.IsNullOrEmpty(returnStr.ToString()))
                {
                    returnStr.Append(Guid.NewGuid().ToString("N"));
                    returnStr.Remove(0, 1);
                    returnStr.Insert(0, 'A');                 
                }
            }
            return returnStr.ToString();
        }
        #region IDisposable Members

        /// <summary>
        /// Tracks Dispose; the class holds no resources of its own, so disposal only sets this
        /// flag.
        /// </summary>
        private bool _disposed;
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Neither branch releases anything; the virtual method keeps the standard dispose pattern
        /// so subclasses can override it.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                if (disposing)
                {
                }

                _disposed = true;
            }
        }
        #endregion
    }
}
