/*
 * Runs the paste-funds import for the active trial balance and then follows up on the workpaper it
 * returns. Invoke hands TBStateMgr.Run a parameterless local callback, which calls the private
 * InvokeInternal and stores the returned workpaper id in importedTb. After Run returns,
 * ReactAfterImport runs outside the state manager, and only when that id is valid. The follow-up
 * offers fund mapping setup for the new workpaper, then either activates its open workbook or
 * refreshes when auto-refresh is on.
 */
namespace Galdalin.TrialBalance.Commands.Office.TB
{
    using System;
    using Galdalin.CommonLibrary.Office.Excel;
    using Galdalin.TrialBalance.BL;
    using Galdalin.TrialBalance.BL.Entities;
    using Galdalin.TrialBalance.BL.Enums;
    using Galdalin.TrialBalance.BL.Office;
    using Galdalin.TrialBalance.Infrastructure;
    using Galdalin.TrialBalance.UI.MVP.Orchestrators;
    using Microsoft.VisualBasic;
    using Microsoft.Office.Interop.Excel;
    public static class ImportPasteFundsCommandExcel
    {
        public static void Invoke(ICommandContextExcel commandContext)
        {
            var process = commandContext;
            // Captured by the local function below, so the id returned by the import can be read
            // here once Run has returned.
            WorkpaperGuid importedTb = Guid.Empty;
            TBStateMgr.Run(process, TBProcess.ImportPasteFunds, InvokeInternal);

            if (importedTb.IsValid)
                ReactAfterImport(process, importedTb);

            void InvokeInternal()
            {
                // The class-name qualification targets the private static overload; without it,
                // the call would resolve to this local function and recurse.
                importedTb = ImportPasteFundsCommandExcel.InvokeInternal(commandContext);
            }
        }

        private static WorkpaperGuid InvokeInternal(ICommandContextExcel commandContext)
        {
            try
            {
                // Both guards throw before the orchestrator is built: one for contexts available
                // only in the engagement, one when the binder has no fund trial balance outside
                // trash or conflict.
                if (commandContext.AvailableOnlyInEngagement)
                    throw new ErrorMessageException(MessageId.ActivatedWorkpaperNotAvailableToEveryOne);

                var hasValidFunds = commandContext.Binder.HasFundTrialBalanceNotInTrashOrConflict();
                if (!hasValidFunds)
                    throw new ErrorMessageException(MessageId.NoValidFundTBsForPasteFunds, MsgBoxStyle.Critical);

                var orchestrator = new ImportPasteFundsOrchestrator(commandContext);
                return orchestrator.Run();
            }
            catch (Exception caught)
            {
                throw;
            }
        }

        private static void ReactAfterImport(ICommandContextExcel commandContext,
            WorkpaperGuid importedTb)
        {
            try
            {
                // Excel events stay off for the whole follow-up and come back when the scope is
                // disposed, even if a step throws.
                using (var scope = new ScopeExcelEnableEvents(commandContext.ExcelApp, false))
                {
                    if (ErrorHandler.DisplayMessageBox(MessageId.NewEmptyFundTBFoundModifyFundMapping, 
                        MsgBoxStyle.Question | MsgBoxStyle.Critical | MsgBoxStyle.YesNo, "Paste Funds Import") 
                        == (int)MsgBoxResult.Yes)
                    {
                        // The setup command receives a legacy COM context aimed at the imported
                        // workpaper, so fund mapping opens on that trial balance.
                        var processContext = CommandContextLegacyCom.CreateInstance(commandContext.HostProcessType,
                            CommandId.FundsSetup,
                            commandContext.BinderGuid, importedTb,
                            commandContext.TBLocation);
                        Galdalin.TrialBalance.Commands.TB.FundsSetupCommand.Invoke(processContext);
                    }

                    // Whatever the answer to the prompt, Excel is brought to the front before the
                    // workpaper is shown.
                    ExcelGlobalFunctions.BringToTop(commandContext.ExcelApp);

                    // An open workbook for the import only needs its first sheet activated;
                    // otherwise the workpaper is refreshed, but only when the auto-refresh setting
                    // is on.
                    var wb = ExcelGlobalFunctions.FindWorkbookIfOpen(commandContext.ExcelApp, importedTb);
                    if (wb != null)
                        ExcelGlobalFunctions.ActivateSheet1(commandContext.ExcelApp, wb);
                    else if (TBSettings.GetAutoRefresh())
                        Galdalin.TrialBalance.Commands.Office.WM.WorkpaperRefreshCommandExcel.Invoke(commandContext, false, false, false);
                }
            }
            catch (Exception caught)
            {
                throw;
            }
        }
    }
}
