/*
 * Exposes Excel add-in commands and workpaper state queries as public methods that VBA can call.
 * Each method runs its work inside ApplicationEntryPoint.Invoke, which handles exceptions in one
 * place. Commands build a fresh context with CreateCommandContext and a specific CommandId, then
 * hand it to a command class. Ribbon and state queries pass CommandId.None and give a fallback
 * value that is returned if the query throws. No state is kept between calls, and each call builds
 * its own context.
 */
using Galdalin.TrialBalance.BL.Enums;
using Galdalin.TrialBalance.Commands.Office.Queries;
using Galdalin.TrialBalance.Commands.Office.TB;
using Galdalin.TrialBalance.Commands.Office.WM;
using Galdalin.TrialBalance.Commands.Queries;
using Galdalin.TrialBalance.Commands.WM;
using Galdalin.TrialBalance.Infrastructure;
using System;

namespace Galdalin.TrialBalance.Facade
{
    public partial class ExcelVbaFacade
    {
        public void TB_Link_Function()
        {
            
            // Calls the command's InvokeNonmodal entry point, while the other commands in this
            // file call Invoke.
            ApplicationEntryPoint.Invoke(() =>
                                         TBLinkInsertCommandExcel.InvokeNonmodal(CreateCommandContext(CommandId.TbLinkInsert)));
        }

        public Object TBLink(string workbookFullName, string tb_name, string acc_x, string acc_y, string groupid, string Level, int iCP = 0)
        {
            // If the evaluation throws, the exception is shown but not rethrown, and the caller
            // gets the string "#VALUE!" in place of a result, so a failing link yields an error
            // text rather than an exception. The call also runs with the context container
            // enabled, which no other method here requests. iCP defaults to 0 when the caller
            // omits it.
            return ApplicationEntryPoint.Invoke<object>(() => 
                                         TBLinkQueryExcel.EvaluateTBLink(workbookFullName, tb_name, acc_x, acc_y, groupid, Level, iCP),
                                         "#VALUE!",
                                         ConfigurableExceptionHandler.Show.Yes,
                                         ConfigurableExceptionHandler.Rethrow.No,
                                         ApplicationEntryPoint.UsingContextContainer.Yes); 
        }

        public void fensaTia_Help()
        {
            
            ApplicationEntryPoint.Invoke(() =>
                                         HelpCommand.Invoke(CreateCommandContext(CommandId.HelpHome)));
        }

        public void Tickmark()
        {
            ApplicationEntryPoint.Invoke(() =>
                     TickmarkDefinitionCommandOffice.Invoke(CreateCommandContext(CommandId.TickSympol)));
        }

        public void EditCells()
        {
            ApplicationEntryPoint.Invoke(() =>
                TrialBalanceEditModeCommandExcel.Invoke(CreateCommandContext(CommandId.TrialBalanceEditMode)));
        }

        public void CreateWPNote()
        {
            ApplicationEntryPoint.Invoke(() =>
                WorkpaperNoteCreateCommand.Invoke(CreateCommandContext(CommandId.WorkpaperNoteCreate)));
        }

        public void LeftOperationWithSetDirtyFlag1Ribbon(string viewName)
        {
            // Runs with no command of its own (CommandId.None) and passes the selected view name
            // through. Exceptions are shown to the user, and since the method returns nothing
            // there is no fallback value.
            ApplicationEntryPoint.Invoke(()=>
            ComboBoxCommandExcel.ViewChangedRibbon(CreateCommandContext(CommandId.None), viewName)
                ,ConfigurableExceptionHandler.Show.Yes);
        }

        public string[] GetViewRibbon(Microsoft.Office.Interop.Excel.Workbook workbook)
        {
            // Returns null if building the list throws, so callers must handle a null array as
            // well as an empty one.
            return ApplicationEntryPoint.Invoke<string[]>(() => 
                                                          RibbonQueryExcel.GetRibbonViewList(CreateCommandContext(CommandId.None)), 
                                                          null,
                                                          ConfigurableExceptionHandler.Show.Yes);
        }

        public string[] GetGroupRibbon(Microsoft.Office.Interop.Excel.Workbook workbook)
        {
            // Follows the same pattern as GetViewRibbon: the list comes from the context alone,
            // with null as the failure value.
            return ApplicationEntryPoint.Invoke<string[]>(() =>
                                              RibbonQueryExcel.GetRibbonGroupList(CreateCommandContext(CommandId.None)), 
                                              null,
                                              ConfigurableExceptionHandler.Show.Yes);
        }

        public void LeftOperationWithSetDirtyFlag2Ribbon(string groupingListName)
        {
            // Mirrors the view handler but passes the selected grouping list name, and also shows
            // any exception.
            ApplicationEntryPoint.Invoke(()=>
            ComboBoxCommandExcel.GroupingListChangedRibbon(CreateCommandContext(CommandId.None), groupingListName)
            ,ConfigurableExceptionHandler.Show.Yes);
        }

        public void ImportFromQuickBook()
        {
            ApplicationEntryPoint.Invoke(()=>ImportQuickBooksCommandExcel.Invoke(CreateCommandContext(CommandId.ImportQuickBooks)));
        }

        public void CleanUpGlobalObjects()
        {
            // Passed as a method group with no command context, because releasing the global
            // instances does not work on a workbook.
            ApplicationEntryPoint.Invoke(global::Galdalin.TrialBalance.Commands.Internal.InternalCommand.ReleaseGlobalInstances);
        }

        public bool IsWorkpaperFrozen()
        {
            // Returns false if the context or the query throws, so a failure reads as "not
            // frozen". The other Is* and Has* queries below follow the same rule and treat failure
            // as false.
            return ApplicationEntryPoint.Invoke(() => EngagementDataQueryExcel.IsWorkpaperFrozen(CreateCommandContext(CommandId.None)), false);
        }

        public bool IsCurrentEditor()
        {
            return ApplicationEntryPoint.Invoke(() => EngagementDataQueryExcel.IsCurrentEditor(CreateCommandContext(CommandId.None)), false);
        }

        public bool IsBinderFinalized()
        {
            return ApplicationEntryPoint.Invoke(() => EngagementDataQueryExcel.IsBinderFinalized(CreateCommandContext(CommandId.None)), false);
        }

        public bool IsTbInBinder()
        {
            return ApplicationEntryPoint.Invoke(() => EngagementDataQueryExcel.IsTbInBinder(CreateCommandContext(CommandId.None)), false);
        }

        public bool IsWorkpaperLock()
        {
            return ApplicationEntryPoint.Invoke(() => EngagementDataQueryExcel.IsWorkpaperLock(CreateCommandContext(CommandId.None)), false);
        }

        public bool IsWorkpaperContainConflict()
        {
            return ApplicationEntryPoint.Invoke(() => EngagementDataQueryExcel.IsWorkpaperContainConflict(CreateCommandContext(CommandId.None)), false);
        }

        public bool IsPublishedDocument()
        {
            return ApplicationEntryPoint.Invoke(() => EngagementDataQueryExcel.IsPublishedDocument(CreateCommandContext(CommandId.None)), false);
        }

        public bool IsWorkpaperInTrash()
        {
            return ApplicationEntryPoint.Invoke(() => EngagementDataQueryExcel.IsWorkpaperInTrash(CreateCommandContext(CommandId.None)), false);
        }

        public bool IsRestrictedRightFreeze()
        {
            // Uses the same false-on-failure default, so a failed check reports the right as
            // absent.
            return ApplicationEntryPoint.Invoke(() => EngagementDataQueryExcel.IsRestrictedRightFreeze(CreateCommandContext(CommandId.None)), false);
        }

        public bool IsRestrictedRightUnFreeze()
        {
            return ApplicationEntryPoint.Invoke(() => EngagementDataQueryExcel.IsRestrictedRightUnFreeze(CreateCommandContext(CommandId.None)), false);
        }

        public bool HasFensatiaLicense()
        {
            // If the check throws, the result is false, so callers see no licence.
            return ApplicationEntryPoint.Invoke(() => EngagementDataQueryExcel.HasFensatiaLicense(CreateCommandContext(CommandId.None)), false);
        }

        public int GetWorkBookType()
        {
            // Converts the workpaper type enum to its numeric value for VBA. It returns 0 if
            // creating the context or reading the type throws.
            return ApplicationEntryPoint.Invoke(() => (int)CreateCommandContext(CommandId.None).Workpaper.WorkpaperType, 0);
        }

        public bool IsConsolidateTbInBinder()
        {
            // Uses TrialBalanceDataQuery rather than EngagementDataQueryExcel, but keeps the same
            // false fallback.
            return ApplicationEntryPoint.Invoke(() => TrialBalanceDataQuery.IsConsolidateTbInBinder(CreateCommandContext(CommandId.None)), false);
        }
    }
}
