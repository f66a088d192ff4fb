/*
 * Collects fixed names and integer codes for the sync binder: two working directory names, an HTML
 * log file name, an internal zip password, and numbered status values.
 */
namespace Galdalin.Engagement.BL.Features.Sync.Binder
{
    public class Constants
    {
        public const string BackupDirectoryName = "SyncBAK";

        public const string ZipDirectoryName = "ZipTemp";

        public const string HtmlLogFileName = "SYNCDetail.html";

        // Password used for encrypting/decrypting zipped package
        internal const string ZipPassword = "<zip-password>";

        /// <summary>
        /// The status values are distinct integers from 1 to 11, so callers can compare or switch
        /// on plain ints.
        /// </summary>
        public const int StatusRunning = 1;
        public const int StatusComplete = 2;
        public const int StatusCompleteWithConflicts = 3;
        public const int StatusFailed = 4;
        public const int StatusLocked = 5;
        public const int StatusCancelled = 6;
        public const int StatusStopping = 7;
        public const int StatusStopped = 8;
        public const int StatusPartiallyFailed = 9;

        public const int StatusPickNewCfr = 10;
        public const int StatusBrowseForPackage = 11;
    }
}
