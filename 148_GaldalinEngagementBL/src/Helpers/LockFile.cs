namespace Galdalin.Engagement.BL.Helpers
{
    using System;
    using System.IO;

    /// <summary>
    /// Helper class used to lock a file for exclusive access
    /// </summary>
    public class LockFile : IDisposable
    {
        #region FIELDS

        private readonly string _fileName;

        private FileStream _fileStream;

        #endregion

        #region CONSTRUCTORS

        /// <summary>
        /// Create class and provide the file name that is to be locked
        /// </summary>
        /// <param name="fileName">The name of the file to lock</param>
        public LockFile(string fileName)
        {
            // Only null or empty names are rejected here. Whitespace or invalid paths make Lock
            // return false instead.
            if (string.IsNullOrEmpty(fileName))
            {
                throw new ArgumentException("fileName");
            }

            _fileName = fileName;
        }

        #endregion

        #region METHODS

        /// <summary>
        /// Lock the file so it can not be written to or deleted by others
        /// </summary>
        /// <returns>True if the file has been locked, 
        /// false if it could not be locked</returns>
        public bool Lock()
        {
            //Try and open the file. Will fail if the file exists and is locked
            try
            {
                // OpenOrCreate creates the lock file if it is missing. FileShare.Read lets other
                // processes read it but blocks them from opening it for writing or deleting it
                // while this stream is open. A second Lock on the same path fails for as long as
                // this handle is held.
                _fileStream = File.Open(_fileName, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.Read);

                return true;
            }
            catch (Exception)
            {
                // Any failure reports the file as not locked rather than throwing. Callers cannot
                // tell a held lock from a bad path or missing permissions.
                return false;
            }
        }

        /// <summary>
        /// Unlock the file and delete it
        /// </summary>
        public void Unlock()
        {
            //If file is locked then unlock by disposing of file handle
            _fileStream?.Dispose();
            // Clearing the field makes repeated Unlock or Dispose calls do nothing to the stream.
            _fileStream = null;

            // The handle must be closed before deleting, because this process's own open stream
            // would block the delete.
            try
            {
                //Delete the file on unlocking
                if (File.Exists(_fileName))
                {
                    // A failed delete is swallowed, so the lock file may be left on disk. A later
                    // Lock can still open it, since OpenOrCreate reuses an existing file.
                    File.Delete(_fileName);
                }
            }
            catch (Exception)
            {
                //Ignore when deleting file
            }
        }

        #endregion
        
        #region IDisposable Members

        /// <summary>
        /// Dispose of resources
        /// </summary>
        public void Dispose()
        {
            // Dispose only unlocks, so a using block releases and deletes the lock file even if
            // Lock returned false.
            Unlock();
        }

        #endregion
    }
}
