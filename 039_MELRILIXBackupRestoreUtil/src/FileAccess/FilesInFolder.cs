/*
 * Tracks the files in one folder so they can be searched for SQL backup sets when a restore chain
 * is built. The constructor and Changefolder load the folder listing into RecordedFiles and mark
 * vanished entries as Deleted. They also rebuild FileQueue, newest modified first, and infer the
 * expected full backup name from the selected log file. The search methods walk FileQueue by
 * rotating it (dequeue, then enqueue). A full pass leaves the order unchanged, and a search that
 * stops early leaves its match at the head or tail, so the order of calls decides where the next
 * search starts.
 */
using MELRILIX.BackupRestoreUtil.BL.Restore;
using MELRILIX.BackupRestoreUtil.Helper;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Windows.Forms;

namespace MELRILIX.BackupRestoreUtil.FileAccess
{
    public class FilesInFolder
    {
        private BackupRestoreWizard _wizard;

        private BackupRestoreWizard Wizard
        {
            get { return _wizard; }
            set { _wizard = value; }
        }


        private string _folder;
        internal string Folder
        {
            get { return _folder; }
            set
            {
                _folder = value;
            }
        }

        private List<File> _recordedFiles = new List<File>();
        internal List<File> RecordedFiles
        {
            get { return _recordedFiles; }
            set { _recordedFiles = value; }
        }

        private Queue<File> _fileQueue = new Queue<File>();
        internal Queue<File> FileQueue
        {
            get { return _fileQueue; }
            set { _fileQueue = value; }
        }

        File _selectedFile = null;
        internal File SelectedFile
        {
            get { return _selectedFile; }
            set { _selectedFile = value; }
        }

        private bool _contentHasChangedSinceLastChainBuild = true;
        internal bool ContentHasChangedSinceLastChainBuild
        {
            get { return _contentHasChangedSinceLastChainBuild; }
            set { _contentHasChangedSinceLastChainBuild = value; }
        }

        private string _expectedFullBackupFileName = string.Empty;
        internal string ExpectedFullBackupFileName
        {
            get { return _expectedFullBackupFileName; }
            set { _expectedFullBackupFileName = value; }
        }

        internal BackupChainBuilder ChainBuilder { get; set; }

        internal int totalFilesOpened { get; set; }

        /// <summary>
        /// Throws when the path has no directory part: Path.GetDirectoryName gives null for a root
        /// such as "C:\" and an empty string for a bare name such as "x.bak".
        /// </summary>
        internal FilesInFolder(BackupRestoreWizard wizard, string selectedFile, BackupChainBuilder chainBuilder)
        {
            Wizard = wizard;
            Folder = Path.GetDirectoryName(selectedFile);
            ChainBuilder = chainBuilder;
            totalFilesOpened = 0;

            if (Folder == null || Folder.Length == 0)
            {
                throw new Exception("Selceted filder does not have a valid direcory.");
            }

            RecordedFiles = new List<File>();
            LoadFilesInFolder();

            // The match is an exact string comparison against the full paths from
            // Directory.GetFiles, so a path that differs in form or case leaves SelectedFile null
            // and the expected full backup name empty.
            SelectedFile = RecordedFiles.Find(a => a.FullFilePath == selectedFile);

            if (SelectedFile != null)
            {
                ExpectedFullBackupFileName = Helper.Helper.InferFullBackupFileNameFromLogBackup(SelectedFile.Name);
            }
            else
            {
                ExpectedFullBackupFileName = string.Empty;
            }

            ContentHasChangedSinceLastChainBuild = true;
        }

        /// <summary>
        /// Compares, in order, the recorded non-deleted paths whose folder equals fileFullPath's
        /// folder with the current listing of Folder. Any difference in content or order counts as
        /// a change.
        /// </summary>
        internal bool ContentHasChangedInFolder(string fileFullPath)
        {
            string folder = Path.GetDirectoryName(fileFullPath);

            if (RecordedFiles.Where(a => a.Folder == folder && !a.Deleted).Select(a => a.FullFilePath).SequenceEqual(Directory.GetFiles(Folder).ToList()))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Adds only paths not yet recorded, so existing File objects and their test results
        /// survive a reload. Then every recorded file's Deleted flag is recomputed, so a file that
        /// reappears is live again.
        /// </summary>
        private void LoadFilesInFolder()
        {
            Directory.GetFiles(Folder).Where(a => !RecordedFiles.Select(b => b.FullFilePath).Contains(a)).ToList().ForEach(a => RecordedFiles.Add(new File(a)));
            RecordedFiles.ForEach(a => a.Deleted = !Directory.GetFiles(Folder).Contains(a.FullFilePath));
            // Building a new queue discards any rotation done by earlier searches.
            FileQueue = new Queue<File>(RecordedFiles.Where(a => !a.Deleted).OrderByDescending(f => f.DateModified));
        }

        /// <summary>
        /// Files recorded from the previous folder stay in RecordedFiles, but the reload marks them
        /// Deleted because they are absent from the new folder's listing.
        /// </summary>
        internal void Changefolder(string selectedFile)
        {
            string folder = Path.GetDirectoryName(selectedFile);

            if (folder == null || folder.Length == 0)
            {
                throw new Exception("Selceted filder does not have a valid direcory.");
            }

            if (folder != Folder)
            {
                Folder = folder;
            }

            LoadFilesInFolder();

            // Unlike the constructor, this reads SelectedFile.Name without a null check, so
            // selectedFile is expected to be among the files just loaded.
            SelectedFile = RecordedFiles.Find(a => a.FullFilePath == selectedFile);
            ExpectedFullBackupFileName = Helper.Helper.InferFullBackupFileNameFromLogBackup(SelectedFile.Name);
        }

        internal void ResetQueue()
        {
            // Rotates until the selected file is at the head. If SelectedFile is null or no longer
            // in the queue, the queue is left as it is.
            if (!FileQueue.Contains(SelectedFile))
            {
                return;
            }

            while (!FileQueue.First().Equals(SelectedFile))
            {
                FileQueue.Enqueue(FileQueue.Dequeue());
            }
        }

        /// <summary>
        /// The file at the head on entry is skipped, so after ResetQueue the search starts with the
        /// file after the selected one. With queue [A,B,C] and B valid, the queue ends as [C,A,B]
        /// and B is returned. The next call skips C and checks A first. A one-file queue always
        /// returns false.
        /// </summary>
        internal bool NextBackupFile(ref BackupFile nextBackupFile)
        {
            bool foundBackupFile = false;

            if (!FileQueue.Any())
            {
                return foundBackupFile;
            }

            File firstFile = FileQueue.First();
            FileQueue.Enqueue(FileQueue.Dequeue());

            for (File selectedFile = FileQueue.First(); (!foundBackupFile) && (!selectedFile.Equals(firstFile)); selectedFile = FileQueue.First())
            {
                if (!selectedFile.HasBeenTestedAsValidBackupFile)
                {
                    // Files are opened lazily, only the first time the walk reaches them.
                    selectedFile.TryToOPenAsABackupFile(Wizard);
                }

                if (selectedFile.IsAValidBackupFile)
                {
                    nextBackupFile = selectedFile.BackupFile;
                    foundBackupFile = true;
                }

                // The found file is also moved to the tail, so the following call starts just
                // after it.
                FileQueue.Enqueue(FileQueue.Dequeue());
            }

            return foundBackupFile;
        }

        /// <summary>
        /// Searches files already used in a backup chain first, then the others, so sets from known
        /// chain files are preferred.
        /// </summary>
        internal bool FindBackupSet(BackupSet backupSet, BackupSetSearchType searchType, ref BackupSet locatedBackupSet)
        {
            if (FindBackupSetInQueue(backupSet, searchType, ref locatedBackupSet, true))
            {
                return true;
            }

            if (FindBackupSetInQueue(backupSet, searchType, ref locatedBackupSet, false))
            {
                return true;
            }

            return false;
        }

        internal bool FindBackupSetWithMaxLSN(string searchCondition, ref BackupSet backupSet)
        {
            if (FindBackupSetInQueueWithMaxLsn(searchCondition, ref backupSet))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// The name comparison ignores case through ToUpper, and the first non-deleted file with
        /// the expected name is searched.
        /// </summary>
        internal bool FindFullBackupSetWithMatchedFileName(string searchCondition, ref BackupSet backupSet)
        {
            if (RecordedFiles.FindAll(a => a.Deleted == false).Exists(a => a.Name.ToUpper() == ExpectedFullBackupFileName.ToUpper()))
            {
                File file = RecordedFiles.FindAll(a => a.Deleted == false).Find(a => a.Name.ToUpper() == ExpectedFullBackupFileName.ToUpper());

                if (file.FindBackupSet(Wizard, searchCondition, ref backupSet))
                {
                    // A set found this way is marked as a placeholder that cannot be restored, not
                    // as a real base for the log chain.
                    backupSet.BackupFile.DisplayName = "No base full backup";
                    backupSet.IsDummy = true;
                    backupSet.BackupFile.IsDummy = true;
                    backupSet.BackupFile.Status = BackupFileStatus.DummyFullMatchedLSNAndNameUnmatchedRecoveryFork;
                    backupSet.BackupFile.CanRestore = false;
                    return true;
                }
            }

            return false;
        }


        private bool FindBackupSetInQueue(BackupSet backupSet, BackupSetSearchType searchType, ref BackupSet locatedBackupSet, bool searchBackupChain)
        {
            bool foundInQueue = false;

            // Computed once before the loop; progress is reported only while some queued files are
            // still untested.
            bool displayProgress = FileQueue.Any(a => !a.HasBeenTestedAsValidBackupFile) ? true : false;

            // Count is read on each iteration, but rotation keeps it fixed, so a pass without a
            // match visits every file once and restores the order.
            for (int i = 0; i < FileQueue.Count(); i++)
            {
                if (FileQueue.First().IncludedInBackupChains == searchBackupChain)
                {
                    if (displayProgress)
                    {
                        ChainBuilder.UpdateProgressbar();
                    }
                    if (FileQueue.First().FindBackupSet(Wizard, backupSet, searchType, ref locatedBackupSet))
                    {
                        FileQueue.First().IncludedInBackupChains = true;
                        foundInQueue = true;
                        // Breaking before the rotation leaves the matching file at the head of the
                        // queue.
                        break;
                    }
                }

                FileQueue.Enqueue(FileQueue.Dequeue());
            }

            return foundInQueue;
        }

        /// <summary>
        /// Scans every valid file and keeps the match with the largest LastLSN; for matches with
        /// LastLSN 10, 30 and 20 the one with 30 is kept. The comparison is strictly greater, so
        /// ties keep the first match seen.
        /// </summary>
        private bool FindBackupSetInQueueWithMaxLsn(string searchCondition, ref BackupSet backupSet)
        {
            bool foundInQueue = false;
            // Because this starts at 0, a match whose LastLSN is not above 0 still makes the
            // method return true but leaves backupSet as it was passed in.
            decimal maxLSN = 0;

            for (int i = 0; i < FileQueue.Count(); i++)
            {
                if (FileQueue.First().IsAValidBackupFile)
                {
                    BackupSet locatedBackupSet = null;

                    if (FileQueue.First().FindBackupSet(Wizard, searchCondition, ref locatedBackupSet))
                    {
                        foundInQueue = true;

                        if (locatedBackupSet.LastLSN > maxLSN)
                        {
                            maxLSN = locatedBackupSet.LastLSN;
                            backupSet = locatedBackupSet;
                        }
                    }
                }

                FileQueue.Enqueue(FileQueue.Dequeue());
            }

            return foundInQueue;
        }

        internal bool FindFullBackupSet(BackupSet logBackupSet, out BackupSet fullBackupSet)
        {
            fullBackupSet = null;
            try
            {
                // Only live files that opened as full backups are checked, and Any stops at the
                // first one whose HasFullBackupSet returns true.
                bool foundMatchingFullBackup = RecordedFiles
                    .Where(a => !a.Deleted)
                    .Where(a => a.IsAValidBackupFile)
                    .Where(b => b.BackupFile.ExternalBackupType == ExternalBackupType.Full)
                    .Any(b => b.HasFullBackupSet(Wizard, logBackupSet));

                // The result is read from logBackupSet.FullBackupSet rather than taken from the
                // query above.
                fullBackupSet = logBackupSet.FullBackupSet;
                return foundMatchingFullBackup;
            }
            catch (Exception ex)
            {
                Wizard.LogApp.WriteException("FindFullbackupSetForTransactionLogBackup()", ex);
                Wizard.LogApp.SaveLogFile();
                Wizard.LogApp.WriteToLogFile("========================================================================================");
                Wizard.LogApp.WriteToLogFile(BackupRestoreWizard.resMgr.GetString("FAILED_TO_FIND_THE_FULL_BACKUP_SET_FOR_THE_TRANSACTION_LOG_BACKUP"));
                Wizard.LogApp.WriteToLogFile("========================================================================================");
                Wizard.LogApp.SaveLogFile();
                return false;
            }
        }
    }
}
