/*
 * Lists each journal-entry line of the current trial balance beneath its account row on the active
 * Excel sheet, inserting detail rows, reference columns and outline groups as it goes.
 * ProcessJEinTB reads the lines through one SQL query sorted by account, then mapping UID, then
 * entry number, and walks the recordset once. An outer loop finds each account's row and an inner
 * loop consumes that account's records, writing each one into the column that GetTBColumnIndex
 * returns for its UID. The shared counter _sheet1Bottom, the HeaderCollection column positions and
 * the cellRef lookup are all kept in step with every row or column inserted.
 */
using Microsoft.CSharp.RuntimeBinder;
using Microsoft.Office.Interop.Excel;
using Microsoft.VisualBasic;
using PostSharp.Aspects;
using PostSharp.Aspects.Internals;
using UpgradeHelpers.VB6.DB.ADO;
using Galdalin.CommonLibrary.Office;
using Galdalin.TrialBalance.DAL.DTO;
using Galdalin.TrialBalance.DataLayer;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.Infrastructure.ConcreteTypes;
using System;
using System.Data;
using System.Drawing;
using System.Runtime.CompilerServices;
using UpgradeHelpers.Interfaces;
using UpgradeHelpers.VB6.Enums;

namespace Galdalin.TrialBalance.LegacyReports
{
    public partial class LegacyUnclassifiedDetailReport : LegacyReport
    {
        /// <summary>
        /// blnLSReport drops the view filter from the query and, instead of using the two columns
        /// left of each amount column, creates or looks up "ID-" and "UQ-" columns for every UID.
        /// </summary>
        private void ProcessJEinTB(bool blnLSReport = false)
        {
            string sqlStmt = string.Empty;
            string acct = string.Empty;
            string uid = string.Empty;
            string posamt = string.Empty;
            // Starts null and is passed by ref to every GetTBColumnIndex call, so the helper can
            // fill and reuse it as the column lookup; the LS branch later removes keys from it.
            Scripting.Dictionary cellRef = null;
            // As used in the Cells call below, col is the row (13) and row is the column (5), so
            // the account search starts at E13.
            int row = 5, col = 13, offBalRow, JE_ColNumber;
            double difference;

            // Both queries return one row per journal-entry detail line with the same columns;
            // only the non-LS query also limits the mapping columns to iColumnViewID.
            if (blnLSReport)
            {
                sqlStmt = "SELECT DISTINCT  jh.JournalEntryNo AS JE_Num, jd.JournalEntryDetailIntID AS JD_UID, a.AccountCharNo AS Account,m.BalanceTypePeriodMappingIntID AS UID, m.Abbreviation AS Abbrev, jd.Debit, jd.Credit FROM  JournalEntryHeader AS jh INNER JOIN BalanceTypePeriodMapping AS m INNER JOIN luBalanceType AS t ON   m.BalanceTypeIntID = t.BalanceTypeIntID ON   (jh.JournalEntryTypeIntID = t.BalanceTypeIntID AND   jh.TrialBalanceIntID = m.TrialBalanceIntID) INNER JOIN ViewColumns AS v ON   (m.BalanceTypePeriodMappingIntID = v.BalanceTypePeriodMappingIntID AND   m.TrialBalanceIntID = v.TrialBalanceIntID) INNER JOIN Account AS a ON a.TrialBalanceIntID = v.TrialBalanceIntID INNER JOIN JournalEntryDetail AS jd ON (a.AccountIntID = jd.AccountIntID AND   jd.TrialBalanceIntID = a.TrialBalanceIntID) AND   jh.JournalEntryGuid = jd.JournalEntryGuid WHERE    jh.TrialBalanceIntID = " + LegacyReportsGlobalVariables.gTrialBalanceIntID.ToString() + " ORDER BY    a.AccountCharNo, m.BalanceTypePeriodMappingIntID, jh.JournalEntryNo ";
            }
            else
            {
                sqlStmt = "SELECT DISTINCT  jh.JournalEntryNo AS JE_Num, jd.JournalEntryDetailIntID AS JD_UID, a.AccountCharNo AS Account,m.BalanceTypePeriodMappingIntID AS UID, m.Abbreviation AS Abbrev, jd.Debit, jd.Credit FROM   JournalEntryHeader AS jh INNER JOIN BalanceTypePeriodMapping AS m INNER JOIN luBalanceType AS t ON   m.BalanceTypeIntID = t.BalanceTypeIntID ON   (jh.JournalEntryTypeIntID = t.BalanceTypeIntID AND   jh.TrialBalanceIntID = m.TrialBalanceIntID) INNER JOIN ViewColumns AS v ON   (m.BalanceTypePeriodMappingIntID = v.BalanceTypePeriodMappingIntID AND   m.TrialBalanceIntID = v.TrialBalanceIntID) INNER JOIN Account AS a ON a.TrialBalanceIntID = v.TrialBalanceIntID INNER JOIN JournalEntryDetail AS jd ON (a.AccountIntID = jd.AccountIntID AND   jd.TrialBalanceIntID = a.TrialBalanceIntID) AND   jh.JournalEntryGuid = jd.JournalEntryGuid WHERE   v.ViewIntId = " + iColumnViewID.ToString() + " AND   jh.TrialBalanceIntID = " + LegacyReportsGlobalVariables.gTrialBalanceIntID.ToString() + " ORDER BY   a.AccountCharNo, m.BalanceTypePeriodMappingIntID, jh.JournalEntryNo";
            }

            // An empty result leaves the sheet untouched.
            ADORecordSetHelper rsJE = LegacyReportsGlobalVariables.gConnectionObject.GetConnDataSetCI(sqlStmt);
            //check for eof
            if ((rsJE.EOF)) { return; }

            //start loop at first JE
            string JEColText, JENumColText;
            // acct is the account the inner loop is consuming; records with a different account
            // end that loop so the outer loop can find the new account's row.
            acct = System.Convert.ToString(rsJE["Account"]);
            uid = System.Convert.ToString(rsJE["UID"]);
            // Each record is either written, skipped by MoveNext, or left current after a break so
            // the next pass re-finds its account, so the loop ends only at EOF.
            while ((!rsJE.EOF))
            {
                // xlColor later holds the header cell being styled. The next statements select E13
                // down to one row past _sheet1Bottom and Find the record's account as a whole-cell
                // match on formulas, searching by rows from the active cell onward.
                Range xlColor = null;
                //select account           
                LegacyReportsGlobalVariables.oxlAPP.Range[(Range)LegacyReportsGlobalVariables.oxlAPP.Cells[col, row], (Range)LegacyReportsGlobalVariables.oxlAPP.Cells[_sheet1Bottom + 1, row]].Select();
                //send to first JE time
                Range jeAcctRng = ((Range)LegacyReportsGlobalVariables.oxlAPP.Selection).Find(rsJE["Account"], LegacyReportsGlobalVariables.oxlAPP.ActiveCell,
                   XlFindLookIn.xlFormulas, XlLookAt.xlWhole, XlSearchOrder.xlByRows, XlSearchDirection.xlNext, false);

                //check to see if JE Account was found
                if (jeAcctRng != null)
                {
                    // The found cell becomes active so its row can be read; that row is the
                    // account's balance row and the anchor for all detail rows.
                    jeAcctRng.Activate();
                    int currentRow = LegacyReportsGlobalVariables.oxlAPP.ActiveCell.Row;

                    if (currentRow > 0)
                    {
                        // offBalRow stays fixed while currentRow grows with each inserted row, so
                        // the gap between them is the number of detail rows to group.
                        offBalRow = currentRow;
                        int uid_;
                        // detailOffsetRow is the next detail row below offBalRow for the current
                        // UID; posamt_ is one more than the number of rows inserted so far for
                        // this account.
                        int detailOffsetRow = 1;
                        int posamt_ = 1;

                        // posamt is reused here as the UID key for the lookup and later as the
                        // negative amount text.
                        posamt = System.Convert.ToString(rsJE["UID"]);
                        uid_ = System.Convert.ToInt32(rsJE["UID"]);

                        //05/12/2009 - Convert to use GetTBColumnIndex instead
                        JE_ColNumber = LegacyReportsStaticFunctions.GetTBColumnIndex(ref cellRef, ref posamt);
                        // If the first record's UID has no column, only that record is skipped;
                        // the others are looked up again on the next pass.
                        if ((JE_ColNumber > 0))
                        {
                            // iterate through the rset
                            while ((!rsJE.EOF))
                            {
                                //05/12/2009 - Convert to use GetTBColumnIndex instead
                                string uidStr = System.Convert.ToString(rsJE["UID"]);
                                // Each record can belong to a different mapping column, so the
                                // amount column is looked up again for every record.
                                JE_ColNumber = LegacyReportsStaticFunctions.GetTBColumnIndex(ref cellRef, ref uidStr);

                                //08/28/09 - added following if statement to address issue with multiple accounts with same AccountValue
                                if (System.Convert.ToString(rsJE["Account"]) == acct)
                                {

                                    // Records arrive sorted by UID within an account, so a change
                                    // of UID means a new column whose detail rows start again at
                                    // offset 1.
                                    if (uid_ == System.Convert.ToDouble(rsJE["UID"]))
                                    {
                                        // A row is inserted only when this UID needs more rows
                                        // than earlier UIDs used. Example: UID A has 3 lines,
                                        // inserting offsets 1 to 3 and leaving posamt_ at 4; UID B
                                        // then has 4 lines, reusing offsets 1 to 3 and inserting
                                        // only at offset 4.
                                        if (posamt_ <= detailOffsetRow)
                                        {
                                            // Inserting pushes everything below down by one, so
                                            // _sheet1Bottom and currentRow are raised to keep the
                                            // search range and the group size right.
                                            LegacyReportsGlobalVariables.oxlAPP.Rows[(offBalRow + detailOffsetRow)].Insert();
                                            LegacyReportsGlobalVariables.oxlAPP.Rows[(offBalRow + detailOffsetRow)].ClearContents();
                                            // Column 3 of each new detail row is marked "G4".
                                            LegacyReportsGlobalVariables.oxlAPP.Cells[(offBalRow + detailOffsetRow), 3].Value2 = "G4";
                                            ++_sheet1Bottom;
                                            ++currentRow;
                                            ++posamt_;
                                        }
                                    }
                                    else
                                    {
                                        // No row is inserted for the first record of a new UID,
                                        // because offset 1 already exists from the account's first
                                        // UID.
                                        uid_ = System.Convert.ToInt32(rsJE["UID"]);
                                        detailOffsetRow = 1;
                                    }

                                    //07/10/2008 - made changes to following code to address issue with getting misaligned under
                                    //convenient and JE has a 3 column structure
                                    if ((JE_ColNumber > 0))
                                    {
                                        // JEOffSetCol1 receives the JD_UID and JEOffSetCol2 the
                                        // "Abbrev - JE_Num" reference, both on the same detail row
                                        // as the amount.
                                        int JEOffSetCol1 = 0;
                                        int JEOffSetCol2 = 0;
                                        // need to add the columns
                                        if (blnLSReport)
                                        {
                                            JEOffSetCol1 = 0;
                                            JEOffSetCol2 = 0;
                                            // These keys name the per-UID detail columns; a result
                                            // of 0 from GetTBColumnIndex means the column does not
                                            // exist yet.
                                            JEColText = "ID-" + uid_.ToString();
                                            JENumColText = "UQ-" + uid_.ToString();

                                            //check for duplicates
                                            JEOffSetCol1 = LegacyReportsStaticFunctions.GetTBColumnIndex(ref cellRef, ref JEColText);
                                            JEOffSetCol2 = LegacyReportsStaticFunctions.GetTBColumnIndex(ref cellRef, ref JENumColText);

                                            // The reference column is created first, at the amount
                                            // column's position, pushing the amount column one to
                                            // the right.
                                            if (JEOffSetCol2 == 0)
                                            {
                                                // The key is removed from cellRef before the column
                                                // is created, so cellRef is left without an entry
                                                // for it.
                                                cellRef.Remove(JENumColText);

                                                LegacyReportsGlobalVariables.oxlAPP.Columns[JE_ColNumber].Insert();

                                                JEOffSetCol2 = JE_ColNumber;

                                                LegacyReportsGlobalVariables.oxlAPP.Columns[JEOffSetCol2].NumberFormat = "@";
                                                // Row 10 carries the lookup key and row 11 the
                                                // visible heading; text format keeps reference
                                                // values such as "BS - 102" from being
                                                // reinterpreted.
                                                LegacyReportsGlobalVariables.oxlAPP.Cells[10, JEOffSetCol2].Value2 = JENumColText;


                                                LegacyReportsGlobalVariables.oxlAPP.Cells[11, JEOffSetCol2].Activate();

                                                xlColor = LegacyReportsGlobalVariables.oxlAPP.ActiveCell;
                                                xlColor.Value2 = "JE Ref#";

                                                ExtensionFunctions_ExcelFont.SetBoldSafely(xlColor.Font, true);
                                                ExtensionFunctions_ExcelFont.SetColorIndexSafely(xlColor.Font, 2);


                                                LegacyReportsGlobalVariables.oxlAPP.Columns[JEOffSetCol2].Select();

                                                LegacyReportsGlobalVariables.oxlAPP.Columns[JEOffSetCol2].ColumnWidth = 15;
                                                LegacyReportsGlobalVariables.oxlAPP.Selection.HorizontalAlignment = XlHAlign.xlHAlignCenter;

                                                // HeaderCollection stores 1-based sheet columns at
                                                // 0-based indexes; every header at or right of the
                                                // inserted column moves one right, so later header
                                                // writes stay aligned.
                                                for (int i = 1; (i <= HeaderCollection.Count); ++i)
                                                {
                                                    if (System.Convert.ToDouble(((CellInfo)HeaderCollection[i - 1]).Column) >= System.Convert.ToDouble(JE_ColNumber))
                                                    {
                                                        ((CellInfo)HeaderCollection[i - 1]).Column = (short)(((CellInfo)HeaderCollection[i - 1]).Column + 1);
                                                    }
                                                }

                                                // if no JECOl#
                                                ++JE_ColNumber;
                                            }

                                            // The ID column is inserted at the reference column's
                                            // position, so it lands to its left. Example: amount
                                            // at 20 becomes ref 20 and amount 21, then ID 20, ref
                                            // 21 and amount 22.
                                            if (JEOffSetCol1 == 0)
                                            {
                                                //shift right one
                                                cellRef.Remove(JEColText);

                                                LegacyReportsGlobalVariables.oxlAPP.Columns[JEOffSetCol2].Insert();
                                                // Both indexes follow the shift: ID takes the old
                                                // reference position and the reference column moves
                                                // one right.
                                                JEOffSetCol1 = JEOffSetCol2;
                                                ++JEOffSetCol2;

                                                LegacyReportsGlobalVariables.oxlAPP.Cells[10, JEOffSetCol1].Value2 = JEColText;

                                                LegacyReportsGlobalVariables.oxlAPP.Cells[11, JEOffSetCol1].Activate();

                                                xlColor = LegacyReportsGlobalVariables.oxlAPP.ActiveCell;
                                                xlColor.Value2 = JEColText;

                                                ExtensionFunctions_ExcelFont.SetBoldSafely(xlColor.Font, true);
                                                ExtensionFunctions_ExcelFont.SetColorIndexSafely(xlColor.Font, 2);

                                                for (int i = 1; (i <= HeaderCollection.Count); ++i)
                                                {
                                                    if (System.Convert.ToDouble(((CellInfo)HeaderCollection[i - 1]).Column) >= System.Convert.ToDouble(JE_ColNumber))
                                                    {
                                                        ((CellInfo)HeaderCollection[i - 1]).Column = (short)(((CellInfo)HeaderCollection[i - 1]).Column + 1);
                                                    }
                                                }

                                                // if no JECOl#
                                                ++JE_ColNumber;
                                            }
                                        }
                                        else
                                        {
                                            // In the non-LS layout the sheet already has the ID
                                            // and reference columns directly left of each amount
                                            // column.
                                            JEOffSetCol1 = (JE_ColNumber - 2);
                                            JEOffSetCol2 = (JE_ColNumber - 1);
                                        }

                                        // Detail values go on the row at offset detailOffsetRow
                                        // under the account, in the three columns worked out
                                        // above.
                                        LegacyReportsGlobalVariables.oxlAPP.Cells[(offBalRow + detailOffsetRow), JEOffSetCol1].Value2 = rsJE["JD_UID"];

                                        LegacyReportsGlobalVariables.oxlAPP.Cells[(offBalRow + detailOffsetRow), JEOffSetCol2].Formula = System.Convert.ToString(rsJE["Abbrev"]) + " - " + System.Convert.ToString(rsJE["JE_Num"]);
                                        // Debit minus credit gives one signed amount. Example:
                                        // debit 1500 and credit 250 give 1250, shown as 1,250.00
                                        // in black.
                                        difference = System.Convert.ToDouble(rsJE["Debit"]) - System.Convert.ToDouble(rsJE["Credit"]);
                                        if ((difference > 0))
                                        {
                                            // The leading apostrophe makes Excel keep the
                                            // formatted amount as text; the trailing space matches
                                            // the width of the closing parenthesis used for
                                            // negatives.
                                            LegacyReportsGlobalVariables.oxlAPP.Cells[(offBalRow + detailOffsetRow), JE_ColNumber].Formula = "'" + (difference.ToString("##,##0.00")) + " ";
                                            // Interop Color values are BGR, so 0x0 is black here
                                            // and 0xff below is red.
                                            LegacyReportsGlobalVariables.oxlAPP.Cells[(offBalRow + detailOffsetRow), JE_ColNumber].Font.Color = System.Convert.ToDouble(0x0);
                                        }
                                        else
                                        {
                                            //negative
                                            //ticket19148 10/08/09 - modified to add abs() when difference is used
                                            posamt = "'(" + ((-difference).ToString("##,##0.00")) + ")";
                                            // A zero difference also lands here. Negating before
                                            // formatting puts the amount in parentheses without a
                                            // minus sign, e.g. -250 becomes "(250.00)".
                                            LegacyReportsGlobalVariables.oxlAPP.Cells[(offBalRow + detailOffsetRow), JE_ColNumber].Value2 = posamt;
                                            LegacyReportsGlobalVariables.oxlAPP.Cells[(offBalRow + detailOffsetRow), JE_ColNumber].Font.Color = System.Convert.ToDouble(0xff);
                                        }
                                        // Both branches then get the same number format and right
                                        // alignment.
                                        LegacyReportsGlobalVariables.oxlAPP.Cells[(offBalRow + detailOffsetRow), JE_ColNumber].NumberFormat = "#,##0.00_);[Red](#,##0.00)";
                                        LegacyReportsGlobalVariables.oxlAPP.Cells[(offBalRow + detailOffsetRow), JE_ColNumber].HorizontalAlignment = Microsoft.Office.Interop.Excel.Constants.xlRight;
                                        acct = System.Convert.ToString(rsJE["Account"]);
                                        // Advances to the next detail row for this UID; it resets
                                        // to 1 when the UID changes.
                                        ++detailOffsetRow;
                                    }

                                }
                                else
                                {
                                    // On an account change the record is not consumed: the break
                                    // leaves it current for the outer loop, and posamt_ is reset
                                    // for the next account.
                                    posamt_ = 1;
                                    break;
                                }
                                rsJE.MoveNext();
                            }
                        }
                        else
                        {
                            // Skips only the record whose UID had no column in the lookup.
                            rsJE.MoveNext();
                        }


                        //05/12/09 - Excel 2007 fails here
                        //2002 and 2003 protected with "group" function not allows sheet to be formatted right through group function
                        if ((currentRow > offBalRow))
                        {
                            ((Range)LegacyReportsGlobalVariables.oxlAPP.Rows[(Conversion.Str((offBalRow + 1)).Trim() + ":" + Conversion.Str(currentRow).Trim())]).Select();
                            ((Range)LegacyReportsGlobalVariables.oxlAPP.Selection).Rows.Group();
                            // Once the new detail rows (offBalRow+1 through currentRow) are
                            // grouped, CallDoEvents runs before the detail state is set.
                            // Conversion.Str pads positive numbers with a leading space, which is
                            // why both row numbers are trimmed to build the row range.
                            GlobalFunctions.CallDoEvents();

                            if (_bShowJEDetail)
                            {
                                // _bShowJEDetail decides whether the new group opens expanded or
                                // collapsed. Versions below 12 use ShowDetail on the first detail
                                // row; later ones use the SHOW.DETAIL macro with 1 for rows at
                                // offBalRow.
                                if ((Conversion.Val(LegacyReportsGlobalVariables.oxlAPP.Version) < 12))
                                {
                                    ((Range)LegacyReportsGlobalVariables.oxlAPP.Rows[(offBalRow + 1)]).ShowDetail = true;
                                }
                                else
                                {
                                    //pivot table is hosed when user has GroupShowDetail enabled for Excel 2007/2010
                                    LegacyReportsGlobalVariables.oxlAPP.ExecuteExcel4Macro("SHOW.DETAIL(1," + offBalRow + ",TRUE)");
                                }
                            }
                            else
                            {
                                // Same version split as above, but collapsing the group.
                                if ((Conversion.Val(LegacyReportsGlobalVariables.oxlAPP.Version) < 12))
                                {
                                    ((Range)LegacyReportsGlobalVariables.oxlAPP.Rows[(offBalRow + 1)]).ShowDetail = false;
                                }
                                else
                                {
                                    //pivot table is hosed when user has GroupShowDetail enabled for Excel 2007/2010
                                    LegacyReportsGlobalVariables.oxlAPP.ExecuteExcel4Macro("SHOW.DETAIL(1," + offBalRow + ",FALSE)");
                                }
                            }

                            ((Worksheet)LegacyReportsGlobalVariables.oxlAPP.ActiveSheet).Outline.SummaryRow = XlSummaryRow.xlSummaryAbove;
                        }

                        // The inner loop may have read the last record; reading fields at EOF in
                        // the next statement would fail, so the outer loop ends here.
                        if (rsJE.EOF) { break; }
                    }

                    // The current record is the first line of the next account, so acct follows it
                    // before the outer loop searches for that account.
                    acct = System.Convert.ToString(rsJE["Account"]);
                }
                else
                {
                    rsJE.MoveNext();
                }
            }
        }

    }
}
