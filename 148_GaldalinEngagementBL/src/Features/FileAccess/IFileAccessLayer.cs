/*
 * Puts directory, file, stream, transfer and zip operations behind one disposable object, which
 * the factory creates for a given computer name.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Galdalin.Engagement.BL.Features.FileAccess
{
    /// <summary>
    /// Use IFileAccessLayerFactory to create this.
    /// </summary>
    public interface IFileAccessLayer : IDisposable
    {
        void CreateDirectory(string directory);
        /// <summary>
        /// recursive defaults to true when the argument is left out.
        /// </summary>
        void DeleteDirectory(string directory, bool recursive = true);
        bool DirectoryExists(string directory);
        List<FileInformation> DirectoryList(string directory);
        void DirectoryZip(string directory, string zipFile, string password);

        void FileDelete(string file);
        bool FileExists(string file);
        long FileGetSize(string file);
        DateTime FileGetWriteTime(string file);
        void FileMove(string file, string destinationFile);
        void FileCopy(string file, string destinationFile, bool overWrite);
        void FileMoveIfStartsWith(string file, string destinationDirectory);
        void FileSetAttributes(string file, FileAttributes attributes);
        void FileTestExclusiveAccess(string file);
        /// <summary>
        /// Returns the open stream and reports the file's size and last write time through out
        /// parameters; FileCloseReadStream takes the stream, file and deleteOnClose flag, so the
        /// two calls form a pair.
        /// </summary>
        Stream FileOpenReadStream(string file, out long fileSize, out DateTime lastWriteTime, bool deleteOnClose);
        void FileCloseReadStream(Stream stream, string file, bool deleteOnClose);
        /// <summary>
        /// Takes a size and last write time like those FileOpenReadStream reports;
        /// FileCloseWriteStream takes the write time again along with the stream.
        /// </summary>
        Stream FileOpenWriteStream(string file, long fileSize, DateTime lastWriteTime);
        void FileCloseWriteStream(Stream stream, string file, DateTime lastWriteTime);
        /// <summary>
        /// Download goes from remote to local and can delete the source; upload goes from local to
        /// remote.
        /// </summary>
        void FileDownload(string remoteSourcePath, string localDestinationPath, bool deleteSource);
        void FileUpload(string localSourcePath, string remoteDestinationPath);
        void FileAppend(string file, string appendText);
        void FileZip(string file, string zipFile, string password);
        void FileUnZip(string zipFile, string fileSpec, string destination, string password, bool recursive);
        void FileTestUnZip(string zipFile, string fileSpec, string password);
    }
}
