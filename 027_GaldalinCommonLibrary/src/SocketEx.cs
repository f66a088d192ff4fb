/*
 * Wraps a TCP socket for listening, accepting and connecting, exact-length receives, buffered
 * sends and length-prefixed UTF-8 strings. Every socket from Listen, Accept or Connect is switched
 * to non-blocking mode, so Receive and FlushSendBuffer treat WouldBlock as "try again" and use
 * Poll to wait. Send copies bytes into a fixed-size queue buffer that FlushSendBuffer writes out
 * when it fills or when a caller asks. Close shuts down sending, drains incoming data and then
 * closes, and Dispose runs Close at most once.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;

using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.CommonLibrary
{
  /// <summary>
  /// Enhancement of the base .Net Socket class.
  /// </summary>
  public class SocketEx : IDisposable
  {
    static public int BufferSize
    {
      get
      {
        // 0x4 * 0x1000 = 16384 bytes; this sizes the per-instance send queue and Close's drain
        // buffer, and caps ReceiveString's chunk size.
        int iRetval = 0x4 * 0x1000;
        return iRetval;
      }
    }
    public bool IsConnected
    {
      get
      {
        if (_connected)
        {
          if (_socket != null && _socket.Connected)
          {
            // Socket.Poll reports readable either when data is waiting or when the peer has
            // closed, so readable with zero bytes available is taken as a disconnect; once
            // cleared, _connected is never rechecked here.
            if (Poll(0, SelectMode.SelectRead))
            {
              _connected = (_socket.Available != 0);
            }
          }
          else
          {
            _connected = false;
          }
        }
        return _connected;
      }
    }
    public bool IsListening
    {
      get
      {
        return (_socket != null) ? _listening : false;
      }
    }
    #region IDisposable Members

    public void Dispose()
    {
      this.Dispose(true);
      GC.SuppressFinalize(this);
    }

    /// <summary>
    /// The flag is not read; _disposed keeps repeated Dispose calls from closing twice.
    /// </summary>
    protected virtual void Dispose(bool bIgnored)
    {
      if (_disposed == false)
      {
        Close();

        _disposed = true;
      }
    }

    #endregion
    static public SocketEx Listen(IPAddress ipAddress, int port)
    {
      using (var timer = new FunctionTimer(5, port.ToString()))
      {
        var ipLocalEndPoint = new IPEndPoint(ipAddress, port);
        // The listener is non-blocking, so Accept waits in Poll rather than inside Socket.Accept;
        // the backlog is 100 pending connections.
        var socketServer = new Socket(ipLocalEndPoint.Address.AddressFamily, SocketType.Stream, ProtocolType.Tcp) { Blocking = false };
        socketServer.Bind(ipLocalEndPoint);
        socketServer.Listen(100);
        return new SocketEx(socketServer) { _listening = true };
      }
    }
    public SocketEx Accept()
    {
      try
      {
        // Poll multiplies the timeout by 1000, so -1 reaches Socket.Poll as -1000 microseconds.
        if (Poll(-1, SelectMode.SelectRead)) // NOTE: this is a blocking call
        {
          var retval = default(SocketEx);

          if (_socket != null)
          {
            using (new FunctionTimer(5))
            {
              var socket = _socket.Accept();
              // Accepted sockets are made non-blocking like the listener, which Receive and
              // FlushSendBuffer depend on.
              socket.Blocking = false;
              retval = new SocketEx(socket) { _connected = true };
            }
            return retval;
          }
        }
      }
      catch(Exception exp)
      {
        GaldalinTrace.WriteException(exp);
      }

      // A failed poll, a null socket or any exception clears _listening, so IsListening turns
      // false and the caller gets null.
      this._listening = false;

      return default(SocketEx);
    }
    static public SocketEx Connect(EndPoint endPoint)
    {
      try
      {
        var socket = new Socket(endPoint.AddressFamily, SocketType.Stream, ProtocolType.Tcp);
        socket.Connect(endPoint);
        // The connect itself runs in blocking mode; only the finished socket is switched to
        // non-blocking.
        socket.Blocking = false;

        var retval = new SocketEx(socket) { _connected = true }; 

        return retval; 
      }
      catch
      {
        throw;
      }
    }
    static public SocketEx Connect(string computerName, int port)
    {
      SocketEx retval = null;
      var hostEntry = Dns.GetHostEntry(computerName);

      GaldalinTrace.WriteLine(5, String.Format("Host Address List count: {0}", hostEntry.AddressList.Length));

      // Addresses are tried in DNS order and the loop stops at the first that reports IsConnected;
      // if none does, the last attempt's object is returned even if it is not connected.
      foreach (IPAddress address in hostEntry.AddressList)
      {
        try
        {
          GaldalinTrace.WriteLine(5, String.Format("Address : {0}; ", address));
          retval = Connect(new IPEndPoint(address, port));

          if (retval != null && retval.IsConnected)
            break;
        }
        catch (Exception exp)
        {
          GaldalinTrace.WriteException(exp);
          // Failures on earlier addresses are logged and skipped, and only the last address
          // rethrows; a duplicate of the last address earlier in the list also rethrows at its
          // first failure.
          if (hostEntry.AddressList.Last().Equals(address))
          {
            throw;
          }
        }
      }
      return retval;
    }
    public void Close()
    {
      if (_socket != null)
      {
        using (new FunctionTimer())
        {
          try
          {
            // The flags are cleared first so IsConnected and IsListening read false even if the
            // teardown below fails.
            _connected = false;
            _listening = false;

            try
            {
              // Shutting down the send side tells the peer no more data is coming; a failure is
              // logged and the teardown continues.
              _socket.Shutdown(SocketShutdown.Send);
            }
            catch (SocketException exp)
            {
              GaldalinTrace.WriteException(5, exp);
            }
            try
            {
              byte[] buffer = new byte[SocketEx.BufferSize];
              int bytes = _socket.Receive(buffer);
              // Reads until the peer closes and Receive returns 0; on this non-blocking socket an
              // empty buffer raises WouldBlock instead, which the catch logs and which ends the
              // drain.
              while (bytes > 0)
              {
                bytes = _socket.Receive(buffer);
              }
            }
            catch (SocketException exp)
            {
              GaldalinTrace.WriteException(5, exp);
            }
            for (; ; )
            {
              try
              {
                if (_socket != null)
                {
                  _socket.Close();
                  _socket.Dispose();
                  _socket = null;
                }
                break;
              }
              catch (SocketException exp)
              {
                // A WouldBlock on close is retried after a 30-second sleep, with no retry limit;
                // any other socket error logs and drops the reference.
                if (exp.SocketErrorCode == SocketError.WouldBlock)
                {
                  System.Threading.Thread.Sleep(30 * 1000);
                }
                else
                {
                  GaldalinTrace.WriteException(exp);
                  _socket = null;
                  break;
                }
              }
            }
          }
          catch (Exception exp)
          {
            GaldalinTrace.WriteException(exp);
            _socket = null;
          }
        }
      }
    }
    public void Receive(ref byte[] buffer, bool poolFirst)
    {
      Receive(ref buffer, buffer.Length, poolFirst, 90000);
    }
    public void Receive(ref byte[] buffer, int bufferSize = -1, bool pollFirst = false, int timeout = 90000)
    {
      // A bufferSize of -1 means fill the whole buffer; the loop ends only after exactly that many
      // bytes arrive, and the array itself is never resized.
      int bytesLeft = bufferSize == -1 ? buffer.Length : bufferSize;
      int offset = 0;

      while (bytesLeft > 0)
      {
        if (pollFirst)
        {
          if (!Poll(timeout, SelectMode.SelectRead))
          {
            throw new Exception("Failed to poll for data during receive.");
          }
        }
        else
        {
          // Only the first pass may skip polling; every later pass waits up to timeout
          // milliseconds and throws if no data comes.
          pollFirst = true;
        }

        try
        {
          int bytes = _socket.Receive(buffer, offset, bytesLeft, SocketFlags.None);
          if (bytes == 0)
          {
            // A zero-byte read means the peer closed gracefully, so the connection is marked down
            // before throwing.
            _connected = false;
            throw new Exception("Bytes Received == 0, Connection gracefully closed by peer.");
          }
          offset += bytes;
          bytesLeft -= bytes;
        }
        catch (SocketException exp)
        {
          // NoBufferSpace can happen on low-resource machines doing a lot of socket traffic
          if (exp.SocketErrorCode == SocketError.WouldBlock || exp.SocketErrorCode == SocketError.NoBufferSpaceAvailable)
          {
            // These errors are logged and the loop retries; because pollFirst is true from the
            // second pass on, the retry first waits in Poll.
            GaldalinTrace.WriteException(5, exp);
          }
          else
          {
            throw;
          }
        }
      }
    }
    public void Send(byte[] buffer, bool flush = false, int timeout = 90000)
    {
      int bytesLeft = buffer.Length;
      int offset = 0;

      while (bytesLeft > 0)
      {
        // Example: with 10000 bytes queued and a 10000-byte send, 6384 bytes fill the queue to
        // 16384 and trigger a flush, then the other 3616 stay queued until the next fill or flush.
        int bytesToBuffer = Math.Min(bytesLeft, SocketEx.BufferSize - _queueSendBufferSize);
        Buffer.BlockCopy(buffer, offset, _queueSendBuffer, _queueSendBufferSize, bytesToBuffer);
        bytesLeft -= bytesToBuffer;
        offset += bytesToBuffer;
        _queueSendBufferSize += bytesToBuffer;

        if (_queueSendBufferSize == SocketEx.BufferSize)
        {
          FlushSendBuffer(timeout);
        }
      }

      if (flush)
      {
        FlushSendBuffer(timeout);
      }
    }
    public void ReceiveString(out string str, int timeout)
    {
      str = string.Empty;

      byte[] header = new byte[4];
      // The 4-byte length is decoded in platform byte order, matching BitConverter.GetBytes in
      // SendString.
      Receive(ref header, 4, false, timeout);

      int size = BitConverter.ToInt32(header, 0);
      // A zero or negative length leaves the result as an empty string.
      if (size > 0)
      {
        // Read the payload in chunks so memory grows only with the data actually received
        byte[] chunk = new byte[Math.Min(size, SocketEx.BufferSize)];
        using (var stream = new MemoryStream())
        {
          int remaining = size;
          bool pollFirst = false;
          while (remaining > 0)
          {
            int count = Math.Min(remaining, chunk.Length);
            // Example: size 40000 with a 16384-byte chunk reads 16384, 16384, then 7232; only the
            // first read skips polling.
            Receive(ref chunk, count, pollFirst, timeout);
            stream.Write(chunk, 0, count);
            remaining -= count;
            pollFirst = true;
          }
          // GetBuffer may be longer than the data written, so the decode is limited to
          // stream.Length.
          str = Encoding.UTF8.GetString(stream.GetBuffer(), 0, (int)stream.Length);
        }
      }
    }
    public void SendString(string str, bool flush = false, int timeout = 90000)
    {
      byte[] bytes = Encoding.UTF8.GetBytes(str);
      // The header flushes only when no payload follows; otherwise the payload's Send carries the
      // flush, so header and payload go out together.
      Send(BitConverter.GetBytes(bytes.Length), bytes.Length == 0 && flush, timeout);
      if (bytes.Length > 0)
      {
        Send(bytes, flush, timeout);
      }
    }
    public void FlushSendBuffer(int timeout)
    {
      try
      {
        if (_queueSendBufferSize > 0)
        {
          int bytesLeft = _queueSendBufferSize;
          int offset = 0;

          while (bytesLeft > 0)
          {
            try
            {
              int bytes = _socket.Send(_queueSendBuffer, offset, bytesLeft, SocketFlags.None);
              bytesLeft -= bytes;
              offset += bytes;
            }
            catch (SocketException exp)
            {
              if (exp.SocketErrorCode != SocketError.WouldBlock)
              {
                GaldalinTrace.WriteException(exp);
                throw;
              }

              // On WouldBlock the loop waits for writability and retries; on timeout the unsent
              // tail is moved to the front of the queue so a later flush resends only those bytes.
              if (!Poll(timeout, SelectMode.SelectWrite))
              {
                Buffer.BlockCopy(_queueSendBuffer, offset, _queueSendBuffer, 0, bytesLeft);
                _queueSendBufferSize = bytesLeft;
                throw;
              }
            }
          }

          // The queue is emptied only after every byte has been handed to the socket.
          _queueSendBufferSize = 0;
        }
      }
      catch (Exception exp)
      {
        GaldalinTrace.WriteException(exp);
        throw;
      }
    }
    public void SetKeepAlive(ulong time, ulong interval)
    {
      byte[] inOptionValues = new byte[12];
      ulong[] items = new ulong[3];
      // Builds the three 32-bit little-endian fields KeepAliveValues expects: enable flag, time
      // and interval; the flag is 0 if either value is 0, and bits above 32 are dropped.
      items[0] = (time == 0 || interval == 0 ? (ulong)0 : (ulong)1);
      items[1] = time;
      items[2] = interval;

      for (int index = 0; index < items.Length; index++)
      {
        inOptionValues[(index * 4) + 3] = (byte)((items[index] >> 24) & 0xff);
        inOptionValues[(index * 4) + 2] = (byte)((items[index] >> 16) & 0xff);
        inOptionValues[(index * 4) + 1] = (byte)((items[index] >> 8) & 0xff);
        inOptionValues[(index * 4) + 0] = (byte)((items[index]) & 0xff);
      }
      _socket.IOControl(IOControlCode.KeepAliveValues, inOptionValues, null);
    }
    #region private 

    private SocketEx(Socket socket)
    {
      _queueSendBuffer = new byte[SocketEx.BufferSize];

      try
      {
        _socket = socket;
      }
      catch
      {
        throw;
      }
    }
    private bool Poll(int timeout, SelectMode mode)
    {
      try
      {
        // timeout is in milliseconds, Socket.Poll expects microseconds
        return _socket.Poll(timeout * 1000, mode);
      }
      catch (Exception)
      {
        throw;
      }
    }
    #endregion
    #region private data 

    /// <summary>
    /// Bytes queued by Send and not yet written; the valid part is the first _queueSendBufferSize
    /// bytes.
    /// </summary>
    readonly private byte[] _queueSendBuffer;
    private Socket _socket = default;

    /// <summary>
    /// Set by Connect and Accept, cleared by Close, by a zero-byte Receive or by IsConnected
    /// detecting a closed peer.
    /// </summary>
    private bool _connected = false;
    private bool _disposed = false;
    private bool _listening = false;

    /// <summary>
    /// Stays within 0 to BufferSize, because Send flushes as soon as the queue is full.
    /// </summary>
    private int _queueSendBufferSize = 0;
    #endregion
  }
}
