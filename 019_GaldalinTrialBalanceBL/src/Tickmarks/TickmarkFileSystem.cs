using System.IO;
using Galdalin.TrialBalance.BL.Models.Integration;

namespace Galdalin.TrialBalance.BL.Tickmarks
{
    public class TickmarkFileSystem
        : ITickmarkFilsystem
    {
        private readonly IWrapFileSystem _fileSystem;
        private readonly string _tickmarkDatabaseDirectory;

        public string TickmarkDatabaseDirectory
        {
            get { return _tickmarkDatabaseDirectory; }
        }

        //Constructors

        public TickmarkFileSystem(IWrapFileSystem fileSystem, string tickmarkDatabaseDirectory)
        {
            _fileSystem = fileSystem;
            _tickmarkDatabaseDirectory = tickmarkDatabaseDirectory;
        }

        //Functions

        public void CopyImageFileToDbPath(string filePath)
        {
            // Equal paths mean the file is already in the database directory, so copying onto
            // itself is skipped. A blank path gives null on both sides and also copies nothing.
            var dbFilePath = DbFilePath(filePath);
            if (filePath == dbFilePath)
            {
                return;
            }
            _fileSystem.CopyOverwrite(filePath, dbFilePath);
        }

        public string DbFilePath(string filePath)
        {
            // tests use .Resource1.BitmapTest3 so expect this to return null
            if (string.IsNullOrWhiteSpace(filePath))
            {
                return null;
            }

            // Plain string equality, so different letter case or a trailing separator on the
            // directory counts as a mismatch, and the path is rebuilt.
            var fileDir = Path.GetDirectoryName(filePath);
            // in VB6
            // allowed to pass full file path including name into chip.

            var fileName = Path.GetFileName(filePath);
            // if already pointing to the tickmark database directory, leave unchanged
            if (fileDir == TickmarkDatabaseDirectory)
            {
                return filePath;
            }

            // directory part is not matching - update directory part and return updated path
            return Path.Combine(TickmarkDatabaseDirectory, fileName);
        }

        /// <summary>
        /// A bare file name has an empty directory part, so it is looked up inside the database
        /// directory.
        /// </summary>
        public bool ImageExists(string filename)
        {
            var candidateImagePath = DbFilePath(filename);
            return _fileSystem.Exists(candidateImagePath);
        }
    }
}
