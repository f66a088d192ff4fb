/*
 * Holds the restore state for one database: its name, a queue of backup sets in the order they are
 * replayed, and flags that the restore code reads and sets, such as whether the chain has already
 * been restored under a temporary name.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography;
using System.Collections;

namespace MELRILIX.BackupRestoreUtil.BL.Restore
{
    internal class DatabaseBackupChain
    {
        string _databaseName;
        /// <summary>
        /// Restore code walks this queue with foreach rather than dequeuing, so the sets stay in
        /// place and the same chain can be replayed again in a later pass.
        /// </summary>
        Queue<BackupSet> _backupchain;
        Boolean _missingbackupFiles;
        Boolean _completed;
        /// <summary>
        /// Set only after a temp-named restore of the whole chain; the temp pass returns early once
        /// no chain still has it false.
        /// </summary>
        Boolean _hasBennRestoredAsTempDatabase;

        internal string DatabaseName
        {
            get { return _databaseName; }
            set { _databaseName = value; }
        }

        internal Queue<BackupSet> BackupChain
        {
            get { return _backupchain; }
            set { _backupchain = value; }
        }

        internal bool MissingBackupFiles
        {
            get { return _missingbackupFiles; }
            set { _missingbackupFiles = value; }
        }

        internal bool Completed
        {
            get { return _completed; }
            set { _completed = value; }
        }

        internal bool HasBennRestoredAsTempDatabase
        {
            get { return _hasBennRestoredAsTempDatabase; }
            set { _hasBennRestoredAsTempDatabase = value; }
        }

        /// <summary>
        /// A new chain starts with an empty queue and every flag false.
        /// </summary>
        internal DatabaseBackupChain(string databaseName)
        {
            this.DatabaseName = databaseName;
            this.BackupChain = new Queue<BackupSet>();
            this.MissingBackupFiles = false;
            this.Completed = false;
            this.HasBennRestoredAsTempDatabase = false;
        }
    }
}
