/*
 * Wraps local System.IO directory and file operations and hands all archive work to the
 * IZipProvider it holds, which is its only state. Deletes and moves reset an existing target's
 * attributes to Normal first, so a read-only file does not block them. Stream access comes in
 * open/close pairs: the caller opens a stream, uses it, then passes it back with its path to the
 * matching close method. Closing a read stream can delete the file, and closing a write stream
 * restores a given last-write time.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Galdalin.CommonLibrary.Aspect;
using Galdalin.CommonLibrary.IO;
using Galdalin.CommonLibrary.Zip;

namespace Galdalin.Engagement.BL.Features.FileAccess
{
    public class FileAccessLayer : IFileAccessLayer, IDisposable
    {
        private readonly IZipProvider _zipProvider;

        /// <summary>
        /// The parameterless form builds its own zip provider through ZipProviderFactory.
        /// </summary>
        public FileAccessLayer() : this(new ZipProviderFactory().CreateZipProvider())
        {
        }

        public FileAccessLayer(IZipProvider zipProvider)
        {
            _zipProvider = zipProvider;
        }

        #region IDisposable Members

        public void Dispose()
        {
            // none, but interface allows for future expansion
        }

        #endregion

        #region IFileAccessLayer Members

        // directories

        [TraceMethod]
        public void CreateDirectory(string directory)
        {
            Directory.CreateDirectory(directory);
        }

        [TraceMethod]
        public void DeleteDirectory(string directory, bool recursive = true)
        {
            // A missing directory is a no-op rather than an error.
            if (DirectoryExists(directory))
            {
                if (recursive)
                {
                    // Recursive removal is handed to the DeleteReadOnly extension on the path
                    // string. The non-recursive branch uses Directory.Delete, which throws if the
                    // directory is not empty.
                    directory.DeleteReadOnly();
                }
                else
                {
                    Directory.Delete(directory);
                }
            }
        }
        
        [TraceMethod]
        public bool DirectoryExists(string directory)
        {
            var exists = Directory.Exists(directory);
            return exists;
        }

        [TraceMethod]
        public List<FileInformation> DirectoryList(string directory)
        {
            var di = new DirectoryInfo(directory);
            // Only files directly in the directory are listed, not subdirectories, with the write
            // time taken in UTC. A missing directory throws DirectoryNotFoundException during
            // enumeration.
            var files = di.EnumerateFiles().Select(fi => new FileInformation {Name = fi.Name, LastWriteTimeUtc = fi.LastWriteTimeUtc, Size = fi.Length}).ToList();
            return files;
        }

        [TraceMethod]
        public void DirectoryZip(string directory, string zipFile, string password)
        {
            // The directory is turned into a wildcard spec for the provider, e.g. "C:\data"
            // becomes "C:\data\*".
            _zipProvider.Zip(Path.Combine(directory, "*"), zipFile, password);
        }

        // files

        [TraceMethod]
        public void FileDelete(string file)
        {
            // FileExists throws on a null path. A path that does not exist is silently ignored.
            if (FileExists(file))
            {
                // File.Delete throws UnauthorizedAccessException on a read-only file, so
                // attributes are cleared first.
                File.SetAttributes(file, FileAttributes.Normal);
                File.Delete(file);
            }
        }

        [TraceMethod]
        public bool FileExists(string file)
        {
            if (file == null)
            {
                throw new ArgumentNullException("file");
            }

            var exists = File.Exists(file);
            return exists;
        }

        [TraceMethod]
        public long FileGetSize(string file)
        {
            if (file == null)
            {
                throw new ArgumentNullException("file");
            }

            // FileInfo.Length throws FileNotFoundException when the file does not exist.
            var fi = new FileInfo(file);
            var fileSize = fi.Length;
            return fileSize;
        }

        [TraceMethod]
        public DateTime FileGetWriteTime(string file)
        {
            // always returns UTC time
            if (file == null)
            {
                throw new ArgumentNullException("file");
            }

            var lastWriteTime = File.GetLastWriteTimeUtc(file);
            return lastWriteTime;
        }

        [TraceMethod]
        public void FileMove(string file, string destinationFile)
        {
            if (file == null)
            {
                throw new ArgumentNullException("file");
            }
            if (String.IsNullOrEmpty(destinationFile))
            {
                throw new ArgumentException("destinationFile");
            }

            // An existing destination has its attributes cleared and is deleted first, because
            // File.Move throws if the destination exists.
            if (FileExists(destinationFile))
            {
                File.SetAttributes(destinationFile, FileAttributes.Normal);
                File.Delete(destinationFile);
            }
            File.Move(file, destinationFile);
        }

        [TraceMethod]
        public void FileCopy(string sourcePath, string destinationPath, bool overWrite)
        {
            if (String.IsNullOrEmpty(sourcePath))
            {
                throw new ArgumentException("sourcePath");
            }

            File.Copy(sourcePath, destinationPath, overWrite);
        }

        [TraceMethod]
        public void FileMoveIfStartsWith(string file, string destinationDirectory)
        {
            if (String.IsNullOrEmpty(file))
            {
                throw new ArgumentException("file");
            }

            if (String.IsNullOrEmpty(destinationDirectory))
            {
                throw new ArgumentException("destinationDirectory");
            }

            // The file-name part of the path is used as a Directory.GetFiles search pattern. For
            // example, "C:\in\abc*" with "C:\out" moves "C:\in\abc1.txt" to "C:\out\abc1.txt". A
            // name without wildcards matches only that exact file.
            var sourceDirectory = Path.GetDirectoryName(file);
            var sourceFileNamePrefix = Path.GetFileName(file);

            // A bare name such as "abc*" has an empty directory part and is rejected.
            if (sourceDirectory == null || String.IsNullOrEmpty(sourceDirectory))
            {
                throw new ArgumentException("file");
            }

            if (DirectoryExists(sourceDirectory))
            {
                foreach (var sourceFile in Directory.GetFiles(sourceDirectory, sourceFileNamePrefix))
                {
                    var destinationFile = Path.Combine(destinationDirectory, Path.GetFileName(sourceFile));
                    // FileMove deletes any same-named file already in the destination, so a match
                    // replaces it.
                    FileMove(sourceFile, destinationFile);
                }
            }
        }

        [TraceMethod]
        public void FileSetAttributes(string file, FileAttributes attributes)
        {
            if (file == null)
            {
                throw new ArgumentNullException("file");
            }

            File.SetAttributes(file, attributes);
        }

        [TraceMethod]
        public void FileTestExclusiveAccess(string file)
        {
            // exception if cannot open
            if (FileExists(file))
            {
                // Opening with FileShare.None throws an IOException when any other handle is open
                // on the file. Success proves exclusive access, and the handle is released at
                // once.
                var fileStream = File.Open(file, FileMode.Open, System.IO.FileAccess.Read, FileShare.None);
                try
                {
                }
                finally
                {
                    if (fileStream != null)
                    {
                        fileStream.Dispose();
                    }
                }
            }
        }

        // file read streams

        [TraceMethod]
        public Stream FileOpenReadStream(string file, out long fileSize, out DateTime lastWriteTime, bool deleteOnClose)
        {
            Stream stream;
            var fi = new FileInfo(file);
            // Size and UTC write time are read before the stream opens, so the caller can pass
            // them on, for example to FileOpenWriteStream on another layer. File.OpenRead allows
            // other readers to share the file.
            fileSize = fi.Length;
            lastWriteTime = fi.LastWriteTimeUtc;
            stream = File.OpenRead(file);
            return stream;
        }

        [TraceMethod]
        public void FileCloseReadStream(Stream stream, string file, bool deleteOnClose)
        {
            if (stream != null)
            {
                stream.Close();
                stream.Dispose();

                // Deletion happens only after the stream is released, since an open handle would
                // block it. A null stream skips deletion as well.
                if (deleteOnClose)
                {
                    FileDelete(file);
                }
            }
        }

        // file write streams

        [TraceMethod]
        public Stream FileOpenWriteStream(string file, long fileSize, DateTime lastWriteTime)
        {
            // FileMode.Create truncates an existing file or creates a new one. The size and time
            // arguments are applied only when FileCloseWriteStream runs.
            var stream = File.Open(file, FileMode.Create, System.IO.FileAccess.Write);
            return stream;
        }

        [TraceMethod]
        public void FileCloseWriteStream(Stream stream, string file, DateTime lastWriteTime)
        {
            if (stream != null)
            {
                stream.Close();
                stream.Dispose();

                // Closing a stream that has been written updates the file's write time, so the
                // original time is set only after the close.
                File.SetLastWriteTimeUtc(file, lastWriteTime);
            }
        }

        [TraceMethod]
        public void FileDownload(string remoteSourcePath, string localDestinationPath, bool deleteSource)
        {
            // File.Copy without overwrite throws if the destination exists. The source is deleted
            // only after the copy has succeeded.
            File.Copy(remoteSourcePath, localDestinationPath);

            if (deleteSource)
            {
                File.Delete(remoteSourcePath);
            }
        }

        [TraceMethod]
        public void FileUpload(string localSourcePath, string remoteDestinationPath)
        {
            File.Copy(localSourcePath, remoteDestinationPath);
        }

        public void FileAppend(string file, string appendText)
        {
            File.AppendAllText(file, appendText);
        }

        // file archive

        [TraceMethod]
        public void FileZip(string file, string zipFile, string password)
        {
            _zipProvider.Zip(file, zipFile, password);
        }

        [TraceMethod]
        public void FileUnZip(string zipFile, string fileSpec, string destination, string password, bool recursive)
        {
            _zipProvider.UnZip(zipFile, fileSpec, destination, password, recursive);
        }

        [TraceMethod]
        public void FileTestUnZip(string zipFile, string fileSpec, string password)
        {
            _zipProvider.TestUnZip(zipFile, fileSpec, password);
        }

        #endregion
    }
}
