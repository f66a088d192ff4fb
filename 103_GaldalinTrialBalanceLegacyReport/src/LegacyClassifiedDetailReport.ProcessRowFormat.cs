/*
 * Applies Excel number formats, alignment and borders to cells of the classified detail report
 * worksheet through Office interop. FillInSubGroupRow walks the header collection for one subgroup
 * row and passes selected columns to ProcessRowFormat, which picks a format from the column type,
 * the header name and the locale. Row 8 of the sheet serves as a marker row. IsNewlyInsertedColumn
 * reads it so that, outside en-CA, unformatted passes touch only marked columns, and
 * UnMarkNewlyInsertedColumn blanks that row afterwards.
 */
using System;
using System.Globalization;
using Microsoft.VisualBasic;
using Microsoft.SqlServer.Server;
using Microsoft.VisualBasic.CompilerServices;
using System.Data.SqlClient;
using Galdalin.TrialBalance.BL.BindingTypes;
using Galdalin.TrialBalance.BL.Reports;
using Galdalin.TrialBalance.DAL;
using Galdalin.TrialBalance.BL;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Administration;
using Galdalin.CommonLibrary.Core;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TrialBalance.LegacyReports.Enums;
using Galdalin.TrialBalance.Infrastructure;
using Microsoft.Office.Interop.Excel;
using Galdalin.TrialBalance.PeriodIndependent;
using Galdalin.TrialBalance.Data;
using Constants = Microsoft.Office.Interop.Excel.Constants;
using UpgradeHelpers.VB6.DB.ADO;
namespace Galdalin.TrialBalance.LegacyReports
{
    public partial class LegacyClassifiedDetailReport : LegacyReport
    {
        /// <summary>
        /// True only when the row 8 cell of the column parses under the current culture to exactly
        /// 1. For example, "1" or "1.00" give true, while "2" gives false. An empty cell converts
        /// to an empty string, which fails to parse and gives false. Despite the ref, the column is
        /// not changed.
        /// </summary>
        private bool IsNewlyInsertedColumn(Worksheet Sheet4, ref int iColumn)
        {
            bool rvNewColumn = false;
            
            double dColValue = 0d;
            
            dynamic cValue;
            
            cValue = double.TryParse(Convert.ToString(((Range)Sheet4.Cells[8, iColumn]).Value), NumberStyles.Any, CultureInfo.CurrentCulture.NumberFormat, out dColValue);
            if (cValue && dColValue == 1)
            {
                rvNewColumn = true;
            }
            return rvNewColumn;
        }

        private void UnMarkNewlyInsertedColumn(Worksheet Sheet4)
        {
            using (new FunctionTimer())
            {
                // Leaves the marker row untouched whenever ProcessWriteToIndex with an empty
                // string reports true.
                if (ProcessWriteToIndex(string.Empty))
                {
                    return;
                }

                int iColumn = 1;
                // Blanks row 8 from column 1 up to the number of columns in the used range.
                int iColumnCount = Sheet4.UsedRange.Columns.Count;
                while (iColumn <= iColumnCount)
                {
                    ((Range)Sheet4.Cells[8, iColumn]).Value2 = string.Empty;

                    iColumn++;
                }
            }
        }

        /// <summary>
        /// When bApplyFormat is false and the locale is not en-CA, the cell is formatted only if
        /// the incoming column is marked in row 8. Under en-CA, or when bApplyFormat is true,
        /// formatting always proceeds. On return, the caller's iColumn holds the header cell's
        /// column.
        /// </summary>
        protected override void ProcessRowFormat(Worksheet sheet, int iRow, ref int iColumn, CellInfo oHeaderCell,
            bool bApplyFormat, int nUnderline = 0, FormatShowZeroOrBlank eShowZeroOrBlank = FormatShowZeroOrBlank.ShowZero)
        {
            bool bIsColumnInserted = false;

            if (bApplyFormat == false)
            {
                if (string.Compare(Localizer.Locale, LOCAL_EN_CA) != 0)
                {
                    bIsColumnInserted = this.IsNewlyInsertedColumn(sheet, ref iColumn);

                    if (bIsColumnInserted == false)
                    {
                        return;
                    }
                }
            }
            string sValue = oHeaderCell.Name;
            string sFormula = oHeaderCell.Formula;

            // The marker check above used the caller's column value. From here on, the header's
            // own column decides which cell is formatted.
            iColumn = oHeaderCell.Column;
            int iColType = oHeaderCell.ColumnType;
         
            Range argcell = sheet.Cells[iRow, iColumn];
            if (iColType == (int)DbColumnType.VarianceColumnType)
            {
                // Variance columns whose formula contains PDIFF get a percentage format. Other
                // variance columns get a two-decimal number format with negatives in red
                // parentheses. Variance cells never receive borders.
                if (sFormula.IndexOf("PDIFF") >= 0)
                {
                    argcell.NumberFormat = "_(* #,##0.00%_);[Red]_(* (#,##0.00%);_(0.00%_);@";
                }
                else
                {

                    // French Canada uses the four-section form, covering positive, negative, zero
                    // and text. Other locales use only the positive and negative sections.
                    if (Infrastructure.Localizer.IsFrenchCanada == true)
                    {
                        argcell.NumberFormat = "_(* #,##0.00_);[Red]_(* (#,##0.00);_(0.00_);@";
                    }
                    else
                        argcell.NumberFormat = "#,##0.00_);[Red](#,##0.00)"; 
                }
            }
                //if balanced flag
            else if (iColType == (int)DbColumnType.BalancedFlag)
            {
                // Balanced-flag cells are stored as text and right-aligned, with no number format
                // or borders.
                argcell.NumberFormat = "@";
                argcell.HorizontalAlignment = Constants.xlRight;
            }
            else
            {
                double argrslt = 0d;
                // Every other column type is formatted only when the header name itself parses as
                // a number. Otherwise the cell is left unchanged.
                bool argbOut = double.TryParse(sValue, NumberStyles.Any, CultureInfo.CurrentCulture.NumberFormat, out argrslt);
                if (argbOut)
                {
                   if (Infrastructure.Localizer.IsFrenchCanada == true)
                    {
                        argcell.NumberFormat = "_(* #,##0.00_);[Red]_(* (#,##0.00);_(0.00_);@";
                    }
                    else
                        argcell.NumberFormat = "#,##0.00_);[Red](#,##0.00)";
                    
                    argcell.HorizontalAlignment = Constants.xlRight;
                        
                    // Underline codes work as follows: 1 draws a thin bottom line, 2 draws a thick
                    // double bottom line, and 3 draws thin lines at both top and bottom. The
                    // default 0, or any other value, adds no border.
                    if (nUnderline == 1)
                    {
                        argcell.Borders[XlBordersIndex.xlEdgeBottom].LineStyle = XlLineStyle.xlContinuous;
                        argcell.Borders[XlBordersIndex.xlEdgeBottom].Weight =  XlBorderWeight.xlThin;
                        argcell.Borders[XlBordersIndex.xlEdgeBottom].ColorIndex = Constants.xlAutomatic;
                    }
                    else if (nUnderline == 2)
                    {
                        argcell.Borders[XlBordersIndex.xlEdgeBottom].LineStyle = XlLineStyle.xlDouble;
                        argcell.Borders[XlBordersIndex.xlEdgeBottom].Weight = XlBorderWeight.xlThick;
                        argcell.Borders[XlBordersIndex.xlEdgeBottom].ColorIndex = Constants.xlAutomatic;
                    }
                    else if (nUnderline == 3)
                    {
                        argcell.Borders[XlBordersIndex.xlEdgeTop].LineStyle = XlLineStyle.xlContinuous;
                        argcell.Borders[XlBordersIndex.xlEdgeTop].Weight = XlBorderWeight.xlThin;
                        argcell.Borders[XlBordersIndex.xlEdgeTop].ColorIndex = Constants.xlAutomatic;

                        argcell.Borders[XlBordersIndex.xlEdgeBottom].LineStyle = XlLineStyle.xlContinuous;
                        argcell.Borders[XlBordersIndex.xlEdgeBottom].Weight = XlBorderWeight.xlThin;
                        argcell.Borders[XlBordersIndex.xlEdgeBottom].ColorIndex = Constants.xlAutomatic;
                    }
                }
            }
        }

        /// <summary>
        /// Starts from the ending row and formats each header column except the account and
        /// description columns. The choice of column follows the header's column type and name.
        /// </summary>
        private void FillInSubGroupRow(ADORecordSetHelper rsPivot, int iRowEnd, Worksheet Sheet4, bool bApplyFormat, int nUnderline, ReportInfo tGrp)
        {
            using (new FunctionTimer((tGrp.sSGrpName )))
            {
                
                int iRow = iRowEnd;
                for (int iCol = 1; iCol <= HeaderCollection.Count; iCol++)
                {
                    string sValue = ((CellInfo)HeaderCollection[iCol - 1]).Name;
                    // The header name is upper-cased before it is compared with the account and
                    // description texts, so it matches regardless of case.
                    if ((string.Compare(sValue.ToUpper(), TEXT_ACCOUNT) != 0) && (string.Compare(sValue.ToUpper(), TEXT_DESCRIPTION) != 0))
                    {
                        int iColumn = ((CellInfo)HeaderCollection[iCol - 1]).Column;
                        DbColumnType iColType = (DbColumnType)(int)((CellInfo)HeaderCollection[iCol - 1]).ColumnType;
                        double rslt = 0;

                        if (iColType == DbColumnType.VarianceColumnType)
                        {
                            // Variance columns are passed without nUnderline, so the default of 0
                            // applies. ProcessRowFormat would not draw their borders in any case.
                            ProcessRowFormat(Sheet4, iRow, ref iColumn, (CellInfo)HeaderCollection[iCol - 1], bApplyFormat);
                        }
                        else if (iColType == DbColumnType.WpRefColumnType)
                        {
                            // Working-paper reference columns reach the general branch of
                            // ProcessRowFormat. That branch formats them only when the header name
                            // is numeric.
                            ProcessRowFormat(Sheet4, iRow, ref iColumn, (CellInfo)HeaderCollection[iCol - 1], bApplyFormat, nUnderline);
                        }
                        else if (double.TryParse(sValue, NumberStyles.Any, CultureInfo.CurrentCulture.NumberFormat, out rslt))
                        {
                            ProcessRowFormat(Sheet4, iRow, ref iColumn, (CellInfo)HeaderCollection[iCol - 1], bApplyFormat, nUnderline);
                        }
                    }
                }
            }
        }
    }
}
