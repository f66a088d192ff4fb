/*
 * Parses and rewrites backup file names that follow a fixed pattern: a full backup named
 * "<prefix>_Full <8 digits> <hh> <mm> <ss>.bak", and log backups named after it with
 * ".<n>.Transaction_Log <timestamp>.bak" appended. Regex matches find the markers, and fixed
 * character offsets from them cut out the pieces. Failed files are renamed with a "FAILED - "
 * prefix, which RemoveFailedPrefix strips before names are inferred. The parsing methods report
 * failure through a bool or an empty or unchanged string rather than by throwing.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;

namespace MELRILIX.BackupRestoreUtil.Helper
{
    // Helper class that will handle various commin tasks related to file/folders manipulation. 
    internal static class Helper
    {
        internal static string ConvertLogBackupFileNameToFullBackupFileName(string LogBackupFilePath)
        {
            //1. Convert the filename of the log backup AT_Rule_Definition_Database_Full 20091020 15 02 54.bak.1.Transaction_Log 20091020 15 02 55.bak
            //to AT_Rule_Definition_Database_Full 20091020 15 02 55.bak
            if(Helper.FollowingNamingConvension(LogBackupFilePath))
            {
                // The folder gets a trailing backslash so it can be joined to the new file name by
                // plain concatenation.
                string LogBackupFileDirectory = Helper.DirectoryFromFileFullPath(LogBackupFilePath);
                LogBackupFileDirectory = (LogBackupFileDirectory.EndsWith(@"\") ? LogBackupFileDirectory : LogBackupFileDirectory + @"\");
                string LogBackupFileName = Helper.FileNameFromFileFullPath(LogBackupFilePath);
                // +6 is the length of "_Full " and +17 the length of ".Transaction_Log ", and 17
                // characters is the "yyyyMMdd hh mm ss"-shaped timestamp. The result keeps
                // everything up to "_Full " and replaces the rest with the log's timestamp plus
                // ".bak".
                string PossibleFullBackupFileName = LogBackupFileName.Substring(0, LogBackupFileName.IndexOf("_Full ")+6) +
                    LogBackupFileName.Substring(LogBackupFileName.IndexOf(".Transaction_Log ") + 17, 17) + ".bak";
                return LogBackupFileDirectory + PossibleFullBackupFileName;
            }
            return LogBackupFilePath;
        }

        /// <summary>
        /// Appends words with a trailing space and breaks after the word that brings the line to
        /// lineLength or more, so lines can overrun. For example, "aa bb cc" with 5 gives "aa bb "
        /// then a newline then "cc ".
        /// </summary>
        internal static string FormatLongStringIntoMultipleLines(string originalText, int lineLength)
        {
            string formattedString = string.Empty;
            string[] words = originalText.Split(' ');
            string line = string.Empty;
            foreach (string word in words)
            {
                line = line + word + " ";
                if (line.Length >= lineLength)
                {
                    formattedString = formattedString + line + Environment.NewLine;
                    line = string.Empty;
                }
            }
            formattedString = formattedString + line;
            return formattedString;
        }
        
        internal static bool FollowingNamingConvension(string fileName)
        {
            // The pattern is unanchored, so any name containing this sequence passes, including
            // one with a "FAILED - " prefix.
            string Expression = "_Full [0-9]{8} [0-9]{2} [0-9]{2} [0-9]{2}\\.bak\\.[0-9]{1,6}\\.Transaction_Log [0-9]{8} [0-9]{2} [0-9]{2} [0-9]{2}\\.bak";
            if (Regex.IsMatch(fileName, Expression))
                return true;
            else
                return false;
        }

        /// <summary>
        /// When firstFile has no suffix, it counts as 1; secondFile must have one. Equal suffixes
        /// give "3", and 3 and 7 give "[3-7]". A second suffix below the first returns false with
        /// an empty range.
        /// </summary>
        internal static bool TryToGetLogbackupFileNameSuffixRange(string firstFile, string secondFile, out string range )
        {
            // will return a range like [3-7] differently depending on the suffix numbers
            range = string.Empty;
            try
            {
                int firstSuffix = 1;
                int secondSuffix = 9999;
                if(!TryToGetLogbackupFileNameSuffix(firstFile, ref firstSuffix))
                    firstSuffix = 1;
                if(!TryToGetLogbackupFileNameSuffix(secondFile, ref secondSuffix))
                    return false;
                if(secondSuffix == firstSuffix)
                    range = firstSuffix.ToString();
                else if(secondSuffix > firstSuffix)
                    range = "[" + firstSuffix.ToString() + "-" + secondSuffix.ToString() + "]";
                else
                    return false;
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
        /// <summary>
        /// Leaves suffix unchanged when the pattern is absent. The value is overwritten by TryParse
        /// once the pattern matches, so a parse failure sets it to 0.
        /// </summary>
        internal static bool TryToGetLogbackupFileNameSuffix(string fileName, ref int suffix)
        {
            string Expression = "\\.bak\\.[0-9]{1,6}\\.Transaction_Log [0-9]{8} [0-9]{2} [0-9]{2} [0-9]{2}\\.bak";
            string TransactionLogPart = "\\.Transaction_Log [0-9]{8} [0-9]{2} [0-9]{2} [0-9]{2}\\.bak";
            if (Regex.IsMatch(fileName, Expression))
            {
                Match m = Regex.Match(fileName, Expression);
                // +5 skips ".bak.", so the substring runs from the first suffix digit to the start
                // of the ".Transaction_Log" match. For ".bak.12.Transaction_Log …" that gives
                // "12".
                int IndexStart = m.Index + 5;
                m = Regex.Match(fileName, TransactionLogPart);
                int IndexEnd = m.Index;
                string SuffixString = fileName.Substring(IndexStart, IndexEnd - IndexStart);
                if (Int32.TryParse(SuffixString, out suffix))
                    return true;
            }
            return false;
        }
        
        internal static bool TryToInferBackupDateFromFullBackupFileName(string fileName, out DateTime backupTime )
        {
            backupTime = DateTime.MinValue;
            // Offsets count from the "_Full " match. The eight digits are read as month, day and
            // then four-digit year, and the time parts sit after each separating space. For
            // example, "_Full 10202009 15 02 54.bak" parses to 2009-10-20 15:02:54.
            string Expression = "_Full [0-9]{8} [0-9]{2} [0-9]{2} [0-9]{2}\\.bak";
            if (Regex.IsMatch(fileName, Expression))
            {
                Match m = Regex.Match(fileName, Expression);
                string Month = fileName.Substring(m.Index + 6, 2);// Month of the backup stored in the Full BACK UP file
                string Day = fileName.Substring(m.Index + 8, 2);// Day of the backup stored in the Full BACK UP file
                string Year = fileName.Substring(m.Index + 10, 4);// Year of the backup stored in the Full BACK UP file
                string Hour = fileName.Substring(m.Index + 15, 2);// Hour of the backup stored in the Full BACK UP file
                string Minute = fileName.Substring(m.Index + 18, 2);// Minute of the backup stored in the Full BACK UP file
                string Second = fileName.Substring(m.Index + 21, 2);// Second of the backup stored in the Full BACK UP file

                // The pieces are reassembled as "yyyy-MM-dd HH:mm:ss" for TryParse. Impossible
                // values such as month 13 make it return false, and backupTime is left at its
                // default.
                if (DateTime.TryParse(Year + "-" + Month + "-" + Day + " " + Hour + ":" + Minute + ":" + Second, out backupTime))
                    return true;
            }
            return false;
        }
        /// <summary>
        /// Keeps everything up to and including the first ".bak" of the log pattern. For example,
        /// "X.bak.3.Transaction_Log 20091020 15 02 55.bak" gives "X.bak". A name without the
        /// pattern yields an empty string.
        /// </summary>
        internal static string InferFullBackupFileNameFromLogBackup(string logBackupFileName)
        {
            string fullBackupFileName = string.Empty;
            logBackupFileName = RemoveFailedPrefix(logBackupFileName);
            string expression = "\\.bak\\.[0-9]{1,6}\\.Transaction_Log [0-9]{8} [0-9]{2} [0-9]{2} [0-9]{2}\\.bak";
            Regex r = new Regex(expression);
            if (r.IsMatch(logBackupFileName))
            {
                Match m = r.Match(logBackupFileName);
                fullBackupFileName = logBackupFileName.Substring(0, (m.Index + 4));
            }
            return fullBackupFileName;
        }
        internal static string RemoveFailedPrefix(string originalString)
        {
            string strippedString = originalString;
           // The comparison ignores case, but only one leading prefix is removed per call.
           if(strippedString.ToUpper().StartsWith("FAILED - "))
               strippedString = strippedString.Substring("FAILED - ".Length);
           return strippedString;
        }
        
        /// <summary>
        /// Any exception from Path, such as on a malformed path, becomes an empty string rather
        /// than propagating.
        /// </summary>
        internal static string FileNameFromFileFullPath(string fileFullPath)
        {
            try
            {
                return System.IO.Path.GetFileName(fileFullPath);
            }
            catch
            {
                return string.Empty;
            }
        }

        internal static string DirectoryFromFileFullPath(string fileFullPath)
        {
            try
            {
                return System.IO.Path.GetDirectoryName(fileFullPath);
            }
            catch
            {
                return string.Empty;
            }
        }
        
        /// <summary>
        /// Prepends "FAILED - " to the file name and moves the file to that name in the same
        /// folder. If the move or a path step fails, it returns the original path, so callers can
        /// tell whether the rename happened by comparing the returned path with the original.
        /// </summary>
        internal static string RenameFileByAddingWordFAILEDToFileName(string fileFullPath)
        {
            string newPath;
            try
            {
                string fileName = Helper.FileNameFromFileFullPath(fileFullPath);
                string directory = Helper.DirectoryFromFileFullPath(fileFullPath);
                if (fileName != null && fileName.Trim().Length > 0 && directory != null && fileName.Trim().Length > 0)
                {
                    fileName = "FAILED - " + fileName;
                    newPath = System.IO.Path.Combine(directory, fileName);
                    System.IO.File.Move(fileFullPath, newPath);
                }
                else
                {
                    newPath = fileFullPath;
                }
            }
            catch (Exception)
            {
                newPath = fileFullPath;
            }

            return newPath;
        }
    }
}
