using System;
using System.Data;

namespace MELRILIX.BackupRestoreUtil.BL.Restore
{
	/// <summary>
	/// One backup set of a backup file (one row of the file's RESTORE HEADERONLY table), or a placeholder for
	/// one that was not found (its class was not in the sources).
	/// </summary>
	internal class BackupSet
	{
		internal BackupFile BackupFile { get; set; }
		internal string BackupFileName { get; set; }
		internal string DatabaseName { get; set; }
		internal InternalBackupType InternalBackupType { get; set; }
		internal int Position { get; set; }
		internal DateTime BackupFinishTime { get; set; }
		internal long BackupSize { get; set; }
		internal Guid BackupSetGuid { get; set; }
		internal Guid FamilyGuid { get; set; }
		internal Guid FirstRecoveryForkID { get; set; }
		internal Guid RecoveryForkID { get; set; }
		internal decimal FirstLSN { get; set; }
		internal decimal LastLSN { get; set; }
		internal decimal DatabaseBackupLSN { get; set; }
		internal decimal ForkPointLSN { get; set; }
		internal bool IsValid { get; set; }
		internal bool IsDummy { get; set; }
		internal bool IsForkPointIndicator { get; set; }
		internal bool FoundInPhysicaFile { get; set; }
		internal bool SelectedForRestore { get; set; }
		internal bool StopAtTransactionMarkWhenRestore { get; set; }
		/// <summary>The full backup set a log set rests on, once a file has been found to hold it.</summary>
		internal BackupSet FullBackupSet { get; set; }

		internal BackupSet()
		{
			BackupFileName = string.Empty;
			DatabaseName = string.Empty;
		}

		/// <summary>Reads a set from a row of a backup header table (BackupType 1 full, 2 log, 5 differential).</summary>
		internal BackupSet(BackupFile backupFile, DataRow header) : this()
		{
			BackupFile = backupFile;
			BackupFileName = backupFile.Name;
			DatabaseName = Convert.ToString(header["DatabaseName"]);
			switch (Convert.ToInt32(header["BackupType"]))
			{
				case 1: InternalBackupType = InternalBackupType.Full; break;
				case 2: InternalBackupType = InternalBackupType.TransactionLog; break;
				case 5: InternalBackupType = InternalBackupType.Differencial; break;
				default: InternalBackupType = InternalBackupType.None; break;
			}
			Position = Convert.ToInt32(header["Position"]);
			BackupFinishTime = header["BackupFinishDate"] == DBNull.Value ? DateTime.MinValue : Convert.ToDateTime(header["BackupFinishDate"]);
			BackupSize = header["BackupSize"] == DBNull.Value ? 0 : Convert.ToInt64(header["BackupSize"]);
			BackupSetGuid = ToGuid(header["BackupSetGUID"]);
			FamilyGuid = ToGuid(header["FamilyGUID"]);
			FirstRecoveryForkID = ToGuid(header["FirstRecoveryForkID"]);
			RecoveryForkID = ToGuid(header["RecoveryForkID"]);
			FirstLSN = ToLsn(header["FirstLSN"]);
			LastLSN = ToLsn(header["LastLSN"]);
			DatabaseBackupLSN = ToLsn(header["DatabaseBackupLSN"]);
			ForkPointLSN = ToLsn(header["ForkPointLSN"]);
			IsValid = true;
			FoundInPhysicaFile = true;
		}

		private static Guid ToGuid(object value)
		{
			if (value is Guid) return (Guid)value;
			Guid guid;
			Guid.TryParse(Convert.ToString(value), out guid);
			return guid;
		}

		private static decimal ToLsn(object value)
		{
			return value == null || value == DBNull.Value ? 0 : Convert.ToDecimal(value);
		}
	}
}
