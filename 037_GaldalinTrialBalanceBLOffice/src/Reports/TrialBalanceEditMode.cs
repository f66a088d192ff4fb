/*
 * Runs a trial-balance edit mode inside an Excel workpaper. Run turns the mode on or off through a
 * shared live-edit manager, sets the toolbar buttons, and shades the editable data columns. The
 * "bTBEditMode" workbook property records the mode. HandleEdit handles a sheet change in two
 * passes. First it checks the mode and every changed area, undoing the change and rethrowing on
 * any failure. Then it sends one update request per changed row to the request sink. Editability
 * is decided by cell shading: ValidateEditRange accepts only cells whose colour index ColorCells
 * set.
 */
using System;
using System.Linq;
using System.Globalization;
using System.Windows.Forms;

using OfficeCore = Microsoft.Office.Core;
using Microsoft.Office.Interop.Excel;

using EntityGuid = Galdalin.CommonLibrary.Infrastructure.EntityGuid;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Office;
using Galdalin.CommonLibrary.Office.Excel;
using static Galdalin.TrialBalance.Infrastructure.GlobalEnums;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.BL.Requests;
using Galdalin.TrialBalance.BL.Enums;
using Galdalin.TrialBalance.BL.TBTaxLink;
using Galdalin.TrialBalance.DAL;

namespace Galdalin.TrialBalance.BL.Office.Reports {
    public class TrialBalanceEditMode {
        /// <summary>
        /// Created on first use and then reused by every later call, so whatever Initialize sets up
        /// stays in place between Run calls.
        /// </summary>
        private static TBLiveEditMgr _liveEditorMgr;
        private static TBLiveEditMgr LiveEditorMgr {
            get {
                if (_liveEditorMgr == null)
                    _liveEditorMgr = new TBLiveEditMgr();
                return _liveEditorMgr;
            }
        }

        /// <summary>
        /// Handle TB Edit Mode on or off.
        /// </summary>
        /// <param name="commandContext">commmand context</param>
        /// <param name="on"> trial balance edit mode on or not </param>
        public static void Run(ICommandContextExcel commandContext, bool on) {
            // Outside a workpaper nothing changes, not even the toolbar.
            if (!commandContext.IsWorkpaper)
                return;

            if (!on) {
                // Turning off only unloads the shared edit mode; no sync check or initialization
                // is needed.
                LiveEditorMgr.ProcessUnloadShareTbEditMode((string)(EntityGuid)commandContext.BinderGuid, (string)(EntityGuid)commandContext.WorkpaperGuid);
            } else {
                // While the binder is syncing for this process, turning on is refused silently:
                // the buttons, shading and flag all stay as they were.
                if (TBStateMgr.IsBinderSyncing((string)(EntityGuid)commandContext.BinderGuid, TBProcess.EngagementToolsLoad))
                    return;

                // Initialize must come before ProcessLoadShareTbEditMode. If the load reports
                // failure, Run stops before touching the buttons or shading.
                LiveEditorMgr.Initialize((string)(EntityGuid)commandContext.BinderGuid, (string)(EntityGuid)commandContext.WorkpaperGuid);
                if (!LiveEditorMgr.ProcessLoadShareTbEditMode((string)(EntityGuid)commandContext.BinderGuid, (string)(EntityGuid)commandContext.WorkpaperGuid))
                    return;
            }

            // Resolve async issue on toggle button status
            SetToolbarButton(commandContext.ExcelApp, on);

            // Recolouring runs only when the stored flag differs from the requested state, so a
            // repeated request leaves the cells alone. The buttons above are still set, so they
            // match the request even then.
            if (InteropCDPHelper.GetCdpAsBool(commandContext.Workbook, "bTBEditMode") != on) {
                // Screen updating is scoped for the recolouring only, since that loop touches up
                // to 251 columns.
                using (new ScopeExcelScreenUpdating(commandContext.ExcelApp)) {
                    ColorCells(commandContext, on);
                }
                // The flag is stored only after recolouring. HandleEdit's ValidateEdit reads this
                // flag.
                InteropCDPHelper.SetCdp(commandContext.Workbook, "bTBEditMode", on);
            }
        }

        /// <summary>
        /// Set Toolbar Button State
        /// </summary>
        private static void SetToolbarButton(Microsoft.Office.Interop.Excel._Application excelApp, bool on) {
            // The same down or up state goes to two places: the button on the engagement tools
            // command bar and the entry in the Engagement popup of the worksheet menu bar.
            excelApp.GetCommandBarSafely(Localizer.MenuItem.EngagementToolsCommandBar).SetCommandBarButtonStateSafely(Localizer.MenuItem.TbEditMode, on ? OfficeCore.MsoButtonState.msoButtonDown : OfficeCore.MsoButtonState.msoButtonUp);
            (excelApp.GetCommandBarSafely("Worksheet Menu Bar").GetCommandBarControlSafely(Localizer.MenuItem.Engagement) as OfficeCore.CommandBarPopup).SetCommandBarButtonStateSafely(Localizer.MenuItem.TbEditMode, on ? OfficeCore.MsoButtonState.msoButtonDown : OfficeCore.MsoButtonState.msoButtonUp);
        }

        private static void ColorCells(ICommandContextExcel commandContext, Boolean turnTbEditModeOn) {
            // A result of -1 means no end marker was found, so no column is recoloured.
            Int32 lastDataRow = LastDataRow(commandContext.ExcelApp);
            if (lastDataRow > 0) {
                // The trial balance is fetched once and reused for every column test.
                var trialBalance = commandContext.Binder.GetTrialBalance(commandContext.WorkpaperGuid);
                // Columns 5 through 255 are scanned. Each column is judged by the id text in its
                // header-id row, and a blank header gives an empty id.
                for (int i = 5; i <= 255; i++) {
                    Range columnIdString = commandContext.ExcelApp.Cells[TrialBalanceWorkbook.RowColumnHeaderId, i];
                    string columnId = columnIdString == null || columnIdString.Value2 == null ? string.Empty : columnIdString.Value2.ToString();

                    // The shaded band runs from the first data row to lastDataRow in this column.
                    // These cells are on the application's active sheet.
                    var interior = ((Range)commandContext.ExcelApp.Range[commandContext.ExcelApp.Cells[TrialBalanceWorkbook.RowDataStart, i], commandContext.ExcelApp.Cells[lastDataRow, i]]).Interior;

                    // When turning off, the condition is always false, so every scanned column is
                    // cleared to no colour.
                    if (CanEditColumnInTbEditMode(trialBalance, columnId)
                        && turnTbEditModeOn) {
                        // Index 34 is the same value ValidateEditRange requires, so a cell is
                        // editable only if this line shaded it.
                        interior.SetColorIndexSafely(34);
                    }
                    else {
                        interior.SetColorIndexSafely(Constants.xlNone);
                    }
                }
            }
        }

        private static Int32 LastDataRow(Microsoft.Office.Interop.Excel._Application excelApplication) {
            Int32 returnValue;
            // Searches column 1 for a cell whose formula text is exactly -4, with case-sensitive
            // matching off. The row before the match is taken as the last data row. For example, a
            // match in row 120 gives 119.
            Range lastApplicationRow = excelApplication.Columns[1].Find(-4, Type.Missing, (int)XlFindLookIn.xlFormulas, (int)XlLookAt.xlWhole, (int)XlSearchOrder.xlByColumns, XlSearchDirection.xlNext, false, Type.Missing, Type.Missing);
            if (lastApplicationRow != null) {
                returnValue = lastApplicationRow.Row - 1;
            }
            else {
                // When there is no match, -1 is returned. ColorCells treats any value not above
                // zero as "no data".
                returnValue = -1;
            }

            return returnValue;
        }
       
        private static Boolean CanEditColumnInTbEditMode(ITrialBalanceEntity trialBalance, String columnId) {
            // The Account and Description columns are matched here in any letter case. They are
            // editable only in a trial balance that is not consolidated. Otherwise they fall
            // through to the column lookup below.
            if (columnId.ToUpper() == "ACCOUNT" || columnId.ToUpper() == "DESCRIPTION") {
                if (!trialBalance.IsConsolidated) {
                    return true;
                }
            }
            // A header id that matches no column, including an empty one, makes the column not
            // editable.
            var column = trialBalance.Columns.FirstOrDefault(c => c.Id.ToString() == columnId);
            if (column == null) {
                return false;
            }
            switch (column.BalanceType.Category) {
                case BalanceTypeCategory.Unknown:
                case BalanceTypeCategory.AnyEndingBalance:
                    return false;
                case BalanceTypeCategory.WPRef:
                    return true;
                case BalanceTypeCategory.Balance:
                    // Calculated balances are never editable. In a consolidated trial balance,
                    // column Id 1 is also locked: Id 1 gives false, Id 2 gives true.
                    if (!column.IsCalculated) {
                        if (trialBalance.IsConsolidated) {
                            return column.Id != 1;
                        }
                        return true;
                    }
                    return false;
                case BalanceTypeCategory.PriorPeriod:
                    // A prior-period column is editable only when it has prior-period details with
                    // a number above zero. For example, PriorPeriodNo 0 gives false and 1 gives
                    // true.
                    if (column.PriorPeriod != null) {
                        return column.PriorPeriod.PriorPeriodNo > 0;
                    }
                    return false;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Process the WorkbookSheetChange event for "Trial Balance Edit Mode"
        /// </summary>
        public static void HandleEdit(ICommandContextExcel commandContext, Range target) {
            // Edits on sheets that are not the trial balance are ignored.
            if (commandContext.Workpaper.IsTrialBalance) {
                // All checks finish before any request is sent. If any check throws, the change
                // has already been undone and no update goes out.
                ValidateEdit(commandContext);

                foreach (Range editedRange in target.Areas) {
                    ValidateEditRange(commandContext, editedRange);
                }
                using (var context = Context.Instance) {
                    var trialBalance = commandContext.Binder.GetTrialBalance(commandContext.WorkpaperGuid);
                    foreach (Range editedRange in target.Areas) {
                        // Each area is treated as one column: its first. The rows are walked, but
                        // other columns in the area are not read separately.
                        string columnId = commandContext.Sheet.Cells[TrialBalanceWorkbook.RowColumnHeaderId, editedRange.Column].Value2.ToString();
                        var column = trialBalance.Columns.FirstOrDefault(c => c.Id.ToString() == columnId);

                        for (int i = editedRange.Row; i < editedRange.Row + editedRange.Rows.Count; i++) {
                            // Only rows whose column 3 holds "G3" produce requests; other rows are
                            // skipped. Here the value is read with ToString and no null check.
                            if (commandContext.Sheet.Cells[i, 3].Value2.ToString() == "G3") {
                                string accountIdString = commandContext.Sheet.Cells[i, 1].Value2.ToString();

                                // handle Account changes
                                if (columnId == "Account" || columnId == "Description") {
                                    // The request sends both the number (column 5) and the
                                    // description (column 6) read back from the sheet. Editing
                                    // either one therefore resends both.
                                    var accountUpdateCommand = new AccountUpdateRequest();
                                    accountUpdateCommand.TrialBalanceGuid = trialBalance.TrialBalanceGuid;

                                    accountUpdateCommand.AccountId = Int32.Parse(accountIdString);
                                    accountUpdateCommand.Number = (commandContext.Sheet.Cells[i, 5] as Range).Value2.ToString();
                                    accountUpdateCommand.Description = (commandContext.Sheet.Cells[i, 6] as Range).Value2.ToString();
                                    
                                    context.RequestSink.Handle(accountUpdateCommand);
                                }

                                if (column != null) {
                                    Range previousValueRange = commandContext.Sheet.Cells[i, editedRange.Column];
                                    // Despite its name, this is the cell's value after the edit,
                                    // as text, or empty when blank. It becomes the note or the new
                                    // balance.
                                    string previousValue = previousValueRange == null || previousValueRange.Value2 == null ? string.Empty : previousValueRange.Value2.ToString();
                                    switch (column.BalanceType.Category) {
                                        case BalanceTypeCategory.WPRef:
                                            var wpRefRequest = new WpRefAddUpdateorDeleteRequest() {
                                                TrialBalanceGuid = trialBalance.TrialBalanceGuid,
                                                AccountId = Int32.Parse(accountIdString),
                                                ColumnId = Int16.Parse(columnId),
                                                Note = previousValue
                                            };
                                            context.RequestSink.Handle(wpRefRequest);
                                            break;
                                        case BalanceTypeCategory.Balance:
                                        case BalanceTypeCategory.PriorPeriod:
                                            // Action Code: UpdateBalance
                                            // Check TB Quick Link Status
                                            var tbQuickLinkUpdate = new TBQuickLinkUpdate();
                                            tbQuickLinkUpdate.LoadQuickUpdateInfo(commandContext.BinderGuid, commandContext.WorkpaperGuid);
                                            // A Stop result undoes the change and returns at once,
                                            // skipping the remaining rows and areas. Requests
                                            // already handled for earlier rows in this call stay
                                            // sent.
                                            if (tbQuickLinkUpdate.CheckCriteria() == EnumMessageResult.Stop) {
                                                UndoEdit(commandContext);
                                                return;
                                            }

                                            var balanceUpdateCommand = new BalanceUpdateRequest() {
                                                TrialBalanceGuid = trialBalance.TrialBalanceGuid,
                                                AccountId = Int32.Parse(accountIdString),
                                                ColumnId = Int16.Parse(columnId),
                                                Balance = Decimal.Parse(previousValue)
                                            };
                                            
                                            context.RequestSink.Handle(balanceUpdateCommand);
                                            break;
                                        default:
                                            break;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Revert Edited Cells
        /// </summary>
        private static void UndoEdit(ICommandContextExcel commandContext) {
            using (new ScopeExcelEnableEvents(commandContext.ExcelApp)) {
                // Application.Undo reverts the user's last change in Excel. It runs inside the
                // events scope.
                commandContext.ExcelApp.Undo();
            }
        }

        /// <summary>
        /// Validate Edit Mode
        /// </summary>
        private static void ValidateEdit(ICommandContextExcel commandContext) {
            // Any exception here, including one from reading the property, undoes the edit before
            // it is rethrown to the caller.
            try {
                if (!InteropCDPHelper.GetCdpAsBool(commandContext.Workbook, "bTBEditMode")) {
                    // 'Trial Balance Edit Mode is turned off.  Turn it on before making any changes.
                    throw new ErrorMessageException(MessageId.TBEditModeOff);
                }
            }
            catch (Exception) {
                UndoEdit(commandContext);
                throw;
            }
        }

        /// <summary>
        /// Validate the edition.
        /// </summary>
        private static void ValidateEditRange(ICommandContextExcel commandContext, Range editedRange) {
            try {
                // Only the area's first row is tested against rows 11 and 12.
                if (editedRange.Row == 11 || editedRange.Row == 12) {
                    throw new ErrorMessageException(MessageId.NotModifyTotalRow);
                }

                // Clearing a whole multi-cell area is refused. Clearing a single cell passes this
                // test, and the Account and Description checks below then catch an empty value.
                if (editedRange.Cells.Count > 1 && ExcelGlobalFunctions.IsTargetCellsEmpty(editedRange))
                    throw new ErrorMessageException(MessageId.CannotClearCells);

                var trialBalance = commandContext.Binder.GetTrialBalance(commandContext.WorkpaperGuid);
                string columnId = commandContext.Sheet.Cells[TrialBalanceWorkbook.RowColumnHeaderId, editedRange.Column].Value2.ToString();
                var column = trialBalance.Columns.FirstOrDefault(c => c.Id.ToString() == columnId);
                for (int i = editedRange.Row; i < editedRange.Row + editedRange.Rows.Count; i++) {
                    // A cell without the colour index 34 that ColorCells applies is rejected with
                    // the edit-mode-off message. This also covers columns that are not editable
                    // while the mode is on.
                    if (commandContext.Sheet.Cells[i, editedRange.Column].Interior.ColorIndex != 34) {
                        // 'Trial Balance Edit Mode is turned off.  Turn it on before making any changes.
                        throw new ErrorMessageException(MessageId.TBEditModeOff);
                    }

                    Range editedRangeValue = commandContext.Sheet.Cells[i, editedRange.Column];
                    string editedValue = editedRangeValue == null || editedRangeValue.Value2 == null ? string.Empty : editedRangeValue.Value2.ToString();

                    if (columnId == "Account") {
                        if (string.IsNullOrEmpty(editedValue)) {
                            // Account is required
                            throw new ErrorMessageException(MessageId.WP858Must_Not_Be_Empty);
                        }
                        if (InvalidCharacters.IsInvalidAccountNumber(editedValue) != 0) {
                            // The account number is invalid.
                            throw new ErrorMessageException(MessageId.InvalidCharacters);
                        }
                        // Checked after the character test, so a long value with bad characters
                        // reports the character error first.
                        if (editedValue.Length > 64) {
                            // The account number entered was too long.
                            throw new ErrorMessageException(MessageId.ACCOUNT_NO_TOO_LONG);
                        }
                        int accountId = int.Parse(commandContext.Sheet.Cells[i, 1].Value2.ToString());
                        // The account in this row is excluded by its id, so keeping the number
                        // unchanged passes. For example, row id 7 with "1000" conflicts only if
                        // some other account, such as id 9, already has "1000".
                        if (trialBalance.Accounts.Any(a => a.AccountCharNo == editedValue && a.AccountIntId != accountId)) {
                            //There is already an account with that number.  Enter another account number.
                            throw new ErrorMessageException(MessageId.DuplicateAccountNumber);
                        }
                    }
                    if (columnId == "Description") {
                        if (string.IsNullOrEmpty(editedValue)) {
                            // Description is required
                            throw new ErrorMessageException(MessageId.WP858Must_Not_Be_Empty);
                        }
                        if (InvalidCharacters.IsInvalidAccountDescription(editedValue) != 0) {
                            // The account description is invalid.
                            throw new ErrorMessageException(MessageId.InvalidCharacters);
                        }
                    }
                    // This test runs for every column, after the Account and Description checks.
                    if (commandContext.Sheet.Cells[i, 3].Value2.ToString() == "G4") {
                        //'This account is inactive because it is a consolidated account.
                        throw new ErrorMessageException(MessageId.TBUpdateConsolidatedRowNotAllowed);
                    }
                    if (column != null) {
                        switch (column.BalanceType.Category) {
                            case BalanceTypeCategory.WPRef:
                                // A reference longer than 8 characters is refused, and an empty
                                // reference is allowed.
                                if ((!string.IsNullOrEmpty(editedValue) && editedValue.Length > 8)) {
                                    // The reference text entered was too long.
                                    throw new ErrorMessageException(MessageId.REFERENCE_TEXT_TOO_LONG);
                                }
                                break;
                            case BalanceTypeCategory.Unknown:
                            case BalanceTypeCategory.AnyEndingBalance:
                                throw new ErrorMessageException(MessageId.ThisAccountIsInactiveBecauseItIsBeingOverridden);
                            case BalanceTypeCategory.Balance:
                            case BalanceTypeCategory.PriorPeriod:
                                decimal actualValue;
                                // Any number style is accepted, parsed with the current culture's
                                // number format.
                                if (!decimal.TryParse(editedValue, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.CurrentCulture.NumberFormat, out actualValue)) {
                                    //'This value is not a number; please try again
                                    throw new ErrorMessageException(MessageId.NotANumber);
                                }
                                // The upper and lower limits share the same magnitude and differ
                                // only in the sign flag. The error message shows the positive
                                // limit formatted in the current culture.
                                if (actualValue > new decimal(276447231, 23283, 0, false, 2) || actualValue < new decimal(276447231, 23283, 0, true, 2)) {
                                    //Either the number is too big or is too small
                                    throw new ErrorMessageException(ErrorHandler.GetMessage(MessageId.InvalidTBNumberFormat, new decimal(276447231, 23283, 0, false, 2).ToString(CultureInfo.CurrentCulture), true));
                                }
                                break;
                            default:
                                break;
                        }
                    }

                }
            }
            catch (Exception) {
                // Every failure, including a parse or null-reference exception from reading cells,
                // undoes the whole edit and is rethrown to HandleEdit's caller.
                UndoEdit(commandContext);
                throw;
            }
        }
    }
}
