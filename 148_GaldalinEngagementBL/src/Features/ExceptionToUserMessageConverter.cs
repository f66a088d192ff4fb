namespace Galdalin.Engagement.BL.Features
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Security;
    using Infrastructure.Interfaces;

    /// <summary>
    /// Convert exceptions to a user friendly message
    /// </summary>
    public class ExceptionToUserMessageConverter : IMapExceptionToUserMessage
    {
        #region CONSTANTS

        /// <summary>
        /// Returned for any exception type that has no exact entry in the map being used.
        /// </summary>
        const string GeneralFailure = "General Failure";
        /// <summary>
        /// Shared by every map, so changing it changes the path-length text for all operations.
        /// </summary>
        const string PathTooLongMessage = "the specified path, file name or both exceed system-defined maximum length e.g. 248 paths file names 260";
        const string DirectionNotFoundMessage = " is invalid.";

        #endregion

        /// <summary>
        /// Default Ctor
        /// </summary>
        public ExceptionToUserMessageConverter()
        {
            //Map for exceptions when copying a file
            _copyMap.Add(typeof(UnauthorizedAccessException), "Missing read permissions on source or write permissions to destination");
            // Each map pairs one exception type with its message. Adding the same type twice to
            // one map throws ArgumentException when the converter is constructed.
            _copyMap.Add(typeof(ArgumentNullException), "Either the source file or the destination directory doesn't exist");
            // ArgumentNullException derives from ArgumentException but is matched separately, for
            // the same reason.
            _copyMap.Add(typeof(ArgumentException), "Source or destination is either blank, all whitespace or has invalid characters");
            // PathTooLongException and DirectoryNotFoundException derive from IOException, yet
            // they need their own entries because base types are not searched.
            _copyMap.Add(typeof(PathTooLongException), PathTooLongMessage);
            _copyMap.Add(typeof(DirectoryNotFoundException), "The directory of either source or destination is invalid.");
            // Lookup matches the exact type only. The IOException entry does not cover
            // FileNotFoundException or other subclasses without their own entries. Those fall back
            // to General Failure.
            _copyMap.Add(typeof(IOException), "Destination file exists or a general I/O error occurred");
            _copyMap.Add(typeof(NotSupportedException), "Source or destination file name is invalid");

            //Map for exceptions when deleting a file
            _deleteMap.Add(typeof(ArgumentException), "path is either blank, all whitespace or has invalid characters");
            _deleteMap.Add(typeof(ArgumentNullException), "path is null");
            _deleteMap.Add(typeof(DirectoryNotFoundException), "path  is invalid.");
            _deleteMap.Add(typeof(IOException), "file is in use or there is an open file handle to the file (like if an explorer windows is open)");
            _deleteMap.Add(typeof(NotSupportedException), "path is invalid");
            _deleteMap.Add(typeof(PathTooLongException), PathTooLongMessage);
            _deleteMap.Add(typeof(UnauthorizedAccessException), "missing permissions or the file is in use or the path is a directory or the path is read-only");

            //Map for exceptions when initiating a read on a stream
            _openReadMap.Add(typeof(ArgumentException), "path is either blank, all whitespace or has invalid characters");
            _openReadMap.Add(typeof(ArgumentNullException), "path is null");
            _openReadMap.Add(typeof(PathTooLongException), PathTooLongMessage);
            _openReadMap.Add(typeof(DirectoryNotFoundException), DirectionNotFoundMessage);
            _openReadMap.Add(typeof(UnauthorizedAccessException), "path specified a directory caller does not have the required permissions");
            _openReadMap.Add(typeof(FileNotFoundException), "file not found");
            _openReadMap.Add(typeof(NotSupportedException), "filee name is invalid");
            _openReadMap.Add(typeof(IOException), "General I/O error occurred");

            //Map for exceptions when initiating a write on a stream
            _openWriteMap.Add(typeof(UnauthorizedAccessException), "does not have the required permissions or the path is a read-only file or directory");
            // This constant is declared with the OPEN WRITE members and has no subject word in
            // front of it.
            _openWriteMap.Add(typeof(ArgumentException), ArgumentExceptionMessageSuffix);
            _openWriteMap.Add(typeof(ArgumentNullException), "path is null");
            _openWriteMap.Add(typeof(PathTooLongException), PathTooLongMessage);
            _openWriteMap.Add(typeof(DirectoryNotFoundException), DirectionNotFoundMessage);
            _openWriteMap.Add(typeof(NotSupportedException), "path is in an invalid format");

            //Map for Exceptions when initiating to use a FileInfo object
            _fileInfoMap.Add(typeof(ArgumentNullException), "file name is null");
            // SecurityException appears only in the FileInfo map. In any other map it yields
            // General Failure.
            _fileInfoMap.Add(typeof(SecurityException), "doesn't have required permissions");
            _fileInfoMap.Add(typeof(ArgumentException), "file name is blank, only white space or contains invalid characters");
            _fileInfoMap.Add(typeof(UnauthorizedAccessException), "access to file is denied");
            _fileInfoMap.Add(typeof (PathTooLongException), PathTooLongMessage);
            _fileInfoMap.Add(typeof(NotSupportedException), "file name contains a colon in the middle of the string");
        }

        #region Private Methods

        /// <summary>
        /// Convert an exception to a readable string
        /// </summary>
        /// <param name="map">The map to use</param>
        /// <param name="e">The exception to convert</param>
        /// <returns>The exception message</returns>
        private string ConvertException( Dictionary<Type, string> map, Exception e )
        {
            // The exception must not be null: e.GetType() would throw NullReferenceException. The
            // map itself is never null, because every map field is readonly and initialised.
            string userMessage;
            // GetType returns the runtime type. For example, a FileNotFoundException passed to the
            // copy converter finds no key and returns "General Failure".
            return map.TryGetValue(e.GetType(), out userMessage) ? userMessage : GeneralFailure;
        }
        #endregion

        #region COPY
        private readonly Dictionary<Type, string> _copyMap = new Dictionary<Type, string>();

        /// <summary>
        /// Convert the copy exception into a user friendly message
        /// </summary>
        /// <param name="e">The exception to convert</param>
        /// <returns>A user friendly message</returns>
        public string ConvertCopyException(Exception e)
        {
            // Messages come from the copy map built in the constructor. Unmapped types return
            // General Failure.
            return ConvertException(_copyMap, e);
        }

        #endregion

        #region DELETE
        private readonly Dictionary<Type, string> _deleteMap = new Dictionary<Type, string>();

        /// <summary>
        /// Convert the rename exception to a user friendly message
        /// </summary>
        /// <param name="exception">The exception to process</param>
        /// <returns>A user friendly message</returns>
        public string ConvertRenameException(Exception exception)
        {
            // Rename failures are looked up in the same map as delete failures, so both share one
            // set of messages.
            return ConvertException(_deleteMap, exception);
        }

        /// <summary>
        /// Convert the delete exception into a user friendly message
        /// </summary>
        /// <param name="exception">The exception to process</param>
        /// <returns>A user friendly message</returns>
        public string ConvertDeleteException(Exception exception)
        {
            return ConvertException(_deleteMap, exception);
        }
        #endregion

        #region EXISTS
        private readonly Dictionary<Type, string> _existsMap = new Dictionary<Type, string>();

        #region ConvertExistsException

        /// <summary>
        /// Convert an exception thrown when checking for existence on disk
        /// </summary>
        /// <param name="exception">The exception to process</param>
        /// <returns>A user friendly message</returns>
        public string ConvertExistsException(Exception exception)
        {
            return ConvertException(_existsMap, exception);
        }

        #endregion

        #endregion

        #region OPEN READ
        private readonly Dictionary<Type, string> _openReadMap = new Dictionary<Type, string>();

        #region ConvertOpenReadException

        /// <summary>
        /// Convert a read exception to a user friendly message
        /// </summary>
        /// <param name="exception">The exception to process</param>
        /// <returns>A user friendly message</returns>
        public string ConvertOpenReadException(Exception exception)
        {
            return ConvertException(_openReadMap, exception);
        }

        #endregion

        #endregion

        #region OPEN WRITE
        private readonly Dictionary<Type, string> _openWriteMap = new Dictionary<Type, string>();

        private const string ArgumentExceptionMessageSuffix = "is either blank, all whitespace or has invalid characters";

        #region ConvertOpenWriteException

        /// <summary>
        /// Convert a write exception to a user friendly message
        /// </summary>
        /// <param name="exception">The exception to process</param>
        /// <returns>A user friendly message</returns>
        public string ConvertOpenWriteException(Exception exception)
        {
            return ConvertException(_openWriteMap, exception);
        }

        #endregion

        #endregion

        #region FILE INFO
        private readonly Dictionary<Type, string> _fileInfoMap = new Dictionary<Type, string>();

        #region ConvertFileInfoException

        /// <summary>
        /// Convert a FileInfo exception to a user friendly message
        /// </summary>
        /// <param name="exception">The exception to process</param>
        /// <returns>A user friendly message</returns>
        public string ConvertFileInfoException(Exception exception)
        {
            return ConvertException(_fileInfoMap, exception);
        }

        #endregion

        #endregion
    }
}
