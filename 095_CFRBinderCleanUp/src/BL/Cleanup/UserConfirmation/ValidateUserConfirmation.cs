/*
 * After the user confirms a step, checks on disk that the manual work was done. It reads the file
 * system through the shared FileAccess instance and reports whether the step passes.
 */
using System;
using CFRBinderCleanUp.BL.Cleanup.Plan;
using CFRBinderCleanUp.BL.Entity;
using CFRBinderCleanUp.DataAccess;

namespace CFRBinderCleanUp.BL.Cleanup.UserConfirmation
{
	public static class ValidateUserConfirmation
	{
		private static FileAccess _fileAccess = FileAccess.getInstance;

		public static bool Validate(CleanUpPlan p, CleanUpPlanStep s)
		{
			// Actions without a check, including the sync test and unarchive steps, count as
			// valid.
			bool valid = true;
			
			switch (s.Action)
			{
				case CleanUpPlanAction.CopyWorkpapersFromRemoteServer:
				case CleanUpPlanAction.UserActionCopyWorkpapersFromBackup:
					// This runs before the check below reads PhysicalFileIsMissing on the record's
					// docs; the step is valid only if no doc is still missing.
					_fileAccess.CheckPhysicalWorkpaperExistence(p.ProblemBinderRecord.CfrServerName,
						p.ProblemBinderRecord);
					valid = !p.ProblemBinderRecord.Docs.Exists(d => d.PhysicalFileIsMissing());
					break;
				case CleanUpPlanAction.UserActionCopyBinderDirectoryFromBackup:
					valid = _fileAccess.BinderDirectoryExists(p.ProblemBinderRecord.CfrServerName,
						p.ProblemBinderRecord);
					break;
				case CleanUpPlanAction.UserActionTestLfrCfrSync:
					break;
				case CleanUpPlanAction.UserActionUnarchiveBinder:
					break;
			}

			return valid;
		}
	}
}
