/*
 * Formats the legacy journal entry worksheet through the shared Excel application object. Both
 * methods read static fields: the header row index and the debit, credit and W/P Ref column
 * numbers, which must be set before either is called. One method autofits description columns in
 * the header row. The other adds a W/P Ref column beside the debit column, then looks up all three
 * column numbers again.
 */
using System;
using Microsoft.Office.Interop.Excel;
using Excel = Microsoft.Office.Interop.Excel;

using Galdalin.TrialBalance.BL.Notes;
using Galdalin.TrialBalance.BL.SchedulesSection.Trailer;
using Galdalin.TrialBalance.BL.TrialBalance;
using Galdalin.TrialBalance.DataAccess.Data;

namespace Galdalin.TrialBalance.LegacyReports
{
    public partial class LegacyJournalEntrySheet : ILegacyJournalEntrySheet
    {

        /// <summary>
        /// Scans header cells from column 2 to con_MAX_XL_Cols and autofits every column titled
        /// Description, whatever its case.
        /// </summary>
        static void FormatSheet()
        {
            // if there is a description column find it and autofit it
            for (int i = 2; i <= con_MAX_XL_Cols; i++)
            {
                if (LegacyReportsGlobalVariables.oxlAPP.Cells[_baseRow, i].Text.ToString().ToUpper() == "Description".ToUpper())
                {
                    LegacyReportsGlobalVariables.oxlAPP.Columns[i, Type.Missing].EntireColumn.AutoFit();
                }
                else if (Convert.ToString(LegacyReportsGlobalVariables.oxlAPP.Cells[_baseRow, i].Value) == "-1")
                {
                    // A header cell reading "-1" ends the scan, so later columns are never
                    // checked.
                    break;
                }
            }
        }

        /// <summary>
        /// Acts only when the W/P Ref column lies to the right of the debit column; otherwise
        /// nothing changes.
        /// </summary>
        static void AddWpRefBackIfneeded()
        {
            // this sub will make sure Debits, Credits and wp reference are in same order
            if (_wpReferenceColumn > _debitColumn)
            {
                var oxlLe = (Worksheet)LegacyReportsGlobalVariables.oxlAPP.ActiveSheet;
                Excel.Range leLastCell= LegacyReportsStaticFunctions.RealLastCell(oxlLe);
                // With no last cell found, no column is inserted or relabelled.
                if (leLastCell!=null)
                {
                   // insert column to the left of debit column
                    MyXlInsert(_debitColumn, leLastCell.Column);
                
                    // Both header rows, the base row and the row above, get the label, and only
                    // when it is not already there.
                    if (Convert.ToBoolean(Convert.ToString(LegacyReportsGlobalVariables.oxlAPP.Cells[_baseRow - 1, _debitColumn - 1].Value) != "W/P Ref"))
                    {
                        LegacyReportsGlobalVariables.oxlAPP.Cells[_baseRow - 1, _debitColumn - 1].Value2 = "W/P Ref";
                    }
               
                    if (Convert.ToBoolean(Convert.ToString(LegacyReportsGlobalVariables.oxlAPP.Cells[_baseRow, _debitColumn - 1].Value) != "W/P Ref"))
                    {
                        LegacyReportsGlobalVariables.oxlAPP.Cells[_baseRow, _debitColumn - 1].Value2 = "W/P Ref";
                    }

                    LegacyReportsGlobalVariables.oxlAPP.Columns[_debitColumn - 1, Type.Missing].ColumnWidth = 15;

                    // The insert can move columns, so the three column numbers are found again by
                    // header text.
                    _creditColumn = Find_In_Minus_1_Col(_baseRow, "CREDIT");
                    _wpReferenceColumn = Find_In_Minus_1_Col(_baseRow, "W/P Ref");
                    _debitColumn = Find_In_Minus_1_Col(_baseRow, "DEBIT");
                }
            }
        }

    }
}
