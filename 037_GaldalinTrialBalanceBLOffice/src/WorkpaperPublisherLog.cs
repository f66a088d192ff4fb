namespace Galdalin.TrialBalance.BL.Office
{
    using System;
    using System.Diagnostics;
    using System.IO;
    using Galdalin.CommonLibrary;
    using Galdalin.TrialBalance.BL.Entities;
    using Galdalin.TrialBalance.Infrastructure;
    using Microsoft.VisualBasic;

    /// <summary>
    /// WorkpaperPublisherLog class
    /// </summary>
    public static class WorkpaperPublisherLog
    {
        /// <summary>
        /// Deletes the log file.
        /// </summary>
        /// <param name="binderGuid">The binder GUID.</param>
        public static void DeleteLogFile(string binderGuid)
        {
            // The log lives under the user's document path in a folder named by the binder GUID.
            var sFile = Path.Combine(CurrentUserEntity.DocPath, binderGuid, "PUBLOG.TXT");
            UpgradeHelpers.WinAPI.PInvoke.SafeNative.kernel32.DeleteFile(ref sFile);
        }

        /// <summary>
        /// Views the log file.
        /// </summary>
        /// <param name="binderGuid">The binder GUID.</param>
        public static void ViewLogFile(string binderGuid)
        {
            var sFile = Path.Combine(CurrentUserEntity.DocPath, binderGuid, "PUBLOG.TXT");

            // Dir returns an empty string when the file is absent, so a non-empty result means the
            // log exists.
            if (Microsoft.VisualBasic.FileSystem.Dir(sFile, FileAttribute.Normal).Length > 0)
            {
                Process.Start(sFile);
                // The opened log is also added to the shell's recent documents list.
                UpgradeHelpers.WinAPI.PInvoke.SafeNative.shell32.SHAddToRecentDocs(UpgradeHelpers.WinAPI.PInvoke.Constants.SHARD_PATH, ref sFile);
            }
            else
            {
                AppMessageBox.ShowError(Localizer.GetMessage(MessageId.AO_LOG_NOT_EXISTS));
            }
        }

        /// <summary>
        /// Writes the log file.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        /// <param name="path">The path.</param>
        /// <param name="owner">The owner.</param>
        public static void WriteLogFile(string fileName, string path, string owner)
        {
            // Append mode adds a line per save and creates the file when it does not exist.
            using (var fso = new StreamWriter(Path.Combine(path, "PUBLOG.TXT"), true))
            {
                fso.WriteLine("Save as [{0}], on {1}, by {2}", fileName, UpgradeHelpers.VB6.Utils.DateTimeHelper.ToString(DateTime.Now), owner);
                fso.Close();
            }
        }
    }
}
