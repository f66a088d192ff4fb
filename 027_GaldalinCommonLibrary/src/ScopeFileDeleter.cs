/*
 * Deletes the given file on dispose if it exists, so a file that was never created is skipped; any
 * deletion error is swallowed by the base Dispose.
 */
using System;
using System.IO;

namespace Galdalin.CommonLibrary
{
    /// <obsolete>use Galdalin.CommonLibrary.TempFileDeleter</obsolete>
    [Obsolete("Use Galdalin.CommonLibrary.TempFileDeleter")]
    public class ScopeFileDeleter : ScopeAction
    {
        public ScopeFileDeleter(string filePath) : base(
            () => {
                if (File.Exists(filePath))
                {
                    File.Delete(filePath);
                }
            }
        ) {}

    }
}
