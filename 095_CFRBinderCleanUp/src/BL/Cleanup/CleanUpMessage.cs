/*
 * Sends cleanup progress text to both the diagnostics view and the cleanup log. It also prepares
 * the view for steps that need the user: the cleanup button is relabelled and disabled, the
 * instruction is shown and logged, and a confirmation checkbox appears whose text is composed from
 * the action.
 */
using System;
using System.Windows.Forms;
using CFRBinderCleanUp.BL.Cleanup.Plan;
using CFRBinderCleanUp.BL.Entity;
using CFRBinderCleanUp.BL.Trace;
using CFRBinderCleanUp.Helper;
using CFRBinderCleanUp.ViewData;

namespace CFRBinderCleanUp.BL.Cleanup
{
	public static class CleanUpMessage
	{
		private static readonly CleanUpLog Log = CleanUpLog.getInstance;

		public static void UpdateDiagnostics(CleanUpPlanStep s)
		{
			UpdateDiagnostics(s.Action.GetEnumDescription());
		}

		public static void UpdateDiagnostics(string text)
		{
			CfrBinderCleanUpViewData.AddSingleLineToDiagnostics(text, 1, false);
			Log.WriteToLog(text);
		}

		public static void UpdateUserAction(CleanUpPlanAction action, string userAction)
		{
			// The button starts disabled here; CleanUpConfirmationHandler.HandleComfirmationChange
			// later enables or disables it from the confirmation value.
			CfrBinderCleanUpViewData.UpdateCleanUpButton("Next >", false);

			CfrBinderCleanUpViewData.UpdateUserAction(userAction, true, 1);
			Log.WriteToLog(userAction);
			CfrBinderCleanUpViewData.ShowCheckBoxConfirmSync(TextComposer.ComposeConfirmationCheckBoxText(action));
		}
	}
}
