/*
 * Deletes a directory tree; if the recursive delete is refused for access, it walks the tree
 * itself, clearing each file's attributes before deleting it so read-only files no longer block
 * removal.
 */
using System;
using System.IO;

namespace Galdalin.CommonLibrary.IO
{
    /// <summary>
    /// Class providing extension methods for the <see cref="Directory"/> class.
    /// </summary>
    public static class DirectoryExtensions
    {
        #region Public Methods

        public static void DeleteReadOnly(this string path)
        {
            try
            {
                Directory.Delete(path, true);
            }
            catch (UnauthorizedAccessException)
            {
                string[] directories = Directory.GetDirectories(path);
                foreach (string directory in directories)
                {
                    DeleteReadOnly(directory);
                }

                string[] files = Directory.GetFiles(path);
                foreach (string file in files)
                {
                    // Resetting to Normal clears a read-only flag, which would otherwise make
                    // File.Delete throw.
                    File.SetAttributes(file, FileAttributes.Normal);
                    File.Delete(file);
                }

                Directory.Delete(path);
            }
        }

        #endregion
    }
}
