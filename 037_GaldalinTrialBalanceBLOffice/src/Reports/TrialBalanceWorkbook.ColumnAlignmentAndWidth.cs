/*
 * Formats trial balance columns in an Excel worksheet by the balance type category of each column:
 * horizontal alignment over the data rows, column widths with hidden leading and trailing columns,
 * and the value or error text written into a data cell. The width pass numbers view columns from
 * Excel column 7. On the first sheet a VariancePercent column takes three Excel columns, and the
 * alignment and width helpers use the same two-column offset.
 */
using System;
using System.Collections.Generic;
using Microsoft.Office.Interop.Excel;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.BL.Enums;

namespace Galdalin.TrialBalance.BL.Office.Reports
{
    public partial class TrialBalanceWorkbook
    {
        /// <summary>
        /// Aligns one column from RowDataStart to three rows past _lastDataRow. Categories not
        /// listed in the switch leave alignment unchanged.
        /// </summary>
        private void RefreshFormatColumnAlignment( _Worksheet sheet, int excelColumn, BalanceTypeCategory balanceType )
        {
            var endRow = _lastDataRow + 3;
            Range range = sheet.Range[ sheet.Cells[ RowDataStart, excelColumn ], sheet.Cells[ endRow, excelColumn ]];
            switch ( balanceType )
            {
                case BalanceTypeCategory.Amount:
                case BalanceTypeCategory.Flag:
                    range.HorizontalAlignment = XlHAlign.xlHAlignCenter;
                    break;
                case BalanceTypeCategory.Text:
                    range.HorizontalAlignment = XlHAlign.xlHAlignLeft;
                    break;
                case BalanceTypeCategory.Percentage:
                case BalanceTypeCategory.Count:
                case BalanceTypeCategory.Change:
                    range.HorizontalAlignment = XlHAlign.xlHAlignRight;
                    break;
                case BalanceTypeCategory.VariancePercent:
                    // On the first sheet the VariancePercent layout spans three columns. The given
                    // column is not aligned, the next is centered and the one after is
                    // right-aligned, both only down to _lastDataRow.
                    if (sheet.Index == 1)
                    {
                        excelColumn++;
                        range = sheet.Range[sheet.Cells[RowDataStart, excelColumn], sheet.Cells[_lastDataRow, excelColumn]];
                        range.HorizontalAlignment = XlHAlign.xlHAlignCenter;
                        excelColumn++;
                        range = sheet.Range[sheet.Cells[RowDataStart, excelColumn], sheet.Cells[_lastDataRow, excelColumn]];
                    }
                    range.HorizontalAlignment = XlHAlign.xlHAlignRight;
                    break;
            }
        }

        /// <summary>
        /// Hides columns A to D, sizes column 5 as an amount and column 6 as text, then sizes each
        /// view column from 7 onward. Example: on the first sheet, a VariancePercent column at 7
        /// uses 7 to 9, a following Amount column lands at 10, and column 11 is hidden.
        /// </summary>
        private void RefreshFormatColumnWidth(_Worksheet sheet, List<IViewColumnEntity> viewColumns)
        {
            sheet.Columns[ "A:D" ].Hidden = true;
            RefreshFormatColumnWidth(sheet, 5, BalanceTypeCategory.Amount);
            RefreshFormatColumnWidth(sheet, 6, BalanceTypeCategory.Text);

            int columnIndex = 7;
            foreach ( IViewColumnEntity viewColumn in viewColumns)
            {
                RefreshFormatColumnWidth(sheet, columnIndex, viewColumn.Column.BalanceType.Category);
                columnIndex++;
                if ( viewColumn.Column.BalanceType.Category == BalanceTypeCategory.VariancePercent
                    && sheet.Index == 1)
                {
                    // Skips the two extra columns of the first sheet's VariancePercent layout,
                    // matching the offsets used by the single-column overload.
                    columnIndex += 2;
                }
            }

            // columnIndex now points one past the last view column, and that column is hidden.
            sheet.Columns[ columnIndex ].Hidden = true;
        }
        private void RefreshFormatColumnWidth(_Worksheet sheet, int excelColumn, BalanceTypeCategory balanceType)
        {
            Range column = sheet.Columns[excelColumn];
            switch ( balanceType )
            {
                case BalanceTypeCategory.VariancePercent:
                    if ( sheet.Index == 1)
                    {
                        // The first of the three columns is collapsed to zero width. The second is
                        // autofitted, and the third is autofitted with a minimum width of 15.
                        column.ColumnWidth = 0;

                        column = sheet.Columns[excelColumn + 1];
                        column.AutoFit();
                        column = sheet.Columns[excelColumn + 2];
                    }
                    column.AutoFit();
                    // On other sheets a VariancePercent column is only autofitted, with no minimum
                    // width.
                    if ( sheet.Index == 1 && column.ColumnWidth < 15 )
                    {
                        column.ColumnWidth = 15;
                    }
                    break;

                //Posting 0 for these balanceTypes shows #### instead of 0 so force column width
                case BalanceTypeCategory.Flag:
                    column.ColumnWidth = 8.14;
                    break;

                case BalanceTypeCategory.Amount:
                case BalanceTypeCategory.Percentage:
                case BalanceTypeCategory.Change:
                    column.AutoFit();
                    break;

                // Text, Count and any unlisted category are autofitted but never narrower than 15.
                default:
                    column.AutoFit();
                    if (column.ColumnWidth < 15)
                    {
                        column.ColumnWidth = 15;
                    }
                    break;
            }
        }



        /// <summary>
        /// Set the cell to the proper value based on variance type
        /// </summary>
        /// <param name="balance">This is null when there is a dividing by zero or if there is an illegal cast in the calculation</param>
        private void RefreshDataColumnBalance(int excelRow, int excelColumn, IViewColumnEntity viewColumn, decimal? balance)
        {
            // A computed value is written unchanged.
            if ( balance != null )
            {
                SetDataValue(excelRow, excelColumn, balance);
                return;
            }

            VarianceType varianceType = viewColumn.Column.VarianceType;
            // For Percent and Ratio variances a missing value is shown as the division error text.
            // Every other variance type shows the value error text.
            if ( varianceType == VarianceType.Percent || varianceType == VarianceType.Ratio)
            {
                SetDataValue(excelRow, excelColumn, @"#DIV/0!");
                return;
            }

            SetDataValue(excelRow, excelColumn, @"#VALUE!");
        }
    }
}
