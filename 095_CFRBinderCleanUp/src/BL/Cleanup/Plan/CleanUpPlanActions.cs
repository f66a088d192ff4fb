/*
 * Maps each detected Problem to the single cleanup action that answers it, so a record's problem
 * list can become plan steps. Some problems the diagnosis code records have no case here, namely
 * MissingDocRecords and MissingTrialBalance, and they resolve to CleanUpPlanAction.None.
 */
using CFRBinderCleanUp.BL.Entity;
using CFRBinderCleanUp.Helper;

namespace CFRBinderCleanUp.BL.Cleanup.Plan
{
	public static class CleanUpPlanActions
	{
		public static CleanUpPlanAction Resolve(Problem problem)
		{
			// This value is returned for any problem without a case below.
			CleanUpPlanAction action = CleanUpPlanAction.None;
			switch (problem)
			{
				// The plain and Locally problem variants map to separate actions, which keeps the
				// distinction the diagnosis made.
				case Problem.InTransit:
					action = CleanUpPlanAction.ResetDestCfr;
					break;
				case Problem.CfrLfrOutOfSync:
					action = CleanUpPlanAction.UpdateBinderCfrId;
					break;
				case Problem.InTransitLocally:
					action = CleanUpPlanAction.ResetDestCfrLocally;
					break;
				case Problem.CfrLfrOutOfSyncLocally:
					action = CleanUpPlanAction.UpdateBinderCfrIdLocally;
					break;
				// When the remote server still has the data, the action copies it automatically;
				// when both servers lack it, the action asks the user to restore from backup.
				case Problem.BinderDirectoryMissingFromThisServer:
					action = CleanUpPlanAction.CopyWorkpaperDirectoryFromRemoteServer;
					break;
				case Problem.BinderDirectoryMissingFromBothServers:
					action = CleanUpPlanAction.UserActionCopyBinderDirectoryFromBackup;
					break;
				case Problem.WorkpaperFilesMissingFromThisServer:
					action = CleanUpPlanAction.CopyWorkpapersFromRemoteServer;
					break;
				case Problem.WorkpaperFilesMissingFromBothServers:
					action = CleanUpPlanAction.UserActionCopyWorkpapersFromBackup;
					break;
				// Missing workpapers that may have no backup get generated placeholder files.
				case Problem.BackupOfMissingWorkpapersMightNotExist:
					action = CleanUpPlanAction.CreateDummyWorkpapers;
					break;
				// A redundant binder record removes only the record on the remote CFR, while
				// RedundantCopyExists removes the remote copy.
				case Problem.RedundantBinderRecordExists:
					action = CleanUpPlanAction.DeleteBinderRecordOnlyFromRemoteCfr;
					break;
				case Problem.MultipleBinderRecordsOnSameServer:
					action = CleanUpPlanAction.DeletingDuplicatedBinderRecordsOnSameServer;
					break; 
				case Problem.RedundantCopyExists:
					action = CleanUpPlanAction.DeleteCopyFromRemoteCfr;
					break;
				case Problem.BinderRecordIntegrityUnknown:
					action = CleanUpPlanAction.UserActionTestLfrCfrSync;
					break;
				case Problem.BinderIsArchived:
					action = CleanUpPlanAction.UserActionUnarchiveBinder;
					break;
			}

			return action;
		}
	}
}
