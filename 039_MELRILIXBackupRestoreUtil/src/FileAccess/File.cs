/*
 * Wraps one file on disk that may hold SQL Server backups, and checks it lazily. The constructor
 * records the path parts and timestamps. The first lookup call runs TryToOPenAsABackupFile, which
 * connects through the wizard and reads the backup header with SMO. If the header qualifies, it
 * builds and keeps a BackupFile. Two flags cache that outcome, so later lookups skip the server
 * round trip and pass straight to the cached BackupFile. Equality and hashing use only the random
 * Id, so two instances for the same path are not equal.
 */
using System;
using System.Text;
using Microsoft.SqlServer.Management.Common;
using Microsoft.SqlServer.Management.Smo;
using MELRILIX.BackupRestoreUtil.BL.Restore;
using BackupSet = MELRILIX.BackupRestoreUtil.BL.Restore.BackupSet;
using System.Data;
using System.IO;
using System.Windows.Forms;

namespace MELRILIX.BackupRestoreUtil.FileAccess
{
    public class File : IEquatable<File>
    {
        private Guid _id;
        private string _fullFilePath;
        private string _folder;
        private string _name;
        private DateTime _dateCreated;
        private DateTime _dateModified;
        private MELRILIX.BackupRestoreUtil.BL.Restore.BackupFile _backupFile;
        /// <summary>
        /// Set in the finally of TryToOPenAsABackupFile, so it turns true even when reading the
        /// header throws; it does not turn true when the connection step returns early.
        /// </summary>
        private bool _hasBeenTestedAsValidBackupFile;
        /// <summary>
        /// True only after a header held a full CentralAdmin backup set or a log backup set; it is
        /// meaningful only once the flag above is true.
        /// </summary>
        private bool _isAValidBackupFile;
        private bool _includedInBackupChains;
        private bool _deleted;

        internal Guid Id { get { return _id; } set { _id = value; } }

        internal string FullFilePath { get { return _fullFilePath; } set { _fullFilePath = value; } }

        internal string Folder { get { return _folder; } set { _folder = value; } }

        internal string Name { get { return _name; } set { _name = value; } }

        internal DateTime DateCreated { get { return _dateCreated; } set { _dateCreated = value; } }

        internal DateTime DateModified { get { return _dateModified; } set { _dateModified = value; } }

        internal MELRILIX.BackupRestoreUtil.BL.Restore.BackupFile BackupFile { get { return _backupFile; } set { _backupFile = value; } }

        internal bool HasBeenTestedAsValidBackupFile { get { return _hasBeenTestedAsValidBackupFile; } set { _hasBeenTestedAsValidBackupFile = value; } }

        internal bool IsAValidBackupFile { get { return _isAValidBackupFile; } set { _isAValidBackupFile = value; } }

        internal bool IncludedInBackupChains { get { return _includedInBackupChains; } set { _includedInBackupChains = value; } }

        internal bool Deleted { get { return _deleted; } set { _deleted = value; } }

        /// <summary>
        /// Each instance gets a fresh Guid, so identity never depends on the path. For a null path,
        /// Path.GetFileName and GetDirectoryName return null, so execution reaches the
        /// ArgumentNullException below. The timestamps are read from disk once here and are not
        /// refreshed later.
        /// </summary>
        internal File(string fullFilePath)
        {
            this.Id = Guid.NewGuid();
            this.FullFilePath = fullFilePath;
            this.Name = System.IO.Path.GetFileName(fullFilePath);
            this.Folder = System.IO.Path.GetDirectoryName(fullFilePath);
            this.IsAValidBackupFile = false;
            this.HasBeenTestedAsValidBackupFile = false;
            this.IncludedInBackupChains = false;
            if (fullFilePath == null)
            {
                throw new ArgumentNullException("fullFilePath");
            }
            this.DateCreated = System.IO.File.GetCreationTime(fullFilePath);
            this.DateModified = System.IO.File.GetLastWriteTime(fullFilePath);
            _deleted = false;
        }

        #region IEquatable<File> Members

        /// <summary>
        /// Identity comparison: two File objects built from the same path compare unequal because
        /// each got its own Id.
        /// </summary>
        public bool Equals(File otherFile)
        {
            return otherFile != null && this.Id == otherFile.Id;
        }
        public override bool Equals(object obj)
        {
            return Equals(obj as File);
        }

        public override int GetHashCode()
        {
            return this.Id.GetHashCode();
        }
        #endregion

        /// <summary>
        /// Returns true only when a BackupFile was built from the header. The connection stage
        /// returns before the second try, whose finally marks the file as tested. A connection
        /// failure therefore leaves the file untested, and the next lookup tries again.
        /// </summary>
        internal bool TryToOPenAsABackupFile(BackupRestoreWizard wizard)
        {
            bool backupOpenedSuccessfully;
            ServerConnection serverConnection = null;
            Server sqlServer = null;

            try
            {
                // The false argument is passed through to ConnectToDB; on a false result the user
                // sees an error box and no header is read.
                if (!wizard.ConnectToDB(ref sqlServer, ref serverConnection, false))
                {
                    MessageBox.Show(BackupRestoreWizard.resMgr.GetString("FAILED_CONNECT_SQLSVR2005_Express"),
                        BackupRestoreWizard.resMgr.GetString("APPLICATION_TITLE"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
            }
            catch (Exception connectException)
            {
                ////Log Error
                wizard.LogApp.WriteException("IsAuthenticated", connectException);
                return false;
            }

            try
            {
                //use sql smo to read the backup file
                Restore restore = new Restore();
                restore.Devices.AddDevice(FullFilePath, DeviceType.File);
                // One row per backup set in the file; the Select filters below run against these
                // rows.
                DataTable backupHeaderTable = restore.ReadBackupHeader(sqlServer);

                //Full backups of the admin database are valid backup files.
                DataRow[] FullBackupRow = backupHeaderTable.Select(@"databaseName = 'CentralAdmin' AND BackupType = 1");
                if (FullBackupRow.Length > 0)
                {
                    _backupFile = new MELRILIX.BackupRestoreUtil.BL.Restore.BackupFile(FullFilePath, ExternalBackupType.Full, backupHeaderTable);
                    _backupFile.ProcessBackupHeader();
                    backupOpenedSuccessfully = true;
                }
                else
                {
                    //otherwise accept files holding transaction log backups.
                    FullBackupRow = backupHeaderTable.Select(@"BackupType = 2");
                    if (FullBackupRow.Length > 0)
                    {
                        _backupFile = new MELRILIX.BackupRestoreUtil.BL.Restore.BackupFile(FullFilePath, ExternalBackupType.TransactionLog, backupHeaderTable);
                        _backupFile.ProcessBackupHeader();
                        backupOpenedSuccessfully = true;
                    }
                    else
                    {
                        backupOpenedSuccessfully = false;
                    }
                }
                // A match sets the validity flag and marks the BackupFile as located but not yet
                // restorable; later steps elsewhere can raise that status.
                if (backupOpenedSuccessfully)
                {
                    this.IsAValidBackupFile = true;
                    _backupFile.Status = BackupFileStatus.LocatedButCanNotBeRestored;
                }
                return backupOpenedSuccessfully;
            }
            catch (Exception)
            {
                // Any SMO or header-processing failure, such as a file that is not a backup,
                // counts as invalid; the finally still marks it tested, so it is not reopened.
                return false;
            }
            finally
            {
                this.HasBeenTestedAsValidBackupFile = true;
            }
        }

        /// <summary>
        /// Opens the file on first use, then asks the cached BackupFile whether it has a full set
        /// matching the given log set; an invalid file answers false.
        /// </summary>
        internal bool HasFullBackupSet(BackupRestoreWizard wizard, BackupSet logBackupSet)
        {
            if (!this.IsValidBackupFile(wizard))
            {
                return false;
            }
            return this.BackupFile.HasFullBackupSet(logBackupSet);
        }

        /// <summary>
        /// Only calls TryToOPenAsABackupFile when no test has finished yet; after that it answers
        /// from IsAValidBackupFile alone.
        /// </summary>
        private bool IsValidBackupFile(BackupRestoreWizard wizard)
        {
            if (!this.HasBeenTestedAsValidBackupFile && !this.TryToOPenAsABackupFile(wizard))
            {
                return false;
            }
            if (!this.IsAValidBackupFile)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Both FindBackupSet overloads share this guard: an invalid or unreadable file yields
        /// false and leaves the ref argument untouched.
        /// </summary>
        internal bool FindBackupSet(BackupRestoreWizard wizard, BackupSet backupSet, BackupSetSearchType searchType, ref BackupSet locatedBackupSet)
        {
            if (!IsValidBackupFile(wizard))
            {
                return false;
            }
            return _backupFile.FindBackupSet(backupSet, searchType, ref locatedBackupSet);
        }

        internal bool FindBackupSet(BackupRestoreWizard wizard, string searchCondition, ref BackupSet backupSet)
        {
            if (!IsValidBackupFile(wizard))
            {
                return false;
            }
            return _backupFile.FindBackupSet(searchCondition, ref backupSet);
        }

        /// <summary>
        /// Ignores the open result and decides from IsAValidBackupFile; on false, the caller's
        /// backupFile reference is left as it was.
        /// </summary>
        internal bool BackupFileFromFile(BackupRestoreWizard wizard, ref BackupFile backupFile)
        {
            bool returnValue = false;
            if(!HasBeenTestedAsValidBackupFile)
                TryToOPenAsABackupFile(wizard);
            if (IsAValidBackupFile)
            {
                backupFile = _backupFile;
                returnValue = true;
            }
            return returnValue;
        }
    }
}
