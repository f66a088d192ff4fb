/*
 * Wraps a TCP connection as a channel of typed values that first agrees on a Rijndael key and then
 * encrypts each value it sends. Both constructors open the stream and then run one side of a
 * handshake: the server side sends its RSA public key and receives an RSA-encrypted key and IV,
 * and the client side does the reverse. Writes collect in a memory buffer and reach the socket
 * only when a write passes flush as true, while reads come straight from the network stream. The
 * _encrypted flag is set only after the handshake, and it switches every read and write from plain
 * encodings to one encrypted byte array per value.
 */
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.IO;
using Galdalin.CommonLibrary.Net.Sockets;
using Galdalin.CommonLibrary.Security.Cryptography;
using Galdalin.CommonLibrary.Tracing;
using System.Net.Sockets;
using System.Security.Cryptography;

namespace Galdalin.Engagement.Services.Client
{
    [ExceptionTrace]
    public class SocketClient : IClient
    {
        #region Constants / static

        const ulong KeepAliveTime = 60000;
        const ulong KeepAliveInterval = 60000;

        /// <summary>
        /// Read and write timeout for the network stream, in milliseconds as NetworkStream expects;
        /// the Read overloads that take a timeout pass their own value to the stream extensions.
        /// </summary>
        const int TimeOut = 60000;
        /// <summary>
        /// Port the hostname constructor connects to; the server side gets an already accepted
        /// TcpClient and does not use it.
        /// </summary>
        const int Port = 4531;

        #endregion

        #region Construction

        /// <summary>
        /// Server side: the caller supplies an accepted connection and the RSA key pair whose
        /// private half will decrypt the session key the peer sends.
        /// </summary>
        public SocketClient(TcpClient tcpClient, RSACryptoServiceProvider rsa)
        {
            _memoryStream = new System.IO.MemoryStream();
            _rm = new System.Security.Cryptography.RijndaelManaged();

            _tcpClient = tcpClient;
            // Initialize must run before the handshake, because the handshake reads and writes
            // through _networkStream.
            Initialize();
            InitializeEncryptionAsServer(rsa);
        }

        public SocketClient(string hostname)
        {
            _memoryStream = new System.IO.MemoryStream();
            _rm = new System.Security.Cryptography.RijndaelManaged();

            // The TcpClient constructor connects at once, so an unreachable host throws out of
            // this constructor.
            _tcpClient = new System.Net.Sockets.TcpClient(hostname, Port);
            Initialize();
            InitializeEncryptionAsClient();
        }

        /// <summary>
        /// Applies keep-alive, fetches the stream that every Read method and Flush use, and bounds
        /// blocking reads and writes with TimeOut.
        /// </summary>
        void Initialize()
        {
            _tcpClient.SetKeepAlive(KeepAliveTime, KeepAliveInterval);
            _networkStream = _tcpClient.GetStream();
            _networkStream.ReadTimeout = TimeOut;
            _networkStream.WriteTimeout = TimeOut;
        }

        /// <summary>
        /// Client half of the handshake: _encrypted is still false here, so the public key arrives
        /// as a plain string and the encrypted key blob leaves as a plain byte array. The new _rm
        /// keeps its generated key and IV, which become the session cipher once _encrypted is set.
        /// </summary>
        private void InitializeEncryptionAsClient()
        {
            try
            {
                using (var rsa = RSACryptoServiceProviderFactory.CreateFromXmlString(this.ReadString()))
                {
                    _rm = new RijndaelManaged();
                    byte[] encryptedKeyIV = _rm.GenerateEncryptedKeyIV(rsa);
                    // flush is true because the server waits in ReadByteArray until these bytes
                    // reach the socket.
                    this.WriteByteArray(encryptedKeyIV, true);
                }
                // Set last, so a failure above leaves the object unencrypted and the rethrown
                // exception escapes the constructor.
                _encrypted = true;
            }
            catch (System.Exception exception)
            {
                GaldalinTrace.WriteException(exception);
                throw;
            }
        }

        /// <summary>
        /// Server half of the handshake, the mirror of InitializeEncryptionAsClient: send only the
        /// public key, then wait for the peer's key and IV encrypted with it.
        /// </summary>
        private void InitializeEncryptionAsServer(RSACryptoServiceProvider rsa)
        {
            try
            {
                // false exports only the public parameters; flush is true because the client waits
                // to read this string before it can reply.
                this.WriteString(rsa.ToXmlString(false), true);

                byte[] encryptedKeyIV = this.ReadByteArray();
                byte[] key;
                byte[] iv;

                // Only the private half of rsa can recover the key and IV the client generated.
                rsa.DecryptRijndaelKeyIV(encryptedKeyIV, out key, out iv);

                // Both ends now hold the same key and IV, so each value one side encrypts the
                // other can decrypt.
                _rm = new RijndaelManaged();
                _rm.Key = key;
                _rm.IV = iv;

                _encrypted = true;
            }
            catch (System.Exception exception)
            {
                GaldalinTrace.WriteException(exception);
                throw;
            }
        }

        #endregion

        #region Fields

        TcpClient _tcpClient;
        NetworkStream _networkStream;
        /// <summary>
        /// Pending output; Flush sends its contents and swaps in a new empty stream.
        /// </summary>
        System.IO.MemoryStream _memoryStream;

        /// <summary>
        /// False during the handshake and true afterwards; both ends must agree, because encrypted
        /// values travel as framed byte arrays while plain ones use their own encodings.
        /// </summary>
        bool _encrypted;
        System.Security.Cryptography.RijndaelManaged _rm;        

        #endregion

        #region IDisposable implementation

        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Errors from Close are traced and swallowed, so disposing does not throw from here.
        /// </summary>
        protected virtual void Dispose(bool ignored)
        {
            try
            {
                Close();
            }
            catch (System.Exception exception)
            {
                GaldalinTrace.WriteException(exception);
            }
        }

        #endregion

        #region IClient implementation

        /// <summary>
        /// Releases the cipher, buffer, stream and socket in that order, nulling each so a repeated
        /// call skips what is already gone; any Read or Write after this fails on the null fields.
        /// </summary>
        public void Close()
        {
            if (_rm != null)
            {
                _rm.Dispose();
                _rm = null;
            }

            if (_memoryStream != null)
            {
                _memoryStream.Dispose();
                _memoryStream = null;
            }

            if (_networkStream != null)
            {
                _networkStream.Close();
                _networkStream = null;
            }

            if (_tcpClient != null)
            {
                _tcpClient.Close();
                _tcpClient = null;
            }
        }

        /// <summary>
        /// In encrypted mode each value arrives as one framed byte array that the cipher turns back
        /// into the value; otherwise the stream extension reads the plain encoding.
        /// </summary>
        public bool ReadBoolean()
        {
            if (_encrypted)
            {
                byte[] data = _networkStream.ReadByteArray();
                return _rm.DecryptBoolean(data);
            }
            else
                return _networkStream.ReadBoolean();
        }

        /// <summary>
        /// Like ReadBoolean, with timeout passed through to the stream read extension.
        /// </summary>
        public bool ReadBoolean(int timeout)
        {
            if (_encrypted)
            {
                byte[] data = _networkStream.ReadByteArray(timeout);
                return _rm.DecryptBoolean(data);
            }
            else
                return _networkStream.ReadBoolean(timeout);
        }

        /// <summary>
        /// Only buffers the value; without flush true nothing reaches the peer until a later write
        /// flushes. Example: WriteInt32(7) followed by WriteString("x", true) sends both values in
        /// one network write.
        /// </summary>
        public void WriteBoolean(bool value, bool flush = false)
        {
            if (_encrypted)
                _memoryStream.WriteByteArray(_rm.EncryptBoolean(value));
            else
                _memoryStream.WriteBoolean(value);

            if (flush)
                Flush();
        }

        public int ReadInt32()
        {
            if (_encrypted)
            {
                byte[] data = _networkStream.ReadByteArray();
                return _rm.DecryptInt32(data);
            }
            else
                return _networkStream.ReadInt32();
        }

        public int ReadInt32(int timeout)
        {
            if (_encrypted)
            {
                byte[] data = _networkStream.ReadByteArray(timeout);
                return _rm.DecryptInt32(data);
            }
            else
                return _networkStream.ReadInt32(timeout);
        }

        public void WriteInt32(int value, bool flush = false)
        {
            if (_encrypted)
                _memoryStream.WriteByteArray(_rm.EncryptInt32(value));
            else
                _memoryStream.WriteInt32(value);

            if (flush)
                Flush();
        }

        /// <summary>
        /// Also used by the client handshake while _encrypted is still false, to receive the
        /// server's public key as plain text.
        /// </summary>
        public string ReadString()
        {
            if (_encrypted)
            {
                byte[] data = _networkStream.ReadByteArray();
                return _rm.DecryptString(data);
            }
            else
                return _networkStream.ReadString();
        }

        public string ReadString(int timeout)
        {
            if (_encrypted)
            {
                byte[] data = _networkStream.ReadByteArray(timeout);
                return _rm.DecryptString(data);
            }
            else
                return _networkStream.ReadString(timeout);
        }

        public void WriteString(string value, bool flush = false)
        {
            if (_encrypted)
                _memoryStream.WriteByteArray(_rm.EncryptString(value));
            else
                _memoryStream.WriteString(value);

            if (flush)
                Flush();
        }

        public byte[] ReadByteArray()
        {
            if (_encrypted)
            {
                byte[] data = _networkStream.ReadByteArray();
                return _rm.Decrypt(data);
            }
            else
                return _networkStream.ReadByteArray();
        }

        public byte[] ReadByteArray(int timeout)
        {
            if (_encrypted)
            {
                byte[] data = _networkStream.ReadByteArray(timeout);
                return _rm.Decrypt(data);
            }
            else
                return _networkStream.ReadByteArray(timeout);
        }

        /// <summary>
        /// In encrypted mode the ciphertext is framed as a byte array, so ReadByteArray on the
        /// other end takes it back as one unit before decrypting.
        /// </summary>
        public void WriteByteArray(byte[] value, bool flush = false)
        {
            if (_encrypted)
                _memoryStream.WriteByteArray(_rm.Encrypt(value));
            else
                _memoryStream.WriteByteArray(value);

            if (flush)
                Flush();
        }

        #endregion

        #region Implementation

        /// <summary>
        /// Sends the whole buffer in one Write and then replaces the memory stream so the next
        /// message starts empty; if Write throws, the buffered bytes stay in place.
        /// </summary>
        void Flush()
        {
            byte[] buffer = _memoryStream.ToArray();
            _networkStream.Write(buffer, 0, buffer.Length);

            _memoryStream.Dispose();
            _memoryStream = new System.IO.MemoryStream();
        }

        #endregion
    }
}
