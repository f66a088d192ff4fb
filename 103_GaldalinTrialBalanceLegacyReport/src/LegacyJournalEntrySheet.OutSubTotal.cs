/*
 * Writes journal-entry rows into the shared Excel application in LegacyReportsGlobalVariables and
 * formats them. Several steps select a cell first and then format the application's Selection, so
 * each Select call must come before the formatting that follows it. OutSubTotal closes a block
 * with SUM formulas, PapulateLeftUid fills the ID and account columns from a recordset, and
 * InsertBlanks opens empty rows.
 */
namespace Galdalin.TrialBalance.LegacyReports
{
    #region

    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using Microsoft.Office.Interop.Excel;
    using Galdalin.CommonLibrary.Office;
    using Galdalin.TrialBalance.DAL;
    using Galdalin.TrialBalance.Data;
    using Galdalin.TrialBalance.Infrastructure;
    using UpgradeHelpers.VB6.DB.ADO;

    #endregion

    public partial class LegacyJournalEntrySheet : ILegacyJournalEntrySheet
    {
        #region Methods

        internal static void OutSubTotal(int myRow, int myJeNum, int sumCounter)
        {
            LegacyReportsGlobalVariables.oxlAPP.Cells[myRow, 1].Value2 = SUBTOTAL_ROW;
            LegacyReportsGlobalVariables.oxlAPP.Cells[myRow, 2].Value2 = "Total";

            //'Debit Column
            string Range = NumToRange(3 + 2, myRow - sumCounter, 1, sumCounter);
            LegacyReportsGlobalVariables.oxlAPP.Cells[myRow, 5].Value2 = "=SUM(" + Range + ")";
            // SetBorderLine acts on Selection, so this Select decides which cell gets the borders.
            LegacyReportsGlobalVariables.oxlAPP.Cells[myRow, 5].Select();
            // French Canada gets an accounting layout that shows zero as 0.00 and has a text
            // section. Other locales show negatives in red parentheses.
            if (Localizer.IsFrenchCanada)
            {
                LegacyReportsGlobalVariables.oxlAPP.Cells[myRow, 5].NumberFormat = "_(* #,##0.00_);[Red]_(* (#,##0.00);_(0.00_);@";
            }
            else
            {
                LegacyReportsGlobalVariables.oxlAPP.Cells[myRow, 5].NumberFormat = "#,##0.00_);[Red](#,##0.00)";
            }

            SetBorderLine();

            //'Credit Column
            Range = NumToRange(3 + 3, myRow - sumCounter, 1, sumCounter);
            LegacyReportsGlobalVariables.oxlAPP.Cells[myRow, 6].Value2 = "=SUM(" + Range + ")";
            LegacyReportsGlobalVariables.oxlAPP.Cells[myRow, 6].Select();
            if (Localizer.IsFrenchCanada)
            {
                LegacyReportsGlobalVariables.oxlAPP.Cells[myRow, 6].NumberFormat = "_(* #,##0.00_);[Red]_(* (#,##0.00);_(0.00_);@";
            }
            else
            {
                LegacyReportsGlobalVariables.oxlAPP.Cells[myRow, 6].NumberFormat = "#,##0.00_);[Red](#,##0.00)";
            }

            SetBorderLine();
        }

        /// <summary>
        /// Draws a thin continuous top edge and a thick double bottom edge on whatever is currently
        /// selected.
        /// </summary>
        internal static void SetBorderLine()
        {
            Range cell = LegacyReportsGlobalVariables.oxlAPP.Selection;

            cell.Borders[XlBordersIndex.xlEdgeTop].LineStyle = XlLineStyle.xlContinuous;
            cell.Borders[XlBordersIndex.xlEdgeTop].Weight = XlBorderWeight.xlThin;
            cell.Borders[XlBordersIndex.xlEdgeTop].ColorIndex = XlColorIndex.xlColorIndexAutomatic;

            cell.Borders[XlBordersIndex.xlEdgeBottom].LineStyle = XlLineStyle.xlDouble;
            cell.Borders[XlBordersIndex.xlEdgeBottom].Weight = XlBorderWeight.xlThick;
            cell.Borders[XlBordersIndex.xlEdgeBottom].ColorIndex = XlColorIndex.xlColorIndexAutomatic;
        }

        internal static void PapulateLeftUid(int starting, ADORecordSetHelper rs)
        {
            // Covers RecordCount rows from the recordset's current position. For example, starting
            // 10 and RecordCount 3 write rows 10 to 12.
            for (int currentRow = starting;
                currentRow <= Convert.ToInt32(starting + rs.RecordCount - 1);
                currentRow++)
            {
                // Stops early if the recordset was not at its first record, which leaves later
                // rows unwritten.
                if (rs.EOF)
                {
                    break;
                }

                LegacyReportsGlobalVariables.oxlAPP.Cells[currentRow, 1].Value2 = rs[UidColumn];
                // Setting the text format before the value keeps the account string from being
                // converted to a number.
                LegacyReportsGlobalVariables.oxlAPP.Cells[currentRow, 2].NumberFormat = "@";
                LegacyReportsGlobalVariables.oxlAPP.Cells[currentRow, 2].Value2 = rs["Account"].ToString();
                LegacyReportsGlobalVariables.oxlAPP.Cells[currentRow, 2].Select();
                LegacyReportsGlobalVariables.oxlAPP.Selection.HorizontalAlignment = XlHAlign.xlHAlignCenter;
                ((Range)LegacyReportsGlobalVariables.oxlAPP.Selection).Font.SetBoldSafely(false);
                rs.MoveNext();
            }

            LegacyReportsGlobalVariables.oxlAPP.Rows[starting].Select();
            ((Range)LegacyReportsGlobalVariables.oxlAPP.Selection).Font.SetBoldSafely(false);
            // Rewinds a fully read recordset so the caller can read it again.
            if (rs.EOF)
            {
                rs.MoveFirst();
            }
        }

        internal static void InsertBlanks(int starting, int noOfRows)
        {
            LegacyReportsGlobalVariables.oxlAPP.Cells[starting, 1].Select();
            // Each insert pushes the existing rows down. When noOfRows is zero or less, only the
            // starting cell ends up selected.
            for (int x = 1; x <= noOfRows; x++)
            {
                LegacyReportsGlobalVariables.oxlAPP.Selection.EntireRow.Insert();
                // Clears bold on the row at the selection's row, which may have picked up
                // formatting from the row above.
                LegacyReportsGlobalVariables.oxlAPP.Rows[LegacyReportsGlobalVariables.oxlAPP.Selection.Row].Select();
                ((Range)LegacyReportsGlobalVariables.oxlAPP.Selection).Font.SetBoldSafely(false);
            }
        }

        #endregion
    }
}
