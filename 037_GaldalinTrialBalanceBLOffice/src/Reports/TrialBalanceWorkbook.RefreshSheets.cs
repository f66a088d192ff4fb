/*
 * Rebuilds the trial balance worksheets (account detail, group summary and subgroup summary) from
 * scratch on each refresh. Each sheet method first clears the sheet and resets the shared
 * _dataValues list with RefreshPrepareSheet. It then writes header, column header, row, total and
 * net income values through SetDataValue and applies formatting. SetSheetData comes next, followed
 * by total columns, widths and freeze panes. RefreshDataColumnHeaders sets _lastDataColumn, which
 * RefreshFormatHeader reads, so the data steps must stay ahead of the format steps.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PostSharp.Aspects;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Office;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.BL.Entities.ProductBridges;
using Galdalin.TrialBalance.BL.Enums;
using Galdalin.TrialBalance.BL.Models.Consolidate;
using Galdalin.TrialBalance.DAL;
using Galdalin.TrialBalance.OfficeUtility;

namespace Galdalin.TrialBalance.BL.Office.Reports
{
    using Excel = Microsoft.Office.Interop.Excel;
    public partial class TrialBalanceWorkbook
    {
        #region RefreshSheet

        private void RefreshAccountDetailSheet(ICommandContextExcel commandContext, Microsoft.Office.Interop.Excel._Worksheet sheet)
        {
            RefreshPrepareSheet(sheet);

            // The detail sheet keeps every view column, NetResult included, ordered by Sequence;
            // this order decides the left-to-right placement of balance columns.
            var viewColumns = _view.ViewColumns.OrderBy(vc => vc.Sequence).ToList();

            RefreshDataHeader(sheet, commandContext);
            RefreshDataColumnHeaders(sheet, viewColumns);
            RefreshDataAccounts(sheet, viewColumns);
            RefreshDataTotal();
            RefreshDataNetIncome(sheet, viewColumns);

            RefreshFormatHeader(sheet);
            RefreshFormatColumnHeaders(sheet);
            RefreshFormatData(sheet, viewColumns);
            RefreshFormatTotal(sheet);
            RefreshFormatNetIncome(sheet);

            SetSheetData(sheet);

            RefreshDataTotalColumns(sheet, viewColumns);
            RefreshFormatColumnWidth(sheet, viewColumns);
            RefreshFreezePanes(commandContext, sheet);

            sheet.Outline.SummaryRow = Excel.XlSummaryRow.xlSummaryAbove;
            // Summary rows sit above their detail rows. Level 2 opens the outline to show journal
            // entry detail when _showJeDetails is set, and level 1 collapses it to summary rows.
            sheet.Outline.ShowLevels( _showJeDetails ? 2 : 1);
        }

        private void RefreshGroupSummarySheet(ICommandContextExcel commandContext, Microsoft.Office.Interop.Excel._Worksheet sheet)
        {
                RefreshPrepareSheet(sheet);

                // The summary sheets leave out NetResult columns, so only the remaining balance
                // categories get columns here.
                var viewColumns = _view.ViewColumns.Where(vc => vc.Column.BalanceType.Category != BalanceTypeCategory.NetResult).OrderBy(vc => vc.Sequence).ToList();

                RefreshDataHeader(sheet, commandContext);
                RefreshDataColumnHeaders(sheet, viewColumns);
                RefreshDataGroups(sheet, viewColumns);
                RefreshDataTotal();
                RefreshDataNetIncome(sheet, viewColumns);

                RefreshFormatHeader(sheet);
                RefreshFormatColumnHeaders(sheet);
                RefreshFormatData(sheet, viewColumns);
                RefreshFormatTotal(sheet);
                RefreshFormatNetIncome(sheet);

                SetSheetData(sheet);

                RefreshDataTotalColumns(sheet, viewColumns);
                RefreshFormatColumnWidth(sheet, viewColumns);
                RefreshFreezePanes(commandContext, sheet);
        }

        private void RefreshSubgroupSummarySheet(ICommandContextExcel commandContext, Microsoft.Office.Interop.Excel._Worksheet sheet)
        {
            // Only the first subsidiary's level is checked. When it is Client on a consolidated
            // balance, the sheet is just hidden and its earlier contents are left in place.
            if (_trialBalance.IsConsolidated && _trialBalance.Subsidiaries.Any() &&
                _trialBalance.Subsidiaries.First().ConsolidationLevel == ConsolidationLevels.Client)
            {
                sheet.Visible = Excel.XlSheetVisibility.xlSheetHidden;
            }
            else
            {
                RefreshPrepareSheet(sheet);

                var viewColumns = _view.ViewColumns.Where(vc => vc.Column.BalanceType.Category != BalanceTypeCategory.NetResult).OrderBy(vc => vc.Sequence).ToList();

                RefreshDataHeader(sheet, commandContext);
                RefreshDataColumnHeaders(sheet, viewColumns);
                RefreshDataSubgroups(sheet, viewColumns);
                RefreshDataTotal();
                RefreshDataNetIncome(sheet, viewColumns);

                RefreshFormatHeader(sheet);
                RefreshFormatColumnHeaders(sheet);
                RefreshFormatData(sheet, viewColumns);
                RefreshFormatTotal(sheet);
                RefreshFormatNetIncome(sheet);

                SetSheetData(sheet);

                RefreshDataTotalColumns(sheet, viewColumns);
                RefreshFormatColumnWidth(sheet, viewColumns);
                RefreshFreezePanes(commandContext, sheet);
            }
        }

        private void RefreshPrepareSheet(Microsoft.Office.Interop.Excel._Worksheet sheet)
        {
            // Each sheet starts with a new, empty _dataValues list, so no values are carried over
            // from a sheet refreshed earlier.
            _dataValues = new List<List<object>>();

            sheet.Cells.ClearContents();
            sheet.Cells.ClearFormats();
            sheet.Cells.Font.Name = "Arial";
            sheet.Cells.Font.Size = RowColumnHeaderId;
            sheet.Cells.ClearOutline();
            sheet.Cells.Rows.Hidden = false;

            // The shapes are copied to a list before any are deleted, so the deletes do not change
            // the collection being walked. Cell comment shapes are kept and every other shape is
            // removed.
            foreach (Excel.Shape commentBox in sheet.Shapes.OfType<Excel.Shape>().ToList())
            {
                if (commentBox.Type != Microsoft.Office.Core.MsoShapeType.msoComment)
                {
                    commentBox.Delete();
                }
            }

            // This makes the sheet visible again, undoing the hide that the subgroup path applies
            // in the consolidated client case.
            sheet.Visible = Excel.XlSheetVisibility.xlSheetVisible;
        }

        private void RefreshDataHeader(Microsoft.Office.Interop.Excel._Worksheet sheet, ICommandContextExcel commandContext)
        {
            // Column 5 holds the labels for rows 1 to 4, and column 6 holds the matching values.
            SetDataValue( 1, 5, "Client:");
            SetDataValue( 2, 5, "Engagement:");
            SetDataValue( 3, 5, "Period Ending:");
            SetDataValue( 4, 5, "Trial Balance:");

            // An index is shown before the name only when one exists. For example, index "A1" with
            // name "North" gives "A1 - North", while an empty index gives just "North".
            SetDataValue( 1, 6, string.IsNullOrEmpty(commandContext.Binder.Client.Index) ? commandContext.Binder.Client.Name : $@"{commandContext.Binder.Client.Index} - {commandContext.Binder.Client.Name}");
            SetDataValue( 2, 6, string.IsNullOrEmpty(commandContext.Binder.Index) ? commandContext.Binder.Name : $@"{commandContext.Binder.Index} - {commandContext.Binder.Name}");
            SetDataValue( 3, 6, commandContext.Binder.CpeDate);
            sheet.Cells[3, 6].NumberFormatLocal = _dateFormatShort;
            SetDataValue( 4, 6, string.IsNullOrEmpty(commandContext.Workpaper.Index) ? commandContext.Workpaper.Name : $@"{commandContext.Workpaper.Index} - {commandContext.Workpaper.Name}");
        }

        private void RefreshFormatHeader(Microsoft.Office.Interop.Excel._Worksheet sheet)
        {
            // The band runs from column 5 to _lastDataColumn, so RefreshDataColumnHeaders must
            // have run first or the width will be stale.
            Excel.Range range = sheet.Range[sheet.Cells[1, 5], sheet.Cells[4, _lastDataColumn]];
            range.Interior.SetColorIndexSafely(15);
            range.Font.SetColorIndexSafely(56);
            range.HorizontalAlignment = Excel.Constants.xlLeft;
            // The four header rows are hidden as a block when _hideHeader is set.
            range.Rows.Hidden = _hideHeader;

            Excel.Range range2 = sheet.Range[sheet.Cells[1, 6], sheet.Cells[4, 6]];
            range2.Font.SetBoldSafely(true);
            range2.Font.Italic = true;
            // Rows 5 to 10 are hidden on every sheet, whatever _hideHeader is.
            sheet.Rows["5:10"].Hidden = true;
        }

        private void RefreshDataColumnHeaders(Microsoft.Office.Interop.Excel._Worksheet sheet, List<IViewColumnEntity> viewColumns)
        {
            SetDataValue(RowColumnHeaderId, ColumnIndex, "Account");
            SetDataValue(RowColumnHeaderCaption, ColumnIndex, "Account");
            SetDataValue(RowColumnHeaderId, ColumnDescription, "Description");
            SetDataValue(RowColumnHeaderCaption, ColumnDescription, "Description");

            // The counter moves one column per view column, with extra steps for variance columns
            // on the first sheet.
            var excelColumn = ColumnBalanceDataStart;
            foreach (IViewColumnEntity viewColumn in viewColumns)
            {
                RefreshDataColumnHeader(sheet, excelColumn, viewColumn);
                excelColumn += 1;

                // On the sheet at index 1, a variance column fills three cells: an ID column, a JE
                // Ref # column and the value column. RefreshDataColumnHeader advances only its own
                // copy of the column number, so the loop adds 2 here to stay in step. A variance
                // column starting at column c uses c, c+1 and c+2, and the next column begins at
                // c+3.
                if (viewColumn.Column.BalanceType.Category == BalanceTypeCategory.Variance && sheet.Index == 1)
                {
                    excelColumn += 2;
                }
            }

            // A "-1" is written in the id row one column past the last view column.
            SetDataValue( RowColumnHeaderId, excelColumn, "-1");

            // For example, two plain view columns starting at c leave excelColumn at c+2, so the
            // "-1" goes in c+2 and _lastDataColumn becomes c+1.
            _lastDataColumn = excelColumn - 1;

        }

        private void RefreshDataColumnHeader(Microsoft.Office.Interop.Excel._Worksheet sheet, int excelColumn, IViewColumnEntity viewColumn)
        {
            // The id row first gets the column Id as text. On the first sheet, the variance branch
            // overwrites this cell with "ID-" plus the Id and moves the Id itself two columns
            // right.
            SetDataValue(RowColumnHeaderId, excelColumn, viewColumn.Column.Id.ToString());

            switch (viewColumn.Column.BalanceType.Category)
            {
                case BalanceTypeCategory.NetResult:
                    // A Formula of "2" puts the arrow before the abbreviation ("< abbr"); any
                    // other formula puts it after ("abbr >").
                    SetDataValue(RowColumnHeaderCaption, excelColumn,
                        viewColumn.Column.Formula == @"2"
                            ? $@"< {viewColumn.Column.Abbreviation}"
                            : $@"{viewColumn.Column.Abbreviation} >");
                    break;
                case BalanceTypeCategory.Combined:
                case BalanceTypeCategory.CrossCombined:
                    // Text format keeps Excel from turning an abbreviation that looks like a
                    // number or date into a value.
                    sheet.Cells[RowColumnHeaderCaption, excelColumn].NumberFormat = @"@";
                    SetDataValue(RowColumnHeaderCaption, excelColumn,
                        viewColumn.Column.Abbreviation);
                    // On a write-up, column Id 1 shows the binder's CpbDate, or the default
                    // DateTime when that date is null. Every other combined column shows its prior
                    // period's end date.
                    SetDataValue(RowColumnHeaderDate, excelColumn,
                        _trialBalance.IsWriteUp && viewColumn.Column.Id == 1
                            ? ((IHostWorkpaperEntity) _trialBalance).Binder.CpbDate.GetValueOrDefault()
                            : viewColumn.Column.PriorPeriod.EndDate);
                    sheet.Cells[RowColumnHeaderDate, excelColumn].NumberFormatLocal = _dateFormatShort;
                    break;
                case BalanceTypeCategory.Variance:
                    if (sheet.Index == 1)
                    {
                        SetDataValue(RowColumnHeaderId, excelColumn, $@"ID-{viewColumn.Column.Id}");
                        SetDataValue(RowColumnHeaderCaption, excelColumn, $@"ID-{viewColumn.Column.Id}");
                        excelColumn += 1;
                        SetDataValue(RowColumnHeaderId, excelColumn, $@"UQ-{viewColumn.Column.Id}");
                        SetDataValue(RowColumnHeaderCaption, excelColumn, "JE Ref #");
                        excelColumn += 1;
                    }

                    // The value column's id row gets the Id as a number, not text.
                    SetDataValue(RowColumnHeaderId, excelColumn, viewColumn.Column.Id);
                    SetDataValue(RowColumnHeaderCaption, excelColumn, viewColumn.Column.Abbreviation);
                    break;
                default:
                    // Any other category gets only a caption beneath the Id written above.
                    SetDataValue(RowColumnHeaderCaption, excelColumn, viewColumn.Column.Abbreviation);
                    break;
            }
        }

        #endregion

    }
}
