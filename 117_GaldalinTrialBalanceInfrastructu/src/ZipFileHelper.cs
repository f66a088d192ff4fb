/*
 * Creates and extracts zip archives with DotNetZip. Zip turns a quoted path list into distinct
 * paths and writes them to a fresh archive; on failure it logs, shows an error box and returns
 * false. UnZip extracts into a given folder, or the folder from GetTempPath, checks every entry
 * path before writing any file, and lets errors propagate.
 */
using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using Microsoft.VisualBasic;
using Ionic.Zip;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.TrialBalance.Infrastructure
{
    public static class ZipFileHelper
    {
        const string DotNetZipPassword = "<zip-password>";

        static IEnumerable<string> GetFileListArray(string fileList)
        {
            // Splits on a quote followed by a space, then strips the remaining quotes: "C:\a.txt"
            // "C:\b.txt" gives C:\a.txt and C:\b.txt, and repeated paths are dropped.
            var paths = fileList.Split(new[] { "\" " }, StringSplitOptions.None);
            for (var i = 0; i < paths.Length; i++)
            {
                paths[i] = paths[i].Replace("\"", string.Empty);
            }
            return paths.Distinct().ToArray();
        }

        #region " Zip "

        public static bool Zip(string szFileName, string fileList)
        {
            using (var ft = new FunctionTimer("'" + szFileName + "'", null))
            {
                try
                {
                    if (System.IO.File.Exists(szFileName))
                        System.IO.File.Delete(szFileName);

                    using (var zip = new ZipFile(szFileName))
                    {
                        var files = GetFileListArray(fileList);
                        // Files are stored at the archive root without their folder paths.
                        zip.AddFiles(files, false, string.Empty);
                        zip.Save();
                    }
                    return true;
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    AppMessageBox.ShowError(Reflector.GetFunctionName(true), ex);
                }
                return false;
            }
        }

        #endregion

        #region " UnZip "

        public static bool UnZip(string szSourceFile, string szTargetDirectory = "")
        {
            using (var ft = new FunctionTimer("'" + szSourceFile + "','" + szTargetDirectory + "'", null))
            {
                // An empty target means the temp folder; the target must not be null, since its
                // Length is read.
                var szUnZipTargetDir = szTargetDirectory.Length > 0 ? szTargetDirectory : GetTempPath();
                var readOptions = new ReadOptions { StatusMessageWriter = Console.Out };
                using (var zip = ZipFile.Read(szSourceFile, readOptions))
                {
                    zip.Password = DotNetZipPassword;
                    // The trailing separator keeps the prefix test exact: with target C:\out\, an
                    // entry resolving to C:\out2\x.txt is rejected, which a bare C:\out prefix
                    // would accept.
                    var fullTargetDir = GetFullDirectoryPath(szUnZipTargetDir);
                    foreach (var entry in zip)
                    {
                        var entryPath = Path.GetFullPath(Path.Combine(fullTargetDir, entry.FileName));
                        if (!entryPath.StartsWith(fullTargetDir, StringComparison.OrdinalIgnoreCase))
                            throw new IOException("Archive entry '" + entry.FileName + "' lies outside the target directory.");
                    }
                    foreach (var entry in zip)
                    {
                        entry.ExtractWithPassword(szUnZipTargetDir, ExtractExistingFileAction.OverwriteSilently, DotNetZipPassword);
                    }
                }
                // Failures throw rather than return false, so true is the only result.
                return true;
            }
        }

        private static string GetFullDirectoryPath(string directory)
        {
            // Null or empty maps to the current directory.
            var fullPath = Path.GetFullPath(string.IsNullOrEmpty(directory) ? "." : directory);
            if (!fullPath.EndsWith(Path.DirectorySeparatorChar.ToString()))
                fullPath += Path.DirectorySeparatorChar;
            return fullPath;
        }

        #endregion

        #region " TempDirectory "

        public static string GetTempPath()
        {
            // Tries TEMP, then TMP, then WINDIR; if none is set the result can still be empty.
            var str = Interaction.Environ("TEMP");
            if (string.IsNullOrEmpty(str))
                str = Interaction.Environ("TMP");
            if (string.IsNullOrEmpty(str))
                str = Interaction.Environ("WINDIR");

            return str;
        }

        #endregion
    }
}
