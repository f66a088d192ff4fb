using System;
using System.IO;
using Galdalin.CommonLibrary.IO;

namespace Galdalin.CommonLibrary
{
    /// <summary>
    /// Describes one file update: an optional source and a local target path.
    /// </summary>
    public class FileUpdateRequest
    {
        /// <summary>
        /// </summary>
        /// <returns>the request updating a file from this source URI or null for nothing</returns>
        public Uri SourceUri { get; private set; }

        /// <summary>
        /// </summary>
        /// <returns>the target file path for the update request</returns>
        public string TargetLocalFilePath { get; private set; }

        /// <summary>
        /// <para>enables testing of the operation result, e.g. checksum</para>
        /// <returns>return false if the result is bad and we need to retry else return true</returns>
        /// </summary>
        public Func<string, bool> ValidateFile { get; set; }

        /// <summary>
        /// create a FileUpdateRequest
        /// </summary>
        public static FileUpdateRequest Create(string sourceUri, string targetFilePath)
        {
            // A null or empty source gives a null SourceUri; any other string must be a valid
            // absolute URI or the Uri constructor throws.
            return new FileUpdateRequest
            {
                SourceUri = !string.IsNullOrEmpty(sourceUri) ? new Uri(sourceUri) : null,
                TargetLocalFilePath = targetFilePath
            };
        }
    }

    /// <summary>
    /// A helper class to simplify implementation of UpdateFile.
    /// </summary>
    /// <example>
    /// using(new SelfDeletingTempDirectory()) {
    ///     var final = Path.Combine(Fs.User.PrefDir, Fs.PreferenceFilePostExerciseInput);
    ///     var update = Fs.TempPostExercisePreferenceFile(); // method under test that we need a NEW TEMPORARY file for
    ///     Fs.TempDelete(update); // advice of name but it does not exist so there is no need to delete it
    ///     Client.UpdateFile( FileUpdateRequest.Create( null, update ) ); // create the file, returning false if it fails
    ///     Assert.IsTrue( Hash( final ) == Hash( update ) );
    /// }
    /// </example>
    public class SelfDeletingTempDirectory : ScopeAction
    {
        /// <summary>
        /// A uniquely named folder created under the given folder or under the user's temp folder,
        /// and deleted with its content on dispose.
        /// </summary>
        public string Path { get; private set; }

        /// <summary>
        /// When set before dispose, the folder is kept, for example to inspect its content after a
        /// test.
        /// </summary>
        public bool SuppressDelete { get; set; }

        public SelfDeletingTempDirectory() : this(string.Empty)
        {
        }

        public SelfDeletingTempDirectory(string fileDir)
        {
            fileDir = string.IsNullOrEmpty(fileDir) ? System.IO.Path.GetTempPath() : fileDir;

            // A new Guid name makes clashes with existing folders in the parent practically
            // impossible.
            Path = System.IO.Path.Combine(fileDir, Guid.NewGuid().ToString());

            // The folder exists as soon as the constructor returns; any missing parent folders are
            // created too.
            Directory.CreateDirectory(Path);

            ActionOnDispose = () =>
            {
                // Checked again at dispose time, so a folder removed during the scope causes no
                // error.
                if (!SuppressDelete
                    && Path != null
                    && Directory.Exists(Path))
                {
                    // The folder is removed through DirectoryExtensions.DeleteReadOnly rather than
                    // a plain Directory.Delete, and any exception here is swallowed by
                    // ScopeAction's Dispose.
                    DirectoryExtensions.DeleteReadOnly(Path);
                }
            };
        }
    }
}
