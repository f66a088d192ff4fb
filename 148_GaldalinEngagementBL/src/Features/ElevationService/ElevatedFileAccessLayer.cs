/*
 * Implements IFileAccessLayer by forwarding file copies to an elevation client obtained from
 * IElevationClientFactory. The factory is created once in the constructor and kept for the
 * object's lifetime. FileCopy opens a separate client for the local machine on every call and
 * disposes it when the copy returns or throws, so no connection is held between calls.
 */
using Galdalin.Engagement.BL.Features.FileAccess;
using System;
using System.IO;
using System.Collections.Generic;
using System.Net.Sockets;
using Galdalin.Engagement.Services.Client;
namespace Galdalin.Engagement.BL.Features.ElevationService
{
    public class ElevatedFileAccessLayer : IFileAccessLayer
    {
        /// <summary>
        /// Set only by the constructor, which creates a concrete ElevationClientFactory rather than
        /// receiving one from the caller.
        /// </summary>
        private IElevationClientFactory _clientFactory;

        /// <summary>
        /// There is nothing to release here, because clients are created and disposed inside each
        /// operation and the layer itself owns no connection.
        /// </summary>
        public void Dispose()
        {
        }

        public void CreateDirectory(string directory)
        {
            throw new NotImplementedException();
        }
        public void DeleteDirectory(string directory, bool recursive = true)
        {
            throw new NotImplementedException();
        }
        public bool DirectoryExists(string directory)
        {
            throw new NotImplementedException();
        }
        public List<FileInformation> DirectoryList(string directory)
        {
            throw new NotImplementedException();
        }
        public void DirectoryZip(string directory, string zipFile, string password)
        {
            throw new NotImplementedException();
        }

        public void FileDelete(string file)
        {
            throw new NotImplementedException();
        }
        public bool FileExists(string file)
        {
            throw new NotImplementedException();
        }
        public long FileGetSize(string file)
        {
            throw new NotImplementedException();
        }
        public DateTime FileGetWriteTime(string file)
        {
            throw new NotImplementedException();
        }
        public void FileMove(string sourcePath, string destinationPath)
        {
            throw new NotImplementedException();
        }
        public void FileCopy(string sourcePath, string destinationPath, bool overWrite)
        {
            // Environment.MachineName directs the request to the elevation server on this
            // computer. The paths are passed on unchanged, so they must be meaningful to that
            // process rather than being resolved here.
            using (var client = _clientFactory.ElevationClient(Environment.MachineName))
            {
                // Exceptions from the client are not caught here. They reach the caller after the
                // using block has disposed the client.
                client.ElevatedFileAccessCopy(sourcePath, destinationPath, overWrite);
            }
        }
        public void FileMoveIfStartsWith(string file, string destinationDirectory)
        {
            throw new NotImplementedException();
        }
        public void FileSetAttributes(string file, System.IO.FileAttributes attributes)
        {
            throw new NotImplementedException();
        }
        public void FileTestExclusiveAccess(string file)
        {
            throw new NotImplementedException();
        }

        public Stream FileOpenReadStream(string file, out long fileSize, out DateTime lastWriteTime, bool deleteOnClose)
        {
            throw new NotImplementedException();
        }
        public void FileCloseReadStream(Stream stream, string file, bool deleteOnClose)
        {
            throw new NotImplementedException();
        }
        public Stream FileOpenWriteStream(string file, long fileSize, DateTime lastWriteTime)
        {
            throw new NotImplementedException();
        }
        public void FileCloseWriteStream(Stream stream, string file, DateTime lastWriteTime)
        {
            throw new NotImplementedException();
        }

        public void FileDownload(string remoteSourcePath, string localDestinationPath, bool deleteSource)
        {
            throw new NotImplementedException();
        }
        public void FileUpload(string localSourcePath, string remoteDestinationPath)
        {
            throw new NotImplementedException();
        }
        public void FileAppend(string file, string appendText)
        {
            throw new NotImplementedException();
        }
        public void FileZip(string file, string zipFile, string password)
        {
            throw new NotImplementedException();
        }
        public void FileUnZip(string zipFile, string fileSpec, string destination, string password, bool recursive)
        {
            throw new NotImplementedException();
        }
        public void FileTestUnZip(string zipFile, string fileSpec, string password)
        {
            throw new NotImplementedException();
        }

        public ElevatedFileAccessLayer()
        {
            _clientFactory = new ElevationClientFactory();
        }
    }
}
