/*
 * Applies Excel formatting to a trial balance worksheet: a styled header row, plus number formats
 * and alignment for each data column. RefreshFormatData walks the view columns left to right and
 * passes each column's balance category and variance type to RefreshFormatColumn. That method sets
 * the number format first and then the alignment. On the sheet at index 1, each Net column is
 * followed by two extra columns, and both the column counter and the number-format step skip past
 * them, so the two methods must agree on that layout.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Microsoft.Office.Interop.Excel;
using Galdalin.CommonLibrary.Data;
using Galdalin.CommonLibrary.Office;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.Infrastructure.Core;
using Galdalin.TrialBalance.Infrastructure.Aspects;
using Galdalin.TrialBalance.Infrastructure;
using _Excel = Microsoft.Office.Interop.Excel;
using Galdalin.TrialBalance.BL.Enums;

namespace Galdalin.TrialBalance.BL.Office.Reports
{
    public partial class TrialBalanceWorkbook
    {
        #region Private / Protected Methods

        private void RefreshFormatColumnHeaders(_Excel._Worksheet sheet)
        {
            // The header row starts at column 5, the same first column the data formatting uses,
            // and runs through _lastDataColumn.
            _Excel.Range rangeColumnHeaders = sheet.Range[ sheet.Cells[RowColumnHeaderDate, 5], sheet.Cells[RowColumnHeaderDate, _lastDataColumn]];
            rangeColumnHeaders.RowHeight = 20;
            rangeColumnHeaders.VerticalAlignment = XlVAlign.xlVAlignCenter;
            rangeColumnHeaders.HorizontalAlignment = XlHAlign.xlHAlignCenter;
            rangeColumnHeaders.Font.SetBoldSafely(true);
            rangeColumnHeaders.Interior.SetColorIndexSafely(HeaderTotalNetIncomeInteriorColor);
            rangeColumnHeaders.Font.SetColorIndexSafely(HeaderTotalNetIncomeFontColor);
        }

        private void RefreshFormatData(_Excel._Worksheet sheet, List<IViewColumnEntity> viewColumns)
        {
            //  Set the CC column and the Account column to Text format
            RefreshFormatColumn(sheet, 5, BalanceTypeCategory.Text, VarianceType.NoVariance);
            RefreshFormatColumn(sheet, 6, BalanceTypeCategory.Code, VarianceType.NoVariance);

            // Iterate over the view columns from the data columns from 7th column on
            int column = 7;
            // Example on sheet 1 with views Closing, Net, Period: Closing formats column 7, Net
            // formats column 8 and the counter jumps to 11, and Period formats column 11.
            foreach (var viewColumn in viewColumns)
            {
                // The column counter must track the sheet layout exactly, or every later column
                // gets the wrong format.
                RefreshFormatColumn(sheet, column, viewColumn.Column.BalanceType.Category, viewColumn.Column.VarianceType);

                column++;

                // For the Mappings report - add split flag and target account columns between current and historic columns
                if (viewColumn.Column.BalanceType.Category == BalanceTypeCategory.Net && sheet.Index == 1)
                    column += 2;
            }
        }

        private void RefreshFormatColumn(_Excel._Worksheet sheet, int excelColumn, BalanceTypeCategory balanceType, VarianceType varianceType)
        {
            RefreshFormatColumnNumberFormat(sheet, excelColumn, balanceType, varianceType);
            RefreshFormatColumnAlignment(sheet, excelColumn, balanceType);
        }
        
        /// <summary>
        /// Picks the Excel number format from the balance category; for Variance columns it also
        /// uses the variance type to choose percent or amount format.
        /// </summary>
        private void RefreshFormatColumnNumberFormat(_Excel._Worksheet sheet, int excelColumn, BalanceTypeCategory balanceType, VarianceType varianceType)
        {
            // If Total Row was added, additional 3 rows need to be checked...
            int tableRange = _lastDataRow + 3;

            // The range runs three rows past the last data row, so any total rows below the data
            // get the same format.
            _Excel.Range rangeColumn = sheet.Range[sheet.Cells[RowDataStart, excelColumn], sheet.Cells[tableRange, excelColumn]];

            // Categories without a case here keep their existing number format.
            switch (balanceType)
            {
                case BalanceTypeCategory.Text:
                case BalanceTypeCategory.Code:
                    // "@" is Excel's text format, so codes and labels stay as typed and are not
                    // turned into numbers.
                    rangeColumn.NumberFormat = "@";
                    break;
                case BalanceTypeCategory.Closing:
                case BalanceTypeCategory.Period:
                case BalanceTypeCategory.Cumulative:
                    // Both variants show two decimals with thousands separators and show negatives
                    // in red parentheses.
                    rangeColumn.NumberFormat = Localizer.IsFrenchCanada ? "_(* #,##0.00_);[Red]_(* (#,##0.00);_(0.00_);@" : "#,##0.00_);[Red](#,##0.00)";
                    break;
                case BalanceTypeCategory.Net:
                    //  Only mappings report has a Split Flag and Link columns where the system data values
                    //  are displayed
                    if (sheet.Index == 1)
                    {
                        // Get a new range of the Split Flag column
                        excelColumn = excelColumn + 1;

                        // The column right after the Net column holds the split flag and is
                        // formatted as text.
                        rangeColumn = sheet.Range[sheet.Cells[RowDataStart, excelColumn], sheet.Cells[tableRange, excelColumn]];
                        rangeColumn.NumberFormat = "@";

                        // Get a new range of the Linked Account column
                        excelColumn = excelColumn + 1;

                        // The second column after the Net column holds the linked account amounts
                        // and gets the amount format below.
                        rangeColumn = sheet.Range[sheet.Cells[RowDataStart, excelColumn], sheet.Cells[tableRange, excelColumn]];
                    }
                    
                    // On sheets other than index 1, this formats the Net column itself.
                    rangeColumn.NumberFormat = Localizer.IsFrenchCanada ? "_(* #,##0.00_);[Red]_(* (#,##0.00);_(0.00_);@" : "#,##0.00_);[Red](#,##0.00)";
                    break;
                case BalanceTypeCategory.Variance:
                    // A percent format multiplies by 100 on display, so 0.125 shows as 12.50%; the
                    // French Canada variant uses a space for grouping and a comma for decimals.
                    if (varianceType == VarianceType.Percent || varianceType == VarianceType.WeightedPercent)
                        rangeColumn.NumberFormat = Localizer.IsFrenchCanada ? "_(* # ##0,00%_);[Red]_(* (# ##0,00%);_(0,00%_);@" : "_(* #,##0.00%_);[Red]_(* (#,##0.00%);_(0.00%_);@";
                    else
                        rangeColumn.NumberFormat = Localizer.IsFrenchCanada ? "_(* #,##0.00_);[Red]_(* (#,##0.00);_(0.00_);@" : "#,##0.00_);[Red](#,##0.00)";
                    break;
            }
        }

        #endregion
    }
}
