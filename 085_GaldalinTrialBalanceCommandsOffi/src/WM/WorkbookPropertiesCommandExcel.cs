/*
 * Opens the properties dialog for the active Excel workbook, choosing between enhanced-report
 * properties and legacy report or trial balance properties. Invoke checks for an open workbook and
 * engagement-only use, then scopes Excel events and manual calculation. Inside that scope,
 * non-trial-balance enhanced reports go through the enhanced report engine under the
 * EnhancedReport state, while LL, ST and trial balance workpapers go through InvokeWithStateMgr.
 * That path runs InvokeInternal under the RobustDataEntry state, which works through the shared
 * LegacyReportsGlobalVariables: they are set from the context, used to open the database
 * connection, and partly cleared at the end. A finally block restores the add-in and screen
 * updating however Invoke exits.
 */
using Galdalin.CommonLibrary.Office.Excel;
using Galdalin.TrialBalance.AuditIntegration.Enums;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.BL.Queries;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.Infrastructure.Enums;
using Galdalin.TrialBalance.BL.Enums;
using Galdalin.TrialBalance.LegacyReports;
using Galdalin.TrialBalance.LegacyReports.Helpers;
using Galdalin.TrialBalance.UI.MVP;
using Galdalin.TrialBalance.UI.MVP.Orchestrators;
using Galdalin.TrialBalance.UI.MVP.PlainForms.WorkpaperProperties;
using Galdalin.TrialBalance.UI.MVP.Presenters;
using Galdalin.TrialBalance.BL.Office;
using Galdalin.TrialBalance.BL.Office.Helpers;
using Galdalin.TrialBalance.Commands.TB;
using Excel = Microsoft.Office.Interop.Excel;

namespace Galdalin.TrialBalance.Commands.Office.WM
{
    // Immutable
    public static class WorkbookPropertiesCommandExcel
    {
        /// <summary>
        /// This public entry runs the legacy properties flow under TBStateMgr with the
        /// RobustDataEntry process; Invoke reaches it only after the workpaper type check.
        /// </summary>
        public static void InvokeWithStateMgr(BL.Office.ICommandContextExcel commandContext)
        {
            TBStateMgr.Run(commandContext, TBProcess.RobustDataEntry,
                () => InvokeInternal(commandContext));
        }

        private static void InvokeInternal(BL.Office.ICommandContextExcel commandContext)
        {
            LegacyReportsStaticFunctions.SetGlobalVariables(commandContext.ExcelApp as Excel.Application,
                commandContext.BinderGuid, commandContext.WorkpaperGuid);

            // IsTrialBalanceDeleted is passed the TrialBalanceGuid held in the shared globals.
            // When it returns true it has already shown a message, and nothing else here runs,
            // including the reset at the end.
            if (!IsTrialBalanceDeleted(commandContext, LegacyReportsGlobalVariables.TrialBalanceGuid))
            {
                // Fills the global trial balance integer ID and connection object through ref
                // arguments, using the DBF path held in the globals.
                AoDB.ConfigureByTrialBalanceGuid(LegacyReportsGlobalVariables.TrialBalanceDbfFullName, ref LegacyReportsGlobalVariables.gTrialBalanceIntID, ref LegacyReportsGlobalVariables.gConnectionObject);            

                // A null connection skips both dialogs but still reaches the reset below.
                if (LegacyReportsGlobalVariables.gConnectionObject != null)
                {
                    if (commandContext.Workpaper.IsTrialBalance)
                    {
                        var trialBalancePropertiesOrchestrator = new UI.MVP.TrialBalanceProperties.TrialBalancePropertiesOrchestrator(commandContext);
                        trialBalancePropertiesOrchestrator.Run(commandContext);
                    }
                    else
                    {
                        int groupingListID = GroupingListHelper.GetGroupingListID(commandContext.ExcelApp.ActiveWorkbook);

                        // The legacy properties orchestrator runs only when this call returns
                        // false for the workbook's grouping list ID.
                        if (!GroupingListHelper.WarnUserIfGroupingListIdNotExist(LegacyReportsGlobalVariables.gConnectionObject, groupingListID))
                        {
                            var presenter = new LegacyReportPropertiesOrchestrator(commandContext);
                            presenter.Run((string)commandContext.BinderGuid, commandContext.Workpaper.WorkpaperType);
                        }
                    }
                }

                // Clears the shared DBF path after either dialog; an exception thrown above skips
                // this line.
                LegacyReportsGlobalVariables.TrialBalanceDbfFullName = null;
            }
        }

        public static void Invoke(BL.Office.ICommandContextExcel commandContext)
        {
            try
            {
                if (commandContext.Workbook == null)
                {
                    throw new ErrorMessageException(MessageId.WorkbookNoWorkbookIsOpenAndActive);
                }
                // Both scopes are disposed on leaving this block, including when a check inside
                // throws.
                using (var screenUpdating = new ScopeExcelEnableEvents(commandContext.ExcelApp))
                using (var calculation = new ScopeExcelCalculation(commandContext.ExcelApp,
                     Excel.XlCalculation.xlCalculationManual))
                {
                    if (commandContext.AvailableOnlyInEngagement)
                    {
                        throw new ErrorMessageException(MessageId.DisplayErrorIfEnhancedReportIsSelected);
                    }
                    // Trial balance workpapers always take the else branch, even in an enhanced
                    // report context.
                    if (!commandContext.Workpaper.IsTrialBalance && commandContext.IsEnhancedReport)
                    {
                        EnhancedReportHelper.CreateEnhancedReportEngineObject(commandContext);
                        // If creating the engine leaves no object, nothing happens and no error is
                        // raised.
                        if (EnhancedReportHelper.EnhancedReportEngineObject != null)
                        {
                           
                            TBStateMgr.Run(commandContext.BinderGuid, TBLocation.Excel, TBProcess.EnhancedReport, () =>
                            {     
                                // The trial balance is found through the TBGUID custom document
                                // property of the workbook; a missing trial balance stops with an
                                // information message.
                                AlternateWorkpaperGuid trialBalanceAlternateGuid = commandContext.Workbook.GetWorkbookCDPAsString("TBGUID");
                                
                                ITrialBalanceEntity trialBalance = commandContext.Binder.GetTrialBalance(trialBalanceAlternateGuid);
                                if (trialBalance == null)
                                {
                                    throw new ErrorMessageException(MessageId.CellFormatBalancesAreNotProperlyDefined, Microsoft.VisualBasic.MsgBoxStyle.Information);
                                }
                                EnhancedReportPropertiesCommand.Invoke(
                                    (string)commandContext.WorkpaperGuid,
                                    EnhancedReportHelper.EnhancedReportEngineObject);
                            });
                        }
                    }
                    else
                    {
                        // Only LL and ST workpaper types or the trial balance itself may open
                        // legacy properties; any other type gets LegacyReportsAreNotValid.
                        bool allowLegacyReportProperties = (commandContext.Workpaper.WorkpaperType == Infrastructure.Enums.WorkpaperType.LL
                            || commandContext.Workpaper.WorkpaperType == Infrastructure.Enums.WorkpaperType.ST
                            || commandContext.Workpaper.IsTrialBalance);

                        if (!allowLegacyReportProperties)
                        {
                            throw new ErrorMessageException(MessageId.LegacyReportsAreNotValid);
                        }
                        InvokeWithStateMgr(commandContext);
                    }
                }
            }
            finally
            {
                // This runs on every exit from Invoke, including the null workbook check: the
                // Fensatia add-in is marked installed and screen updating is turned on.
                commandContext.ExcelApp.AddIns["Fensatia"].Installed = true;
                commandContext.ExcelApp.ScreenUpdating = true;
            }
        }

        private static bool IsTrialBalanceDeleted(BL.Office.ICommandContextExcel commandContext,  AlternateWorkpaperGuid trialbalanceAlternateGuid)
        {
            try
            {
                var tb = commandContext.Binder.GetTrialBalance(trialbalanceAlternateGuid);
                // A missing trial balance counts as deleted only for LS report and trial balance
                // workpapers; other types return false even when the lookup gives null.
                if ((commandContext.Workpaper.IsLSReport
                    || commandContext.Workpaper.IsTrialBalance)
                   && (tb == null))
                {
                    ErrorHandler.DisplayMessageBox(MessageId.CellFormatBalancesAreNotProperlyDefined,
                        Microsoft.VisualBasic.MsgBoxStyle.Information);
                    return true;
                }
                return false;
            }
            catch
            {
                throw;
            }
        }
    }
}
