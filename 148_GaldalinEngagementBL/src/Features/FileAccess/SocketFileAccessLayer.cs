/*
 * Works with files and directories on a remote computer over one TCP connection, as an
 * IFileAccessLayer implementation. The constructor connects, sends a handshake header and
 * authenticates, so an instance is ready to use as soon as it exists. Every operation after that
 * is a request and reply on the same NetworkStream: an integer opcode, the arguments in a fixed
 * order, a flush, then a status read by ReadResult. Because the connection is shared and replies
 * are read in order, calls must not overlap, and a stream handed out by the open-stream methods
 * must be fully used before the next command. FileDownload and FileUpload pair this class with a
 * local FileAccessLayer to copy file contents in either direction.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using Galdalin.CommonLibrary.IO;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Net.Sockets;
using Galdalin.CommonLibrary.Xml.Serialization;
using Galdalin.Engagement.BL.Features.Broker;
using Galdalin.Engagement.BL.Features.Sync;
using Galdalin.Engagement.Services.Cryptography;

namespace Galdalin.Engagement.BL.Features.FileAccess
{
    public class SocketFileAccessLayer : IFileAccessLayer
    {
        /// <summary>
        /// All four timing constants are 60,000, which is one minute for the NetworkStream timeouts
        /// since those are set in milliseconds.
        /// </summary>
        private const int KeepAliveTime = 1000*60;
        private const int KeepAliveInterval = 1000*60;
        private const int StreamWriteTimeout = 1000*60;
        private const int StreamReadTimeout = 1000*60;

        private readonly string _computerName;
        private readonly IBrokerClientFactory _brokerClientFactory;
        private readonly ICryptographyService _cryptographyService;
        /// <summary>
        /// Created in Connect and shared by every command; Dispose releases it along with the
        /// stream.
        /// </summary>
        private TcpClient _tcpClient;
        private NetworkStream _networkStream;

        /// <summary>
        /// Connecting and authenticating happen here, so a bad host name, a refused connection or a
        /// failed handshake throws from the constructor.
        /// </summary>
        public SocketFileAccessLayer(string computerName, IBrokerClientFactory brokerClientFactory, ICryptographyService cryptographyService)
        {
            _computerName = computerName;
            _brokerClientFactory = brokerClientFactory;
            _cryptographyService = cryptographyService;
            Connect();
        }

        /// <summary>
        /// Disposes the cryptography service as well, so the instance owns it once it has been
        /// passed in.
        /// </summary>
        public void Dispose()
        {
            (_cryptographyService as IDisposable)?.Dispose();
            _networkStream?.Dispose();
            _tcpClient?.Dispose();
        }

        private void Connect()
        {
            // The port is fixed, so the remote computer must listen on exactly this port.
            _tcpClient = new TcpClient(_computerName, 6735);
            _tcpClient.SetKeepAlive(KeepAliveTime, KeepAliveInterval);
            _networkStream = _tcpClient.GetStream();
            _networkStream.ReadTimeout = StreamReadTimeout;
            _networkStream.WriteTimeout = StreamWriteTimeout;
            // The header is written and flushed before Authenticate, whose first step waits for
            // the server's reply to it.
            var data = GaldalinSynPftService.CreateCommandHeader(9, 0, "");
            _networkStream.Write(data, 0, data.Length);
            _networkStream.Flush();
            Authenticate();
        }

        private void Authenticate()
        {
            // The server's reply is the input from which the cryptography service builds the
            // encrypted Rijndael key and IV; the clear key and IV come back through the out
            // parameters and encrypt the token below.
            var clearResponse = _networkStream.ReadStringFromCpp();

            byte[] key, iv;
            var encryptedRijndaelKeyIV = Convert.ToBase64String(_cryptographyService.GenerateEncryptedRijndaelKeyIV(clearResponse, out key, out iv));
            _networkStream.WriteStringToCpp(encryptedRijndaelKeyIV);

            //create client broker
            IEngagementBrokerInfo fileServerBrokerInfo = new EngagementBrokerInfo(Environment.MachineName);
            // The file-server side is named after the local machine and the workstation side after
            // the remote computer; the local broker grants a token and then asks for one from the
            // remote broker.
            IEngagementBrokerInfo workstationBrokerInfo = new EngagementBrokerInfo(_computerName);
            var brokerClient = _brokerClientFactory.CreateBrokerClient(fileServerBrokerInfo);
            var fileServerToken = brokerClient.GrantToken();
            var remoteToken = brokerClient.GrantTokenFromRemoteBroker(fileServerToken, workstationBrokerInfo);
            //encrypt token
            var workstationToken = remoteToken.ToXmlString();
            // The token is sent as XML, encrypted with the key and IV from the step above and then
            // Base64 encoded, so only the encrypted form crosses the wire.
            var encryptedWorkstationToken = Convert.ToBase64String(
                _cryptographyService.Encrypt(workstationToken.ToBytes(),key,iv));

            //send it encrypted via Rijndael
            _networkStream.WriteStringToCpp(encryptedWorkstationToken);
            // The token's assembly-qualified type name is sent after the encrypted token.
            _networkStream.WriteStringToCpp(remoteToken.GetType().AssemblyQualifiedName);
            _networkStream.Flush();
        }

        /// <summary>
        /// Reads the status that ends every reply. True returns quietly; false is followed by an
        /// error code and a message, which become the exception text, so message "X" with code 3
        /// throws "X(3)".
        /// </summary>
        private void ReadResult()
        {
            if (!_networkStream.ReadBoolean())
            {
                var nLastError = _networkStream.ReadInt32();
                var lastError = _networkStream.ReadStringFromCpp();
                throw new Exception($"{lastError}({nLastError})");
            }
        }

        public void CreateDirectory(string directory)
        {
            // The opcode goes first and the arguments follow in a fixed order; every command in
            // this class follows the same pattern.
            _networkStream.WriteInt32(2);
            _networkStream.WriteStringToCpp(directory);
            _networkStream.Flush();
            ReadResult();
        }

        public void DeleteDirectory(string directory, bool recursive = true)
        {
            // The path is given a trailing separator before it is sent; CreateDirectory sends its
            // path unchanged.
            directory = EnsureTrailingSlash(directory);
            _networkStream.WriteInt32(3);
            _networkStream.WriteStringToCpp(directory);
            _networkStream.WriteBoolean(recursive);
            _networkStream.Flush();
            ReadResult();
        }

        public bool DirectoryExists(string directory)
        {
            _networkStream.WriteInt32(6);
            _networkStream.WriteStringToCpp(directory);
            _networkStream.Flush();
            // The answer arrives before the status, so it is read first; reversing the two reads
            // would misread the reply.
            var data = _networkStream.ReadBoolean();
            ReadResult();
            return data;
        }

        public List<FileInformation> DirectoryList(string directory)
        {
            directory = EnsureTrailingSlash(directory);
            _networkStream.WriteInt32(8);
            _networkStream.WriteStringToCpp(directory);
            _networkStream.Flush();
            // The reply is a count, then that many name, write time and size triples, then the
            // status. A count of zero gives an empty list, but the status is still read.
            var dataItemCount = _networkStream.ReadInt32();
            var lstFileInfo = new List<FileInformation>();
            for (var dataItem = 0; dataItem < dataItemCount; dataItem++)
            {
                lstFileInfo.Add(new FileInformation
                {
                    Name = _networkStream.ReadStringFromCpp(),
                    LastWriteTimeUtc = _networkStream.ReadFileTime(),
                    Size = _networkStream.ReadInt64()
                });
            }
            ReadResult();
            return lstFileInfo;
        }

        public void DirectoryZip(string directory, string zipFile, string password)
        {
            // Always throws; this layer has no remote opcode for zipping a directory.
            throw new NotSupportedException();
        }

        /// <summary>
        /// On Windows "C:\data" becomes "C:\data\", and "C:\data\" stays unchanged, so a separator
        /// is never doubled.
        /// </summary>
        private string EnsureTrailingSlash(string directory)
        {
            return directory.EndsWith(Path.DirectorySeparatorChar.ToString())
                ? directory
                : directory + Path.DirectorySeparatorChar;
        }

        public void FileDelete(string file)
        {
            _networkStream.WriteInt32(13);
            _networkStream.WriteStringToCpp(file);
            _networkStream.Flush();
            ReadResult();
        }

        public bool FileExists(string file)
        {
            _networkStream.WriteInt32(17);
            _networkStream.WriteStringToCpp(file);
            _networkStream.Flush();
            var data = _networkStream.ReadBoolean();
            ReadResult();
            return data;
        }

        public long FileGetSize(string file)
        {
            _networkStream.WriteInt32(15);
            _networkStream.WriteStringToCpp(file);
            _networkStream.Flush();
            // As in DirectoryExists, the value comes before the status.
            var data = _networkStream.ReadInt64();
            ReadResult();
            return data;
        }

        public DateTime FileGetWriteTime(string file)
        {
            _networkStream.WriteInt32(16);
            _networkStream.WriteStringToCpp(file);
            _networkStream.Flush();
            var data = _networkStream.ReadFileTime();
            ReadResult();
            return data;
        }

        public void FileMove(string file, string destinationFile)
        {
            _networkStream.WriteInt32(18);
            _networkStream.WriteStringToCpp(file);
            _networkStream.WriteStringToCpp(destinationFile);
            _networkStream.Flush();
            ReadResult();
        }

        public void FileCopy(string file, string destinationFile, bool overWrite)
        {
            _networkStream.WriteInt32(12);
            _networkStream.WriteStringToCpp(file);
            _networkStream.WriteStringToCpp(destinationFile);
            _networkStream.WriteBoolean(overWrite);
            _networkStream.Flush();
            ReadResult();
        }

        public void FileMoveIfStartsWith(string file, string destinationDirectory)
        {
            // Only the destination directory gets a trailing separator; the source file path is
            // sent as given.
            destinationDirectory = EnsureTrailingSlash(destinationDirectory);
            _networkStream.WriteInt32(20);
            _networkStream.WriteStringToCpp(file);
            _networkStream.WriteStringToCpp(destinationDirectory);
            _networkStream.Flush();
            ReadResult();
        }

        public void FileSetAttributes(string file, FileAttributes attributes)
        {
            _networkStream.WriteInt32(24);
            _networkStream.WriteStringToCpp(file);
            // The attribute flags are sent as their integer value.
            _networkStream.WriteInt32((int) attributes);
            _networkStream.Flush();
            ReadResult();
        }

        public void FileTestExclusiveAccess(string file)
        {
            _networkStream.WriteInt32(25);
            _networkStream.WriteStringToCpp(file);
            _networkStream.Flush();
            ReadResult();
        }

        /// <summary>
        /// Here the status comes before the size and write time, the reverse of the query commands.
        /// The returned stream is the shared connection itself, so the caller must read exactly
        /// fileSize bytes from it before sending another command.
        /// </summary>
        public Stream FileOpenReadStream(string file, out long fileSize, out DateTime lastWriteTime, bool deleteOnClose)
        {
            _networkStream.WriteInt32(27);
            _networkStream.WriteStringToCpp(file);
            _networkStream.WriteBoolean(deleteOnClose);
            _networkStream.Flush();
      
            ReadResult();

            fileSize = _networkStream.ReadInt64();
            lastWriteTime = _networkStream.ReadFileTime();

            return _networkStream;
        }

        /// <summary>
        /// There is nothing to close, since the returned stream is the shared connection and no
        /// status follows the file bytes.
        /// </summary>
        public void FileCloseReadStream(Stream stream, string file, bool deleteOnClose)
        {
            //nothing to do
        }

        /// <summary>
        /// The write time is sent as a UTC file time. After the status, the caller must write
        /// exactly fileSize bytes to the returned connection stream and then call
        /// FileCloseWriteStream.
        /// </summary>
        public Stream FileOpenWriteStream(string file, long fileSize, DateTime lastWriteTime)
        {
            _networkStream.WriteInt32(28);
            _networkStream.WriteStringToCpp(file);
            _networkStream.WriteInt64(fileSize);
            _networkStream.WriteInt64(lastWriteTime.ToFileTimeUtc());
            _networkStream.Flush();
            ReadResult();

            return _networkStream;
        }

        /// <summary>
        /// Reads the status the server sends once all file bytes have arrived. The read runs inside
        /// a ScopeVariable built on ReadTimeout and the FileCloseTimeoutOverride setting, so the
        /// override timeout applies to this final read.
        /// </summary>
        public void FileCloseWriteStream(Stream stream, string file, DateTime lastWriteTime)
        {
            using (new ScopeVariable<int>(() => _networkStream.ReadTimeout,
                (value) => _networkStream.ReadTimeout = value,
                Sync.Binder.Settings.FileCloseTimeoutOverride, default(ScopeStateRestoreBehavior))) ReadResult();
        }

        /// <summary>
        /// Opens the remote file on the connection and a local file for writing, copies fileSize
        /// bytes between them, then closes the local writer before the remote reader. The
        /// deleteSource flag is sent when the remote file is opened.
        /// </summary>
        public void FileDownload(string remoteSourcePath, string localDestinationPath, bool deleteSource)
        {
            using (IFileAccessLayer localFileAccessLayer = new FileAccessLayer())
            {
                long fileSize;
                DateTime lastWriteTime;
                var streamRead = FileOpenReadStream(remoteSourcePath, out fileSize, out lastWriteTime, deleteSource);
                var streamWrite = localFileAccessLayer.FileOpenWriteStream(localDestinationPath, fileSize, lastWriteTime);
                streamRead.CopyToMultiThreaded(streamWrite, fileSize);
                localFileAccessLayer.FileCloseWriteStream(streamWrite, localDestinationPath, lastWriteTime);
                FileCloseReadStream(streamRead,remoteSourcePath, deleteSource);
            }

        }

        /// <summary>
        /// The upload runs in the opposite direction: the local file is read and its bytes go into
        /// the connection.
        /// </summary>
        public void FileUpload(string localSourcePath, string remoteDestinationPath)
        {
            using (IFileAccessLayer localFileAccessLayer = new FileAccessLayer())
            {
                long fileSize;
                DateTime lastWriteTime;
                var streamRead = localFileAccessLayer.FileOpenReadStream(localSourcePath, out fileSize, out lastWriteTime,
                    false); //we DO NOT delete the local file
                var streamWrite = FileOpenWriteStream(remoteDestinationPath, fileSize, lastWriteTime);
                // Copying exactly fileSize bytes keeps the connection aligned for the status read
                // that FileCloseWriteStream does next.
                streamRead.CopyToMultiThreaded(streamWrite, fileSize);

              //we need a different finally block to remove the read stream also
                try
                {
                    // The try/finally makes sure the local read stream is closed even when the
                    // remote status read throws.
                    FileCloseWriteStream(streamWrite, remoteDestinationPath, lastWriteTime);
                }
                finally
                {
                    localFileAccessLayer.FileCloseReadStream(streamRead, localSourcePath, false);
                }
            }
        }

        public void FileAppend(string file, string appendText)
        {
            _networkStream.WriteInt32(11);
            _networkStream.WriteStringToCpp(file);
            _networkStream.WriteStringToCpp(appendText);
            _networkStream.Flush();
            ReadResult();
        }

        public void FileZip(string file, string zipFile, string password)
        {
            _networkStream.WriteInt32(29);
            _networkStream.WriteStringToCpp(file);
            _networkStream.WriteStringToCpp(zipFile);
            // The password is sent as a plain string argument; it is protected only by the
            // transport, not by the Rijndael key from Authenticate.
            _networkStream.WriteStringToCpp(password);
            _networkStream.Flush();
            ReadResult();
        }

        public void FileUnZip(string zipFile, string fileSpec, string destination, string password, bool recursive)
        {
            _networkStream.WriteInt32(14);
            _networkStream.WriteStringToCpp(zipFile);
            _networkStream.WriteStringToCpp(fileSpec);
            _networkStream.WriteStringToCpp(destination);
            _networkStream.WriteStringToCpp(password);
            // The recursive flag is sent last, after the four strings.
            _networkStream.WriteBoolean(recursive);
            _networkStream.Flush();
            ReadResult();
        }

        public void FileTestUnZip(string zipFile, string fileSpec, string password)
        {
            // Takes the same arguments as FileUnZip without the destination and the recursive
            // flag; the only answer is the status, so any failure arrives as an exception from
            // ReadResult.
            _networkStream.WriteInt32(26);
            _networkStream.WriteStringToCpp(zipFile);
            _networkStream.WriteStringToCpp(fileSpec);
            _networkStream.WriteStringToCpp(password);
            _networkStream.Flush();
            ReadResult();
        }
    }
}
