using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace MELRILIX.BackupRestoreUtil.BL.Restore
{
	/// <summary>
	/// A backup file with the backup sets its header lists, or a placeholder for a file that was not found
	/// (its class was not in the sources). Files are compared by reference.
	/// </summary>
	internal class BackupFile
	{
		internal Guid Id { get; set; }
		internal string Name { get; set; }
		internal string DisplayName { get; set; }
		internal string Directory { get; set; }
		internal string FullPath { get; set; }
		internal ExternalBackupType ExternalBackupType { get; set; }
		internal BackupFileStatus Status { get; set; }
		/// <summary>The RESTORE HEADERONLY table of the file; null for a placeholder.</summary>
		internal DataTable BackupHeader { get; set; }
		internal List<BackupSet> BackupSets { get; set; }
		/// <summary>The name of the marked transaction the file's log backups stop at (the log sets' backup name).</summary>
		internal string TransactionMarkName { get; set; }
		/// <summary>1 for the oldest file of a backup file chain.</summary>
		internal int Sequence { get; set; }
		internal bool FoundInSelectedFolder { get; set; }
		internal bool IncludedInBackupChains { get; set; }
		internal bool IsDummy { get; set; }
		internal bool IsForkPointIndicator { get; set; }
		internal bool CanRestore { get; set; }
		internal bool SelectedForRestore { get; set; }
		internal bool Visible { get; set; }
		internal string Resolution { get; set; }
		internal string ToolTip { get; set; }

		internal BackupFile()
		{
			Id = Guid.NewGuid();
			Name = string.Empty;
			DisplayName = string.Empty;
			Directory = string.Empty;
			FullPath = string.Empty;
			TransactionMarkName = string.Empty;
			Resolution = string.Empty;
			ToolTip = string.Empty;
			BackupSets = new List<BackupSet>();
		}

		internal BackupFile(string fullPath, bool foundInSelectedFolder) : this()
		{
			FullPath = fullPath;
			Name = System.IO.Path.GetFileName(fullPath);
			DisplayName = Name;
			Directory = System.IO.Path.GetDirectoryName(fullPath);
			FoundInSelectedFolder = foundInSelectedFolder;
		}

		internal BackupFile(string fullPath, ExternalBackupType externalBackupType, DataTable backupHeader) : this(fullPath, true)
		{
			ExternalBackupType = externalBackupType;
			BackupHeader = backupHeader;
		}

		/// <summary>Builds the backup sets from the header rows and takes the mark name from the log sets.</summary>
		internal void ProcessBackupHeader()
		{
			BackupSets = new List<BackupSet>();
			if (BackupHeader == null)
				return;
			foreach (DataRow row in BackupHeader.Rows)
				BackupSets.Add(new BackupSet(this, row));
			DataRow logRow = BackupHeader.Select("BackupType = 2").FirstOrDefault();
			TransactionMarkName = logRow == null ? string.Empty : Convert.ToString(logRow["BackupName"]);
		}

		internal List<BackupSet> TransactionLogBackupSets()
		{
			return BackupSets.FindAll(a => a.InternalBackupType == InternalBackupType.TransactionLog);
		}

		/// <summary>The sets of databases not named in <paramref name="databases"/> (names compared without case).</summary>
		internal List<BackupSet> BackupSetsNotIn(List<string> databases)
		{
			return BackupSets.FindAll(a => !databases.Exists(d => string.Equals(d, a.DatabaseName, StringComparison.OrdinalIgnoreCase)));
		}

		/// <summary>The file holds the databases a restore needs at least: a bin, the trial balance admin and a trial balance bin.</summary>
		internal bool HasMinimumRequiredDatabases()
		{
			return BackupSets.Exists(a => a.DatabaseName.ToUpper().StartsWith("CENTRALBIN_")) &&
				BackupSets.Exists(a => a.DatabaseName.ToUpper() == "TB_CENTRALADMIN") &&
				BackupSets.Exists(a => a.DatabaseName.ToUpper().StartsWith("TB_CENTRALBIN_"));
		}

		/// <summary>Finds in this file the full backup set the log set rests on and records it on the log set.</summary>
		internal bool HasFullBackupSet(BackupSet logBackupSet)
		{
			BackupSet full = BackupSets.Find(a => a.InternalBackupType == InternalBackupType.Full &&
				string.Equals(a.DatabaseName, logBackupSet.DatabaseName, StringComparison.OrdinalIgnoreCase) &&
				a.FamilyGuid == logBackupSet.FamilyGuid &&
				a.FirstLSN == logBackupSet.DatabaseBackupLSN);
			if (full == null)
				return false;
			logBackupSet.FullBackupSet = full;
			return true;
		}

		/// <summary>
		/// Finds the set that comes before <paramref name="backupSet"/> in its database's chain: the log set whose
		/// LastLSN is its FirstLSN, else the full set it rests on (ImmediatePrevious); or the latest set of the same
		/// base and fork that ends at or before it (DisconenctedPrevious).
		/// </summary>
		internal bool FindBackupSet(BackupSet backupSet, BackupSetSearchType searchType, ref BackupSet locatedBackupSet)
		{
			List<BackupSet> sameDatabase = BackupSets.FindAll(a => !ReferenceEquals(a, backupSet) && a.BackupSetGuid != backupSet.BackupSetGuid &&
				string.Equals(a.DatabaseName, backupSet.DatabaseName, StringComparison.OrdinalIgnoreCase) && a.FamilyGuid == backupSet.FamilyGuid);
			BackupSet found = null;
			if (searchType == BackupSetSearchType.ImmediatePrevious)
			{
				if (backupSet.InternalBackupType != InternalBackupType.TransactionLog)
					return false;
				found = sameDatabase.Find(a => a.InternalBackupType == InternalBackupType.TransactionLog && a.LastLSN == backupSet.FirstLSN);
				if (found == null)
					found = sameDatabase.Find(a => a.InternalBackupType == InternalBackupType.Full && a.FirstLSN == backupSet.DatabaseBackupLSN && a.LastLSN >= backupSet.FirstLSN);
			}
			else
			{
				found = sameDatabase.Where(a => a.DatabaseBackupLSN == backupSet.DatabaseBackupLSN && a.LastLSN <= backupSet.FirstLSN &&
						(a.RecoveryForkID == backupSet.RecoveryForkID || a.RecoveryForkID == backupSet.FirstRecoveryForkID))
					.OrderByDescending(a => a.LastLSN).FirstOrDefault();
			}
			if (found == null)
				return false;
			locatedBackupSet = found;
			return true;
		}

		/// <summary>Finds the set of the header row that matches a DataTable filter; of several, the one with the highest LastLSN.</summary>
		internal bool FindBackupSet(string searchCondition, ref BackupSet backupSet)
		{
			if (BackupHeader == null)
				return false;
			DataRow row = BackupHeader.Select(searchCondition).OrderByDescending(r => Convert.ToDecimal(r["LastLSN"])).FirstOrDefault();
			if (row == null)
				return false;
			int position = Convert.ToInt32(row["Position"]);
			BackupSet found = BackupSets.Find(a => a.Position == position);
			if (found == null)
				return false;
			backupSet = found;
			return true;
		}

		/// <summary>Sets what the validation page shows for the file: the resolution for its status and a tooltip.</summary>
		internal void UpdateResolution(Queue<BackupFile> backupFileChain)
		{
			string key;
			switch (Status)
			{
				case BackupFileStatus.CanBeRestored: key = "SELECT_THIS_ROW_TO_RESTORE"; break;
				case BackupFileStatus.LocatedButCanNotBeRestored: key = "THIS_BACKUP_CANNOT_BE_RESTORED"; break;
				case BackupFileStatus.NotLocatedButFoundInDatabase: key = "SEARCH_THIS_FILE_IN_OTHER_LOCATIONS"; break;
				case BackupFileStatus.DummyTransactionLog:
				case BackupFileStatus.DummyPossibleTransactionLog:
				case BackupFileStatus.DummySingleDatabaseTransactionLog: key = "SEARCH_TRANSACTION_LOG_BACKUPS"; break;
				case BackupFileStatus.DummyFull:
				case BackupFileStatus.DummyFullMatchedLSNAndNameUnmatchedRecoveryFork: key = "SEARCH_FULL_BACKUP"; break;
				case BackupFileStatus.DummySingleDatabaseFull: key = "SEARCH_FULL_BACKUP_FOR_SINGLE_DATABASE"; break;
				case BackupFileStatus.DummyForkPointIndicator: key = "DATABASE_RESTORE_DETECTED"; break;
				case BackupFileStatus.SelectedButMissingDatabases: key = "MISSING_BACKUP_FOR_A_BIN_DATABASE"; break;
				default: key = "UNKNOWN_ERROR_OCCURRED"; break;
			}
			Resolution = BackupRestoreWizard.resMgr.GetString(key);
			if (!CanRestore && backupFileChain.Any(a => a.CanRestore))
				Resolution += " " + BackupRestoreWizard.resMgr.GetString("OR_SELECT_A_DIFFERENT_BACKUP");
			ToolTip = FullPath + Environment.NewLine + Resolution;
		}
	}
}
