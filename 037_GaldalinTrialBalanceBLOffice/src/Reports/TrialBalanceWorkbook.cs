/*
 * Refreshes a trial balance Excel workbook from binder data. The static entry points run the
 * refresh under the state manager and inside a workbook protection scope. They send ordinary
 * sheets through an instance's Refresh and enhanced fund sheets through a late-bound engine call.
 * On an instance, PreRefresh loads the trial balance, view and grouping list into fields and syncs
 * custom document properties with the display flags. It then ensures the expected sheet set
 * exists, and RefreshSheet dispatches each sheet to its builder by position. Progress is
 * accumulated in the float percent fields and pushed to the bar in whole-percent steps.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Office.Excel;
using Galdalin.CommonLibrary.PostSharp;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.BL.Enums;
using Galdalin.TrialBalance.BL.Office.Helpers;
using Galdalin.TrialBalance.BL.Office.Excel;
using Galdalin.TrialBalance.BL.Requests;
using Galdalin.TrialBalance.Data;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.Infrastructure.Interfaces;
using Excel = Microsoft.Office.Interop.Excel;
using Galdalin.TrialBalance.Infrastructure.PostSharp;

namespace Galdalin.TrialBalance.BL.Office.Reports
{
    public partial class TrialBalanceWorkbook
    {
        /// <summary>
        /// 1-based Excel column indexes; balance columns begin at column 7 and run rightward up to
        /// the tracked last data column.
        /// </summary>
        public const int ColumnDataRowId = 1;
        public const int ColumnType = 3;
        public const int ColumnIndex = 5;
        public const int ColumnDescription = 6;
        public const int ColumnBalanceDataStart = 7;

        /// <summary>
        /// The header block occupies rows 1 to 4.
        /// </summary>
        public const int RowHeaderClient = 1;
        public const int RowHeaderEngagement = 2;
        public const int RowHeaderPeriodEnding = 3;
        public const int RowHeaderTrialBalance = 4;

        /// <summary>
        /// Column headers take three rows (id, caption, date), and data begins in row 13, directly
        /// below the date row.
        /// </summary>
        public const int RowColumnHeaderId = 10;
        public const int RowColumnHeaderCaption = 11;
        public const int RowColumnHeaderDate = 12;

        public const int RowDataStart = 13;

        private const int HeaderTotalNetIncomeInteriorColor = 11;
        private const int HeaderTotalNetIncomeFontColor = 2;

        /// <summary>
        /// "@" is Excel's Text number format, so cells formatted with it keep values as entered
        /// instead of converting them.
        /// </summary>
        private const string TextFormat = "@";

        protected readonly Func<IProgressBar> ProgressBarFactory;

        private string _dateFormatShort;
        private IGroupingListEntity _groupingList;
        private bool _hideEmptyAccounts;
        private bool _hideEmptyGroups;
        private bool _hideHeader;
        private bool _hideNetIncome;
        private int _lastDataColumn;
        private int _lastDataRow;
        /// <summary>
        /// Last whole percent sent to the bar, so that UpdateBar is called only when the integer
        /// part rises.
        /// </summary>
        private int _lastProgressBarPercent;
        private IProgressBar _progressBar;
        /// <summary>
        /// Held as a float so small fractional increments still add up over many rows.
        /// </summary>
        private float _progressBarPercent;
        private float _progressBarPercentPerSheet;
        private bool _showJeDetails;
        private ITrialBalanceEntity _trialBalance;
        private ITbviewEntity _view;

        private List<List<object>> _dataValues;

        public TrialBalanceWorkbook(Func<IProgressBar> progressBarFactory)
        {
            this.ProgressBarFactory = progressBarFactory;
        }

        [Galdalin.TrialBalance.Infrastructure.PostSharp.PerformanceTimer]
        public static void RunRefreshWithStateMgr(ICommandContextExcel commandContext, bool refreshAllSheets)
        {
            // The whole refresh runs as a Refresh process for this binder at the Excel location;
            // the lambda is the work the state manager executes.
            TBStateMgr.Run(commandContext.BinderGuid, TBLocation.Excel, TBProcess.Refresh,
                () =>
                {
                    RunRefresh(commandContext, refreshAllSheets);
                });
        }

        [ExcelErrorMessage]
        public static void RunRefresh(ICommandContextExcel commandContext, bool refreshAllSheets)
        {
            ExcelGlobalFunctions.SetRemovePersonallInformation(commandContext);

            ITrialBalanceEntity trialBalance = commandContext.Binder.GetTrialBalance(commandContext.WorkpaperGuid);
            // Fund trial balances pass a null password to the protection scope and others pass
            // "NoSystem"; the scope spans both the standard and the enhanced paths.
            using (ScopeExcelWorkbookProtection scopeProtect = new ScopeExcelWorkbookProtection(commandContext.Workbook, trialBalance.IsFund ? null : "NoSystem"))
            {
                // The standard refresh is skipped only when a fund sheet is active and a
                // single-sheet refresh was asked for; for example, an active fund sheet with
                // refreshAllSheets false goes only to the enhanced path, and only if the workpaper
                // is an enhanced report.
                if (!commandContext.IsActiveSheetFund || refreshAllSheets)
                {
                    // A fresh instance per run, so no field state carries over between refreshes.
                    TrialBalanceWorkbook trialBalanceWorkbook = new TrialBalanceWorkbook(() => { return DelegateInstances.ProgressBarFactory(); });
                    trialBalanceWorkbook.Refresh(commandContext, refreshAllSheets);
                }

                if (commandContext.IsEnhancedReport && (commandContext.IsActiveSheetFund || refreshAllSheets))
                {

                    // Perfom enhanced report refresh

                    ITbviewEntity tbViewEntity = trialBalance.Tbviews.FirstOrDefault(v => v.Id == ExcelCommandBarHelper.ViewId) ??
                                                 (from v in trialBalance.Tbviews orderby v.Id select v).First();

                    // The view and grouping list fall back to the lowest Id when the selected id
                    // is absent; unlike PreRefresh, First throws InvalidOperationException if the
                    // collection is empty.
                    IGroupingListEntity groupingListEntity =
                        trialBalance.GroupingLists.FirstOrDefault(
                            gl => gl.Id == ExcelCommandBarHelper.GroupingListId) ??
                        (from gl in trialBalance.GroupingLists orderby gl.Id select gl).First();

                    // The property names are suffixed with the sheet name, so each sheet records
                    // its own view, grouping list and refresh timestamp.
                    InteropCDPHelper.SetCdp(commandContext.Workbook, "TbView:" + commandContext.Sheet.Name, tbViewEntity.Id.ToString());
                    InteropCDPHelper.SetCdp(commandContext.Workbook, "Group:" + commandContext.Sheet.Name, groupingListEntity.Id.ToString());
                    InteropCDPHelper.SetCdp(commandContext.Workbook, "LastRefreshTimeStamp:" + commandContext.Sheet.Name, trialBalance.LastUpdateDtTm.ToString());

                    RefreshFundSheets(commandContext, refreshAllSheets);
                }
            }
        }

        [ExcelErrorMessage]
        public static void RefreshFundSheets(ICommandContextExcel commandContext, bool refreshAllSheets)
        {
            // If no engine object results, the method does nothing.
            EnhancedReportHelper.CreateEnhancedReportEngineObject(commandContext);

            if (EnhancedReportHelper.EnhancedReportEngineObject != null)
            {
                // Reflection call by method name; the argument order must match the engine's
                // RefreshWorkpaper: binder and workpaper guids converted to strings via
                // EntityGuid, user logon guid, view id, grouping list id, then the all-sheets
                // flag.
                EnhancedReportHelper.EnhancedReportEngineObject.GetType().InvokeMember("RefreshWorkpaper", BindingFlags.InvokeMethod, null, EnhancedReportHelper.EnhancedReportEngineObject, new object[] { (string)(Galdalin.CommonLibrary.Infrastructure.EntityGuid)commandContext.BinderGuid, (string)(Galdalin.CommonLibrary.Infrastructure.EntityGuid)commandContext.WorkpaperGuid, CurrentUserEntity.LogonLfrGuid, ExcelCommandBarHelper.ViewId, ExcelCommandBarHelper.GroupingListId, refreshAllSheets });
            }
        }

        /// <summary>
        /// Adds the increment, caps the total at 100 and updates the bar only on a new whole
        /// number. Example: at 10.4 with last 10, +0.3 gives 10.7, so no update; +0.8 from there
        /// gives 11.5, so the bar shows 11.
        /// </summary>
        private void UpdateProgress(float increment)
        {
            _progressBarPercent += increment;
            _progressBarPercent = _progressBarPercent < 100 ? _progressBarPercent : 100;
            if ((int)_progressBarPercent > _lastProgressBarPercent)
            {
                _progressBar.UpdateBar((int)_progressBarPercent);
                _lastProgressBarPercent = (int)_progressBarPercent;
            }
        }

        private bool PreRefresh(ICommandContextExcel commandContext)
        {
            _trialBalance = commandContext.Binder.GetTrialBalance(commandContext.WorkpaperGuid);
            // FirstOrDefault here leaves _view or _groupingList null when the collection is empty,
            // and the SetCdp calls below then dereference it.
            _view = _trialBalance.Tbviews.FirstOrDefault(v => v.Id == ExcelCommandBarHelper.ViewId) ??
                     (from v in _trialBalance.Tbviews orderby v.Id select v).FirstOrDefault();
            _groupingList = _trialBalance.GroupingLists.FirstOrDefault(gl => gl.Id == ExcelCommandBarHelper.GroupingListId) ??
                           (from gl in _trialBalance.GroupingLists orderby gl.Id select gl).FirstOrDefault();

            // Must come after _view is assigned, because the deletion reads _view's columns and
            // id.
            DeleteBeginningBalanceFromViewIfItShouldntBeThere(commandContext);

            _trialBalance.AccountBalances.SetDirty();
            InteropCDPHelper.SetCdp(commandContext.Workbook, "LastRefreshTimeStamp:" + commandContext.Sheet.Name, _trialBalance.LastUpdateDtTm.ToString());
            InteropCDPHelper.SetCdp(commandContext.Workbook, "TbView:" + commandContext.Sheet.Name, _view.Id.ToString());
            InteropCDPHelper.SetCdp(commandContext.Workbook, "Group:" + commandContext.Sheet.Name, _groupingList.Id.ToString());
            // Defaults are written only when absent, so settings already stored in the workbook
            // survive a refresh; the reads below then pick up either value.
            InteropCDPHelper.SetCdpIfNotExist(commandContext.Workbook, "bShowJEDetails", true);
            InteropCDPHelper.SetCdpIfNotExist(commandContext.Workbook, "Workpaper Type", "AOTB");
            InteropCDPHelper.SetCdpIfNotExist(commandContext.Workbook, "bHideEmptyGroups", true);
            InteropCDPHelper.SetCdpIfNotExist(commandContext.Workbook, "bHideEmptyAccounts", false);
            InteropCDPHelper.SetCdpIfNotExist(commandContext.Workbook, "bPrintASBlackWhite", false);

            _hideEmptyAccounts = InteropCDPHelper.GetCdpAsBool(commandContext.Workbook, "bHideEmptyAccounts", false);
            _hideEmptyGroups = InteropCDPHelper.GetCdpAsBool(commandContext.Workbook, "bHideEmptyGroups", false);
            _showJeDetails = InteropCDPHelper.GetCdpAsBool(commandContext.Workbook, "bShowJEDetails", true);
            // bHideHeader and bHideNI get no default written, so the fallback false applies until
            // something else sets them.
            _hideHeader = InteropCDPHelper.GetCdpAsBool(commandContext.Workbook, "bHideHeader", false);
            _hideNetIncome = InteropCDPHelper.GetCdpAsBool(commandContext.Workbook, "bHideNI", false);

            // For French Canada the short date pattern swaps d for j and y for a, e.g.
            // "yyyy-MM-dd" becomes "aaaa-MM-jj".
            _dateFormatShort = Localizer.IsFrenchCanada
                                ? Localizer.DateFormatShort.Replace('d', 'j').Replace('y', 'a')
                                : Localizer.DateFormatShort;

            // True when any sheet was added or deleted.
            return CheckSheets(commandContext);
        }

        [Galdalin.TrialBalance.BL.Office.Excel.ExcelErrorMessage]
        internal void DeleteBeginningBalanceFromViewIfItShouldntBeThere(ICommandContextExcel commandContext)
        {
            // Applies only to trial balances that are neither write-up nor consolidated; each view
            // column whose balance type int id is 1 or 2 gets a delete request through one
            // context.
            if (!_trialBalance.IsWriteUp && !_trialBalance.IsConsolidated)
            {
                using (IContext context = Context.Instance)
                {
                    foreach (var viewColumn in _view.ViewColumns.Where(vc => vc.Column.BalanceType.BalanceTypeIntId == 1 || vc.Column.BalanceType.BalanceTypeIntId == 2))
                    {
                        ViewColumnDeleteRequest deleteRequest = new ViewColumnDeleteRequest
                        {
                            BinderGuid = commandContext.BinderGuid,
                            WorkpaperGuid = commandContext.WorkpaperGuid,
                            TbviewIntId = _view.Id,
                            Id = viewColumn.Column.Id
                        };
                        context.RequestSink.Handle(deleteRequest);
                    }
                }
            }
        }

        private bool CheckSheets(ICommandContextExcel commandContext)
        {
            var sheetChanges = false;

            // Fund trial balances expect every TrialBalanceSheet value; others expect only values
            // ordered before FundName1.
            var expectedSheets = Enum.GetValues(typeof(TrialBalanceSheet)).Cast<TrialBalanceSheet>().Where(tbs => _trialBalance.IsFund || tbs < TrialBalanceSheet.FundName1).ToList();

            // Create the sheets
            foreach (var tbSheet in expectedSheets)
            {
                var sheetName = Galdalin.CommonLibrary.Enums.Enum<TrialBalanceSheet>.StringCode(tbSheet);
                // A sheet is added only when no worksheet has its code name. It is inserted before
                // the sheet at the position equal to its enum value when the workbook has that
                // many sheets; otherwise it gets Excel's default placement.
                if (commandContext.Workbook.Sheets.OfType<Microsoft.Office.Interop.Excel._Worksheet>().All(s => s.Name != sheetName))
                {
                    Microsoft.Office.Interop.Excel._Worksheet sheet = commandContext.Workbook.Sheets.Count >= (int)tbSheet
                                                ? commandContext.Workbook.Sheets.Add(commandContext.Workbook.Sheets[(int)tbSheet])
                                                : commandContext.Workbook.Sheets.Add(Type.Missing, Type.Missing, Type.Missing, Type.Missing);

                    sheet.Name = sheetName;
                    sheetChanges = true;
                }
            }

            // Remove unexpected sheets, keeping RefreshTrash
            foreach (var sheet in commandContext.Workbook.Sheets.OfType<Microsoft.Office.Interop.Excel._Worksheet>().ToList().Where(s => expectedSheets.Select(Galdalin.CommonLibrary.Enums.Enum<TrialBalanceSheet>.StringCode).All(name => s.Name != name && s.Name != "RefreshTrash")))
            {
                // Every worksheet whose name is neither an expected code name nor "RefreshTrash"
                // is deleted; the ToList snapshot keeps the loop from enumerating Sheets while it
                // changes.
                sheet.Delete();
                sheetChanges = true;
            }
            return sheetChanges;
        }

        private void RefreshSheet(ICommandContextExcel commandContext, Microsoft.Office.Interop.Excel._Worksheet sheet)
        {
            // Both scopes are disposed after the sheet is built, which ends the protection scope
            // and restores the page-break display setting.
            using (new ScopeExcelWorksheetProtection(sheet, "NoSystem"))
            using (new ScopeExcelWorksheetDisplayPageBreaks(sheet, false, ScopeStateRestoreBehavior.Restore))
            {
                // Dispatch is by sheet position, not name, so it depends on the ordering
                // CheckSheets sets up; indexes matching no case are left untouched.
                switch (sheet.Index)
                {
                    case (int)TrialBalanceSheet.AccountDetail:
                        RefreshAccountDetailSheet(commandContext, sheet);
                        break;

                    case (int)TrialBalanceSheet.GroupSummary:
                        RefreshGroupSummarySheet(commandContext, sheet);
                        break;

                    case (int)TrialBalanceSheet.SubgroupSummary:
                        RefreshSubgroupSummarySheet(commandContext, sheet);
                        break;
                }
            }
        }
    }
}
