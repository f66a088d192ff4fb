/*
 * Copies account rows from Sheet 2 into Sheet 4 one at a time, then formats or annotates each
 * copied row according to the group code in its third column. Two cursors move together: RowA
 * walks Sheet 2 and RowB walks Sheet 4. Rows marked "JE" advance only RowA, and a G3 row lets
 * Process_JE_in_TB reposition RowB. Values taken from G1, G2 and G3 rows are kept in locals across
 * iterations and passed to OutputAccountUseInSheet4 when later total, subtotal or blank rows
 * arrive. When Sheet 2 runs out of account codes, a "-4" marker is written into Sheet 4 unless
 * iType is 5.
 */
using System;
using Microsoft.Office.Interop.Excel;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Office;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TrialBalance.Infrastructure;
using PostSharp.Aspects.Advanced;

namespace Galdalin.TrialBalance.LegacyReports
{
    public partial class LegacyUnclassifiedDetailReport : LegacyReport
    {
        #region Check related accounts and copy
        /// <summary>
        /// Runs until column 2 of Sheet 2 is empty at RowA. An iType of 6 skips ProcessTBLinkRow,
        /// and an iType of 5 left-aligns column 5 and suppresses the end marker. Errors are traced
        /// and shown in a message box rather than rethrown, and in that case Sheet 2 is not
        /// reactivated.
        /// </summary>
        void ProcessRestGroupsinSheet1(int iType, int RowA, int RowB)
        {
            //
            //  RowA is the current row from Sheet 2
            //  RowB is the current row from Sheet 4
            //
            string sHead = string.Empty;
            // These locals persist across loop iterations, so each row sees the code, description,
            // balance, fund reference and group left by earlier rows. Before the first non-total
            // G1 row, newBc is still empty.
            string newBc = string.Empty;
            string newDescript = string.Empty;
            string sAccDescript = string.Empty;
            string sBalanceSheetAcc = string.Empty;
            string stragreeBal = string.Empty;
            string strFund_Ref = string.Empty;
            string sType = string.Empty;
            string sBalance = string.Empty;
            string sGroup = string.Empty;
            try
            {
                // The only exit is the break taken when Sheet 2 has no account code at RowA. There
                // is no row limit, so the loop depends on Sheet 2 eventually having an empty
                // column-2 cell.
                while (true)
                {

                    //  Report progress
                    _progressBar.Increment();

                    //  Get any account code in the current row of Sheet 2
                    sHead = Convert.ToString(((Range)((Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[2]).Cells[RowA, 2]).Value);

                    if (!string.IsNullOrEmpty(sHead))
                    {
                        //  Rows marked "JE" in column 3 of Sheet 2 are skipped
                        if (Convert.ToString(((Range)((Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[2]).Cells[RowA, 3]).Value) != "JE")
                        {
                            //  Copy the current row of Sheet 2 and insert it at the current row of Sheet 4
                            ((_Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[2]).Activate();
                            ((Range)((Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[2]).Rows[RowA]).Copy();
                            ((_Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[4]).Activate();
                            ((Range)((Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[4]).Rows[RowB]).Insert();

                            // Application.Cells refers to the active sheet, which is Sheet 4 after
                            // the Activate above. This read and the later unqualified Cells reads
                            // therefore look at the row just inserted at RowB.
                            if (Convert.ToString(((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[RowB, 3]).Value) == "G3")
                            {
                                // A G3 row's columns 5, 1 and 6 replace the balance-sheet account,
                                // the agreed balance and the type. sType keeps this value and is
                                // passed on for later G5 rows.
                                sBalanceSheetAcc = Convert.ToString(((Range)((Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[4]).Cells[RowB, 5]).Value);
                                stragreeBal = Convert.ToString(((Range)((Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[4]).Cells[RowB, 1]).Value);
                                sType = Convert.ToString(((Range)((Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[4]).Cells[RowB, 6]).Value);
                                // The row returned by Process_JE_in_TB on the next statement
                                // replaces RowB. The increment at the end of the loop then moves
                                // one past it, so the next insert lands after that row.
                                OutputAccountUseInSheet4(3, RowB, sType, newBc, ref newDescript, sBalanceSheetAcc, stragreeBal, false);

                                //  Process the JE in the trial balance and continue after it
                                RowB = Process_JE_in_TB(RowB, newBc, newDescript, Convert.ToString(((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[RowB, 4]).Value));
                            }
                            else if (Convert.ToString(((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[RowB, 3]).Value) == "G1")
                            {
                                // The "TOTAL" test is case-insensitive through ToUpper, so "Grand
                                // total" and "TOTAL" both match. Such a row is output with the
                                // sBalance taken from the last non-total G1 row.
                                if (Convert.ToString(((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[RowB, 5]).Value) != null && Convert.ToString(((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[RowB, 5]).Value).ToUpper().IndexOf("TOTAL") >= 0)
                                {
                                    newDescript = "zzzzzTotal";
                                    OutputAccountUseInSheet4(1, RowB, sBalance, newBc, ref newDescript, sBalanceSheetAcc, string.Empty, false);
                                }
                                else
                                {
                                    // A non-total G1 row starts a new group. Its code, balance and
                                    // fund reference are kept for the G2, G3 and G5 rows that
                                    // follow.
                                    newBc = Convert.ToString(((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[RowB, 2]).Value);
                                    sBalance = Convert.ToString(((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[RowB, 6]).Value);
                                    strFund_Ref = Convert.ToString(((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[RowB, 1]).Value);

                                    //  Process any TBLink groups for this line
                                    if (iType != 6)
                                    {
                                        ProcessTBLinkRow(1, RowB, false, newBc, -1);
                                    }

                                    if ((iType == 5))
                                    {
                                        ((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[RowB, 5]).HorizontalAlignment = Microsoft.Office.Interop.Excel.Constants.xlLeft;
                                    }
                                    // Columns 5 and 6 of the G1 row are coloured with argument 1,
                                    // while G2 subgroup rows below pass 2.
                                    LegacyReportsStaticFunctions.ColorCell(true, 1, LegacyReportsGlobalVariables.oxlAPP.Range[(Range)LegacyReportsGlobalVariables.oxlAPP.Cells[RowB, 5], (Range)LegacyReportsGlobalVariables.oxlAPP.Cells[RowB, 6]]);
                                }
                            }
                            else if (Convert.ToString(((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[RowB, 3]).Value) == "G2")
                            {
                                // "SUBGROUP" is tested before "SUBTOTAL". A cell containing both
                                // words takes the subgroup branch, and a cell containing neither
                                // word gets no further handling.
                                if (Convert.ToString(((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[RowB, 5]).Value) != null && Convert.ToString(((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[RowB, 5]).Value).ToUpper().IndexOf("SUBGROUP") >= 0)
                                {
                                    // newDescript is derived from column 2 and the current newBc
                                    // through FindAfter. Later SUBTOTAL rows use it as the prefix
                                    // of their description.
                                    newDescript = Galdalin.TrialBalance.Infrastructure.GlobalFunctions.FindAfter(Convert.ToString(((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[RowB, 2]).Value), newBc);
                                    sGroup = Convert.ToString(((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[RowB, 6]).Value);
                                    LegacyReportsStaticFunctions.ColorCell(true, 2, LegacyReportsGlobalVariables.oxlAPP.Range[(Range)LegacyReportsGlobalVariables.oxlAPP.Cells[RowB, 5], (Range)LegacyReportsGlobalVariables.oxlAPP.Cells[RowB, 6]]);
                                    ExtensionFunctions_ExcelFont.SetBoldSafely(((Range)LegacyReportsGlobalVariables.oxlAPP.Rows[RowB]).Font, true);
                                }
                                else if (Convert.ToString(((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[RowB, 5]).Value) != null && Convert.ToString(((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[RowB, 5]).Value).ToUpper().IndexOf("SUBTOTAL") >= 0)
                                {
                                    // This "(blank)" test is case-sensitive, unlike the TOTAL
                                    // checks on column 5. Example: with newDescript "Cash", a
                                    // column 2 holding "(blank)" gives "CashzzzzzTotal", and any
                                    // other text gives "CashTotal".
                                    if (Convert.ToString(((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[RowB, 2]).Value) != null && Convert.ToString(((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[RowB, 2]).Value).IndexOf("(blank)") >= 0)
                                    {
                                        sAccDescript = string.Concat(newDescript, "zzzzzTotal");
                                    }
                                    else
                                    {
                                        sAccDescript = string.Concat(newDescript, "Total");
                                    }
                                    // sAccDescript is passed by ref, so OutputAccountUseInSheet4
                                    // may change it, while newDescript stays as the subgroup
                                    // prefix for further subtotals.
                                    OutputAccountUseInSheet4(2, RowB, sGroup, newBc, ref sAccDescript, sBalanceSheetAcc, strFund_Ref, false);
                                }
                            }
                            else if (LegacyReport.GetRowType(RowB) == "G5")
                            {
                                // The row type here comes from LegacyReport.GetRowType rather than
                                // a direct read of column 3. The test looks for "blank" without
                                // parentheses, so "(blank)" matches too.
                                if (Convert.ToString(((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[RowB, 2]).Value) != null && Convert.ToString(((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[RowB, 2]).Value).IndexOf("blank") >= 0)
                                {
                                    // Overwriting newDescript means a later SUBTOTAL row with no
                                    // new SUBGROUP row in between builds its description from this
                                    // value.
                                    newDescript = "(blank)";
                                    OutputAccountUseInSheet4(5, RowB, sType, newBc, ref newDescript, sBalanceSheetAcc, strFund_Ref, false);
                                }
                            }
                        }
                        else
                        {
                            // A JE row moves RowA on by one and leaves RowB where it was.
                            RowA = RowA + 1;
                            // continue skips the increments at the end of the loop, so a JE row
                            // inserts nothing into Sheet 4 and RowB is unchanged.
                            continue;
                        }
                    }
                    else
                    {
                        //  There is no more account code in Sheet 2
                        ((_Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[4]).Select();

                        // When iType is 5, no marker is written and the row above is left as it
                        // is.
                        if ((iType != 5))
                        {
                            //  If the previous row of Sheet 4 is already marked "-4", delete it
                            if (Convert.ToString(((Range)((Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[4]).Cells[RowB - 1, 1]).Value) == "-4")
                            {
                                ((Range)LegacyReportsGlobalVariables.oxlAPP.Rows[RowB - 1]).Delete();
                                // Deleting row RowB-1 shifts the rows below it up by one, so RowB
                                // steps back to keep addressing the row that followed it. The
                                // marker written next therefore replaces the removed one instead
                                // of sitting directly under it.
                                RowB = RowB - 1;
                            }

                            ((Range)((Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[4]).Cells[RowB, 1]).Value2 = "-4";
                        }
                        // The break leads to the Sheet 2 activation after the loop, which runs
                        // only on this normal exit.
                        break;
                    }
                    // Both cursors advance for every copied row, including rows whose column-3
                    // code matched none of the branches above, since those rows are still copied.
                    RowA = RowA + 1;
                    RowB = RowB + 1;
                }
                ((_Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[2]).Activate();
            }
            catch (Exception ex)
            {
                // The exception is swallowed after tracing and the message box, so the caller gets
                // no signal. Sheet 4 may be left partly filled and still active.
                GaldalinTrace.WriteException(ex);
                AppMessageBox.ShowError(Galdalin.CommonLibrary.Reflector.GetFunctionName(true), ex);
            }
        }
        #endregion
    }
}
