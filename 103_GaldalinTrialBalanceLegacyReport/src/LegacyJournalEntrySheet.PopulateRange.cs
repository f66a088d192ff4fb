/*
 * Merges the records of one journal entry into its block of Excel rows, walking the sheet and the
 * recordset side by side like a sorted merge. Each record's account is compared with column B of
 * the current row: matching rows are filled in, missing accounts get a row inserted, and sheet
 * rows for accounts with no record are deleted. When the records run out, the block is trimmed
 * before its subtotal and the subtotal is written.
 */
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Excel;
using Galdalin.CommonLibrary.Office;
using System;
using UpgradeHelpers.Helpers.NotUpgradedHelpers;
using UpgradeHelpers.VB6.Shim.Helpers;
using UpgradeHelpers.VBA;
using InvalidOperationException = System.InvalidOperationException;

namespace Galdalin.TrialBalance.LegacyReports
{
    public partial class LegacyJournalEntrySheet : ILegacyJournalEntrySheet
    {
        /// <summary>
        /// Returns the row reached when the merge ends and leaves the same value in myRow.
        /// bRefreshTmp makes every advance a plain increment instead of a My_Next_Row step.
        /// </summary>
        private static int PopulateRange(UpgradeHelpers.VB6.DB.ADO.ADORecordSetHelper rs, ref int myRow, int myJeNum, bool bRefreshTmp = false)
        {
            int result;

            UpgradeHelpers.VB6.DB.ADO.ADORecordSetHelper rsAccountInfo = null;

            while (!rs.EOF)
            {

                // The account text to compare against column B comes from a lookup of the record's
                // AccountID, not from the recordset itself.
                rsAccountInfo = LegacyReportsGlobalVariables.gConnectionObject.GetAccountInfoByUID(LegacyReportsGlobalVariables.gTrialBalanceIntID, Convert.ToInt32(rs["AccountID"]));

                // Rows marked JE_ROW in column A are stepped over before any comparison.
                while (((dynamic)((Range)(LegacyReportsGlobalVariables.oxlAPP.Cells[myRow, 1] as Range)).Value).ToString() == JE_ROW)
                {
                    if (bRefreshTmp)
                    {
                        myRow++;
                    }
                    else
                    {
                        myRow = My_Next_Row(myRow, 1);
                    }
                }

                ((Range)(LegacyReportsGlobalVariables.oxlAPP.Cells[myRow, 1] as Range)).Select();

                // On a match, the record is written into the existing row and both the row and the
                // record advance.
                if (((string)((Range)(LegacyReportsGlobalVariables.oxlAPP.Cells[myRow, 2] as Range)).Text) == rsAccountInfo["Account"].ToString())
                {
                    SetupRow(rs, myRow);
                    if (bRefreshTmp)
                    {
                        myRow++;
                    }
                    else
                    {
                        myRow = My_Next_Row(myRow, 1);
                    }
                    rs.MoveNext();

                }
                else
                {
                    // The sub-heading row holds no account, so it is skipped without consuming a
                    // record.
                    if (myRow == _jeRow.SubHead)
                    {
                        if (bRefreshTmp)
                        {
                            myRow++;
                        }
                        else
                        {
                            myRow = My_Next_Row(myRow, 1);
                        }
                    }
                    else if (((dynamic)((Range)(LegacyReportsGlobalVariables.oxlAPP.Cells[myRow, 1] as Range)).Value).ToString() == SUBTOTAL_ROW)
                    {
                        // When the subtotal row is reached, the remaining records are inserted
                        // above it one at a time.
                        myRow = InsertRow(myRow, rs);
                        ((Range)(LegacyReportsGlobalVariables.oxlAPP.Rows[myRow - 1] as Range)).RowHeight = 12;

                        rs.MoveNext();
                    }
                    else
                    {

                        // A sheet account that sorts after the record's account means the record
                        // has no row yet, so a row is inserted. For example, with sheet rows 1000,
                        // 1200, 1500 and records 1000, 1300: 1000 matches, 1200 is deleted, and
                        // 1300 is inserted before 1500.
                        if (System.String.CompareOrdinal(((Range)(LegacyReportsGlobalVariables.oxlAPP.Cells[myRow, 2] as Range)).Text.ToString(), Convert.ToString(rsAccountInfo["Account"])) > 0)
                        {
                            myRow = InsertRow(myRow, rs);
                            ((Range)(LegacyReportsGlobalVariables.oxlAPP.Rows[myRow - 1] as Range)).RowHeight = 12;

                            rs.MoveNext();
                        }
                        else
                        {
                            // A sheet account that sorts before the record's account has no
                            // record, so the row is deleted. myRow and the record stay unchanged,
                            // and the next pass compares the same record with the row that moved
                            // up.
                            if (System.String.CompareOrdinal(((Range)(LegacyReportsGlobalVariables.oxlAPP.Cells[myRow, 2] as Range)).Text.ToString(), Convert.ToString(rsAccountInfo["Account"])) < 0)
                            {

                                ((Range)(LegacyReportsGlobalVariables.oxlAPP.Cells[myRow, 1] as Range)).Select();

                                _jeRow.DecreaseTail();

                                ((Range)(LegacyReportsGlobalVariables.oxlAPP.Selection as Range)).EntireRow.Delete();
                            }
                        }
                    }
                }
            }


            myRow = DeleteRowBefore(myRow, 1, SUBTOTAL_ROW);

            // The subtotal is given the total record count of the recordset.
            OutSubTotalSingle(myRow, myJeNum, rs.RecordCount);
            if (bRefreshTmp)
            {
                Set_JERowFormat(myRow, -1);
            }

            result = myRow;
            return result;
        }
    }
}
