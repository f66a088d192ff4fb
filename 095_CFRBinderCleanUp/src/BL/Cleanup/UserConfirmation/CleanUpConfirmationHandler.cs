/*
 * Reacts to the user ticking or clearing the confirmation checkbox. The cleanup button follows the
 * checkbox, and the current record-level step gets a confirmed or Failed status that is copied up
 * to the plan, the binder and the executor.
 */
using System;
using CFRBinderCleanUp.BL.Cleanup.PlanExecutor;
using CFRBinderCleanUp.BL.Entity;
using CFRBinderCleanUp.ViewData;

namespace CFRBinderCleanUp.BL.Cleanup.UserConfirmation
{
	public static class CleanUpConfirmationHandler
	{
		public static void HandleComfirmationChange(SingleBinderPlanExecutor planExecutor, bool confirmed)
		{
			// The button is updated even when there is no record-level plan.
			CfrBinderCleanUpViewData.EnableDisableCleanUpButton(confirmed);

			var binder = planExecutor.Binder;
			if (binder.CurrentRecordLevelCleanupPlan == null)
				return;
			// Once a record-level plan exists, its CurrentStep must be set.
			if (binder.CurrentRecordLevelCleanupPlan.CurrentStep.Action ==
			    Plan.CleanUpPlanAction.UserActionCopyWorkpapersFromBackup)
			{
				// Copy-from-backup gets its own confirmed status instead of UserConfirmed;
				// clearing the box marks any step Failed.
				binder.CurrentRecordLevelCleanupPlan.CurrentStep.Status = confirmed
					? PlanExecutionStatus.UserActionCopyWorkpapersFromBackupConfirmed
					: PlanExecutionStatus.Failed;
			}
			else
			{
				binder.CurrentRecordLevelCleanupPlan.CurrentStep.Status =
					confirmed ? PlanExecutionStatus.UserConfirmed : PlanExecutionStatus.Failed;
			}

			// The status is copied to the plan, the binder and the executor in that order, so all
			// three end with the same value.
			binder.CurrentRecordLevelCleanupPlan.Status = binder.CurrentRecordLevelCleanupPlan.CurrentStep.Status;
			binder.CleanUpStatus = binder.CurrentRecordLevelCleanupPlan.CurrentStep.Status;
			planExecutor.CleanUpStatus = binder.CleanUpStatus;
		}
	}
}
