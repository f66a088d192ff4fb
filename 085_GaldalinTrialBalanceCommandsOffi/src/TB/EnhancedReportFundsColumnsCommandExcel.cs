/*
 * Opens the enhanced report UI for the current trial balance workpaper. It first rejects
 * engagement contexts and binders without a usable trial balance. Then, only for a trial balance
 * workpaper shown as an enhanced report, it builds the report engine and calls its ShowUI by
 * reflection while alerts, events, screen updating and automatic calculation are suspended.
 * Afterwards it refreshes the fund sheets when auto-refresh is set.
 */
using MsgBox = Microsoft.VisualBasic.Interaction;
using static Galdalin.TrialBalance.BL.Enums.TrialBalanceSheet;
using Tbi = Galdalin.TrialBalance.Infrastructure;
using iOffice = Galdalin.CommonLibrary.Office.Excel;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Office.Excel;
using Galdalin.TrialBalance.BL.Office;
using Galdalin.TrialBalance.BL.Office.Helpers;
using Galdalin.TrialBalance.BL.Entities;
using iReports = Galdalin.TrialBalance.BL.Office.Reports;
using Galdalin.TrialBalance.Infrastructure;
using Microsoft.VisualBasic;

namespace Galdalin.TrialBalance.Commands.Office.TB
{
	public static class EnhancedReportFundsColumnsCommandExcel
	{
        public static void Invoke(ICommandContextExcel commandContext)
        {

            if (commandContext.AvailableOnlyInEngagement)
                throw new ErrorMessageException(MessageId.EnhancedReportAint_work_with_an_engagement_file_open);

            if (!commandContext.Binder.HasTrialBalanceNotInTrashOrConflict())
                throw new ErrorMessageException(MessageId.TrialBalance_is_required_to_create_an_enhanced_report__Please_create_a_trial_balance_and_then_create_an_enhanced_report, MsgBoxStyle.Critical);
            
            // If either condition fails, the command returns without any message.
            if (commandContext.Workpaper.IsTrialBalance && commandContext.IsEnhancedReport)
            {
				// The fund sheet refresh below runs after this scope ends, outside the suspended
				// settings.
				using (commandContext.ExcelApp.Scoped().DisableScreenUpdatingAndTurnManualCalculation()
	             .DisableDisplayAlerts().DisableEnableEvents())

	            {

					EnhancedReportHelper.CreateEnhancedReportEngineObject(commandContext);

					// The engine is kept in a static property on the helper. If creating it left
					// that property null, the UI is skipped silently.
					if (EnhancedReportHelper.EnhancedReportEngineObject != null)
					{
						EnhancedReportHelper.EnhancedReportEngineObject.GetType().InvokeMember(
							"ShowUI", System.Reflection.BindingFlags.InvokeMethod, null,
							EnhancedReportHelper.EnhancedReportEngineObject,
							new object[1] { commandContext.WorkpaperGuid.ToString() });
					}
			
	            }

                if (TBSettings.GetAutoRefresh())
                    iReports.TrialBalanceWorkbook.RefreshFundSheets(commandContext, true);

            } 

        }

	}
}
