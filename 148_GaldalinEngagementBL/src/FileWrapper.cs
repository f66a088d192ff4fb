using System;
using Galdalin.Engagement.BL.Features;

namespace Galdalin.Engagement.BL
{
    /// <summary>
    /// Turns every file-system exception into a failed FileResult carrying a user message, so
    /// callers check the result instead of catching exceptions.
    /// </summary>
    public class FileWrapper : IWrapFile
    {
        private readonly IMapExceptionToUserMessage _exceptionConverter;
        public FileWrapper(IMapExceptionToUserMessage exceptionConverter)
        {
            _exceptionConverter = exceptionConverter;
        }

        /// <summary>
        /// Fails rather than overwrites when the target already exists, since File.Move never
        /// replaces an existing file.
        /// </summary>
        public FileResult<bool> Rename(string fileName, string newFileNam)
        {
            try
            {
                System.IO.File.Move(fileName, newFileNam);
                return new FileResult<bool>(true);
            }
            catch (Exception e)
            {
                return FileResult<bool>.CreateFailed(_exceptionConverter.ConvertRenameException(e));
            }
        }

        /// <summary>
        /// Deleting a path that does not exist still returns true, because File.Delete does not
        /// throw for a missing file.
        /// </summary>
        public FileResult<bool> Delete(string path)
        {
            try
            {
                System.IO.File.Delete(path);
                return new FileResult<bool>(true);
            }
            catch (Exception e)
            {
                return FileResult<bool>.CreateFailed(_exceptionConverter.ConvertDeleteException(e));
            }
        }

        /// <summary>
        ///     Copies an existing file to a new file.
        ///     Overwriting a file of the same name is not allowed.
        /// </summary>
        /// <param name="sourcePath">The file to copy.</param>
        /// <param name="destinationPath">The name of the destination file. This cannot be a directory or an existing file.</param>
        /// <returns><c>true</c> if the copy was successful; otherwise, <c>false</c>.</returns>
        public FileResult<bool> Copy(string sourcePath, string destinationPath)
        {
            try
            {
                // File.Copy without the overwrite flag throws when the destination exists, which
                // the catch turns into a failed result.
                System.IO.File.Copy(sourcePath, destinationPath);
                return new FileResult<bool>(true);
            }
            catch (Exception e)
            {
                return FileResult<bool>.CreateFailed(_exceptionConverter.ConvertCopyException(e));
            }
        }

        /// <summary>
        ///     Checks whether the file specified by the given name exists.
        /// </summary>
        /// <param name="filePath">The name of the file to be checked.</param>
        /// <returns>True if a file exists with the given name, false otherwise.</returns>
        public FileResult<bool> Exists(string filePath)
        {
            try
            {
                // File.Exists returns false instead of throwing for bad paths or denied access, so
                // a false result does not prove the file is absent.
                return new FileResult<bool>(System.IO.File.Exists(filePath));
            }
            catch (Exception e)
            {
                return FileResult<bool>.CreateFailed(_exceptionConverter.ConvertExistsException(e));
            }
        }

        /// <summary>
        ///     Loads the specified file for reading.
        /// </summary>
        /// <param name="filePath">the name of the file to be opened</param>
        /// <returns>The opened file.</returns>
        public FileResult<System.IO.Stream> OpenRead(string filePath)
        {
            try
            {
                // The caller owns the returned stream and must dispose it to release the file
                // handle.
                return new FileResult<System.IO.Stream>(System.IO.File.OpenRead(filePath));
            }
            catch (Exception e)
            {
                return FileResult<System.IO.Stream>.CreateFailed(_exceptionConverter.ConvertOpenReadException(e));
            }
        }

        /// <summary>
        ///     Creates or overwrites a file on the given path.
        /// </summary>
        /// <param name="filePath">The path to the file to write to.</param>
        /// <returns>The created or overwritten file.</returns>
        public FileResult<System.IO.Stream> OpenWrite(string filePath)
        {
            // FileMode.Create truncates an existing file, so none of its old trailing bytes
            // remain after the new content.
            try
            {
                return new FileResult<System.IO.Stream>(System.IO.File.Open(filePath, System.IO.FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.None));
            }
            catch (Exception e)
            {
                return FileResult<System.IO.Stream>.CreateFailed(_exceptionConverter.ConvertOpenWriteException(e));
            }
        }

        public FileResult<IWrapFileInfo> FileInfo(string filePath)
        {
            try
            {
                // Building a FileInfo does not touch the disk; a missing file only shows up when
                // its properties are read.
                return new FileResult<IWrapFileInfo>(new FileInfoWrapper(new System.IO.FileInfo(filePath)));
            }
            catch (Exception e)
            {
                return FileResult<IWrapFileInfo>.CreateFailed(_exceptionConverter.ConvertFileInfoException(e));
            }
        }
    }
}
