using PostSharp.Aspects;
using System;
using System.IO;
using System.Linq;


namespace Galdalin.CommonLibrary
{
    /// <summary>
    /// Wrapper for zipping and unzipping.
    /// ZIP files protected by password are handled by ZipUnZipWrapperDynazip.
    /// </summary>
    public class ZipUnZipWrapper
    {
        /// <summary>
        /// Convenience wraper for unziping a ZIP file
        /// </summary>
        [LogExceptionsAspect(typeof(Exception1PassHandler))]
        [UnitTestLogExceptionsAspect(typeof(Exception1PassHandler))]
        public static bool UnZip(string ZipFileName, string DirectoryName)
        {
            bool bExitCode = false;

            using (Ionic.Zip.ZipFile zip = Ionic.Zip.ZipFile.Read(ZipFileName))
            {
                // Every entry is checked before anything is written, so one entry resolving
                // outside DirectoryName fails the whole call with nothing extracted.
                foreach (Ionic.Zip.ZipEntry entry in zip)
                {
                    EnsureEntryInsideDirectory(DirectoryName, entry.FileName);
                }
                zip.ExtractAll(DirectoryName, Ionic.Zip.ExtractExistingFileAction.OverwriteSilently);
            }

            bExitCode = true;

            return bExitCode;
        }

        /// <summary>
        /// More versatile unzipping, same as prefvious. Calls difefrent class 
        /// if password is specified
        /// </summary>
        [LogExceptionsAspect(typeof(Exception1PassHandler))]
        [UnitTestLogExceptionsAspect(typeof(Exception1PassHandler))]
        public static bool UnZip(string ZipFileName, string DirectoryName, string Password)
        {
            bool bExitCode = false;

            // Only a null password selects the plain path; an empty string still goes to
            // ZipUnZipWrapperDynazip.
            if (Password != null)
            {
                ZipUnZipWrapperDynazip nUnZip = new ZipUnZipWrapperDynazip();
                bExitCode = nUnZip.UnZip(ZipFileName, DirectoryName, Password);
            }
            else
            {
                // The result is ignored because this overload returns true or throws.
                UnZip(ZipFileName, DirectoryName);
                bExitCode = true;
            }
            return bExitCode;
        }

        /// <summary>
        /// Zips the files given as single quoted names
        /// </summary>
        [LogExceptionsAspect(typeof(Exception1PassHandler))]
        [UnitTestLogExceptionsAspect(typeof(Exception1PassHandler))]
        public static bool Zip(string ZipFileName, string pSingleQuotedZipFileNames)
        {
            bool bExitCode = false;
            using (Ionic.Zip.ZipFile zip = new Ionic.Zip.ZipFile(ZipFileName))
            {
                // Names arrive as 'a' 'b'; the gap between quotes becomes '\0' and the remaining
                // quotes are dropped, so "'a' 'b'" splits into a and b. A name containing ':'
                // itself, such as a drive-letter path, stays whole.
                pSingleQuotedZipFileNames = pSingleQuotedZipFileNames.Replace("' '", "\0");
                pSingleQuotedZipFileNames = pSingleQuotedZipFileNames.Replace("'", string.Empty);

                string[] splitStringArray = pSingleQuotedZipFileNames.Split('\0');

                foreach (string ZipFileToAdd in splitStringArray)
                {
                    // AddItem takes a file or a folder, so either form may appear in the list.
                    zip.AddItem(ZipFileToAdd);
                }
                
                zip.Save(); // Save to actual disk file on disk

            }
            bExitCode = true;
            return bExitCode;

        }

        /// <summary>
        /// Zips the files given as single quoted names, calls a different class
        /// if password is specified
        /// </summary>
        [LogExceptionsAspect(typeof(Exception1PassHandler))]
        [UnitTestLogExceptionsAspect(typeof(Exception1PassHandler))]
        public static bool Zip(string sZipFileName, string sSingleQuotedZipFileNames, string sPassword)
        {

            bool bExitCode = false;

            if (sPassword != null)
            {
                ZipUnZipWrapperDynazip nUnZip = new ZipUnZipWrapperDynazip();
                bExitCode = nUnZip.Zip(sZipFileName, sSingleQuotedZipFileNames, sPassword);
            }
            else
            {
                bExitCode = Zip(sZipFileName, sSingleQuotedZipFileNames);
            }
            return bExitCode;
        }

        /// <summary>
        /// Zip a whole directory
        /// </summary>
        [LogExceptionsAspect(typeof(Exception1PassHandler))]
        [UnitTestLogExceptionsAspect(typeof(Exception1PassHandler))]
        public static bool ZipDirectory(string ZipFile, string DirectoryName)
        {
            bool bExitCode = false;

            using (Ionic.Zip.ZipFile zip = new Ionic.Zip.ZipFile(ZipFile))
            {
                // The empty directory path puts the folder's contents at the archive root rather
                // than under the folder's own name.
                zip.AddDirectory(DirectoryName, string.Empty);
                zip.Save();
            }
            bExitCode = true;

            return bExitCode;
        }

        /// <summary>
        /// Zip one file
        /// </summary>
        [LogExceptionsAspect(typeof(Exception1PassHandler))]
        [UnitTestLogExceptionsAspect(typeof(Exception1PassHandler))]
        public static bool ZipSingleFile(string ZipFile, string FileToAdd)
        {
            bool bExitCode = false;

            using (Ionic.Zip.ZipFile zip = new Ionic.Zip.ZipFile(ZipFile))
            {
                zip.AddItem(FileToAdd);
                zip.Save();
            }
            bExitCode = true;

            return bExitCode;
        }

        /// <summary>
        /// Unzip one file
        /// </summary>
        [LogExceptionsAspect(typeof(Exception1PassHandler))]
        [UnitTestLogExceptionsAspect(typeof(Exception1PassHandler))]
        public static bool UnzipSingleFile(string ZipFileName, string FiletoUnzip, string DirectoryName)
        {
            bool bExitCode = false;

            // The archive is opened through the constructor here, not ZipFile.Read as in UnZip, so
            // entries already in the file are not listed by this loop.
            using (Ionic.Zip.ZipFile zip = new Ionic.Zip.ZipFile(ZipFileName))
            {
            foreach (Ionic.Zip.ZipEntry entry in zip)
            {
                // The match is exact and case-sensitive against the stored entry name, including
                // its '/' separators.
                if (entry.FileName.Equals(FiletoUnzip))
                    {
                    // Extract the first matching entry only, other files are not processed
                    EnsureEntryInsideDirectory(DirectoryName, entry.FileName);
                    entry.Extract(DirectoryName, Ionic.Zip.ExtractExistingFileAction.OverwriteSilently);
                    break;
                    }
                }
            }
            // True is returned even when no entry matched and nothing was extracted.
            bExitCode = true;
            return bExitCode;
        }

        /// <summary>
        /// Throws if the entry would be written outside the target directory
        /// </summary>
        private static void EnsureEntryInsideDirectory(string DirectoryName, string EntryName)
        {
            // A null or empty directory means the current working directory.
            string baseDir = Path.GetFullPath(string.IsNullOrEmpty(DirectoryName) ? "." : DirectoryName);
            // The trailing separator stops a sibling folder sharing the prefix passing the check,
            // e.g. C:\out2\f does not start with C:\out\.
            if (!baseDir.EndsWith(Path.DirectorySeparatorChar.ToString()))
                baseDir += Path.DirectorySeparatorChar;

            // Leading '/' is trimmed so a rooted entry name is combined under baseDir instead of
            // replacing it; GetFullPath then collapses any "..", e.g. "a/../../x" under C:\out\
            // resolves to C:\x and is rejected.
            string target = Path.GetFullPath(Path.Combine(baseDir, EntryName.TrimStart('/')));
            if (!target.StartsWith(baseDir, StringComparison.OrdinalIgnoreCase))
                throw new IOException("Archive entry '" + EntryName + "' resolves outside the target directory.");
        }
    }
}
