/*
 * Writes journal-entry detail lines under each account row of the open Excel trial-balance sheet.
 * It queries the entry details of the current trial balance, ordered by account and then by
 * balance-type mapping, and finds each account's row in column E. Under that row it inserts one
 * detail row per entry and writes the detail ID, an "Abbrev - JE_Num" reference and the signed net
 * amount into columns tied to the entry's mapping, which FindColumnInRow10 locates. Local
 * statutory reports look up or insert "ID-" and "UQ-" columns before the mapping's column and
 * shift the CellInfo positions in HeaderCollection; other reports use the two columns already in
 * front of it. The inserted rows are then grouped as an outline and expanded or collapsed per
 * bShowJEDetail, while Sheet1Bottom, HeaderCollection and Excel's selection and active cell act as
 * shared state.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;

using UpgradeHelpers.VB6.DB.ADO;
using UpgradeHelpers.VB6;
using UpgradeHelpers.VB6.CompilerServices;
using UpgradeHelpers.VB6.CodeDomExt;
using UpgradeHelpers.VB6.Utils;

using Microsoft.VisualBasic;
using stdole;
using Galdalin.CommonLibrary.Office;
using PostSharp.Patterns.Diagnostics;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.CommonLibrary.Tracing.Logging;
using Galdalin.TrialBalance.Infrastructure;
namespace Galdalin.TrialBalance.LegacyReports
{
	public partial class LegacyUnclassifiedSummaryReport
		: LegacyReport
    {
        /// <summary>
        ///		Build the report of Journal Entries that affect an account. <paramref name="blnLSReport=True"/>
        ///		includes all columns in the report. Otherwise, only those columns included in the
        ///		Current Balance Source view are included.
        /// </summary>
        /// <param name="blnLSReport"></param>
        /// <returns></returns>
        private object ProcessJEinTB(bool blnLSReport = false)
        {
            // The timer is disposed when the using block ends, whether the method returns normally
            // or throws.
            using (new FunctionTimer())
            {
                string strSQL = String.Empty;
                // Row of the account being filled; it moves down one per inserted detail row, so
                // afterwards it holds the last detail row.
                int iJEStartRow = 0;
                string strCol = String.Empty;
                // Column of the current record's mapping, found by its ID in row 10; zero when no
                // such column exists.
                int iTBCol = 0;
                int iUID = 0;
                // Row where the account was found; the entry in position n is written at iJEHdrRow
                // + n.
                int iJEHdrRow = 0;
                // 1-based position of the next entry under the current mapping; reset to 1
                // whenever the mapping ID changes within an account.
                int iJECnt = 0;
                // One more than the number of detail rows already inserted for the current
                // account; a row is inserted only when iJECnt catches up with it.
                int iRangeCnt = 0;
                Microsoft.Office.Interop.Excel.Range RangeCell = null;
                string sAmount = String.Empty;
                // Passed as the column index of Cells, so the account search covers column E.
                int iSearchRow = 5;
                // Passed as the row index of Cells, so the account search starts at row 13.
                int iSearchCol = 13;
                ADORecordSetHelper rsRecordset = null;
                // Column holding the "ID-" header of the current mapping.
                int iLookFor = 0;
                // Column holding the "UQ-" header of the current mapping.
                int iWhereFound = 0;
                string sLookFor = String.Empty;
                string sLookFor2 = String.Empty;
                //	Pass in a flag to specify whether it is a Local Statutory Report or not
                if (blnLSReport)
                {
                    // Include the SQL for column UD
                    strSQL = "SELECT DISTINCT " + " jh.JournalEntryNo AS JE_Num, " + " jd.JournalEntryDetailIntID AS JD_UID, " + " a.AccountCharNo AS Account," + "m.BalanceTypePeriodMappingIntID AS UID, " +
                          "m.Abbreviation AS Abbrev, " + "jd.Debit, " + "jd.Credit " + "FROM  JournalEntryHeader AS jh " + "INNER JOIN BalanceTypePeriodMapping AS m " + "INNER JOIN luBalanceType AS t ON " + "m.BalanceTypeIntID = t.BalanceTypeIntID ON " +
                          "(jh.JournalEntryTypeIntID = t.BalanceTypeIntID AND " + "jh.TrialBalanceIntID = m.TrialBalanceIntID) " + "INNER JOIN ViewColumns AS v ON " + "(m.BalanceTypePeriodMappingIntID = v.BalanceTypePeriodMappingIntID AND " +
                          "m.TrialBalanceIntID = v.TrialBalanceIntID) " + "INNER JOIN Account AS a " + "INNER JOIN JournalEntryDetail AS jd ON (a.AccountIntID = jd.AccountIntID AND " +
                          "jd.TrialBalanceIntID = a.TrialBalanceIntID) ON " + "jh.JournalEntryGuid = jd.JournalEntryGuid " + "WHERE " + " jh.TrialBalanceIntID = " +
                          LegacyReportsGlobalVariables.gTrialBalanceIntID + " ORDER BY " + "a.AccountCharNo, m.BalanceTypePeriodMappingIntID";
                }
                else
                {
                    // For any other report - insert the Current Balance Source view columns using the Reporting Column ID
                    strSQL = "SELECT DISTINCT " + " jh.JournalEntryNo AS JE_Num, " + " jd.JournalEntryDetailIntID AS JD_UID, " + " a.AccountCharNo AS Account," + "m.BalanceTypePeriodMappingIntID AS UID, " +
                          "m.Abbreviation AS Abbrev, " + "jd.Debit, " + "jd.Credit " + "FROM " + " JournalEntryHeader AS jh " + "INNER JOIN BalanceTypePeriodMapping AS m " + "INNER JOIN luBalanceType AS t ON " +
                          "m.BalanceTypeIntID = t.BalanceTypeIntID ON " + "(jh.JournalEntryTypeIntID = t.BalanceTypeIntID AND " + "jh.TrialBalanceIntID = m.TrialBalanceIntID) " +
                          "INNER JOIN ViewColumns AS v ON " + "(m.BalanceTypePeriodMappingIntID = v.BalanceTypePeriodMappingIntID AND " + "m.TrialBalanceIntID = v.TrialBalanceIntID) " +
                          "INNER JOIN Account AS a " + "INNER JOIN JournalEntryDetail AS jd ON (a.AccountIntID = jd.AccountIntID AND " + "jd.TrialBalanceIntID = a.TrialBalanceIntID) ON " +
                          "jh.JournalEntryGuid = jd.JournalEntryGuid " + "WHERE " + "v.ViewIntId = " + iColumnViewID + " AND " + " jh.TrialBalanceIntID = " + LegacyReportsGlobalVariables.gTrialBalanceIntID + " ORDER BY " +
                          "a.AccountCharNo, m.BalanceTypePeriodMappingIntID";
                }
                // Both query variants order by account and then by mapping ID, which the loops
                // rely on: one account's entries are contiguous, and within it those of one
                // mapping come together. DISTINCT drops repeats that the ViewColumns join would
                // add, since the statutory variant does not filter by view.
                rsRecordset = LegacyReportsGlobalVariables.gConnectionObject.GetConnDataSetCI(strSQL);
                iLookFor = 0;
                iWhereFound = 0;
                sLookFor = String.Empty;
                sLookFor2 = String.Empty;
                // An empty result leaves the worksheet untouched.
                if (!rsRecordset.EOF)
                {
                    // strCol holds the account whose entries are being written; the inner loop
                    // stops at the first record with a different account.
                    strCol = Convert.ToString(rsRecordset["Account"]);
                    while (!rsRecordset.EOF)
                    {
                        // Selects column E from row 13 to one row below Sheet1Bottom, the area
                        // holding account numbers, so Find searches only there.
                        LegacyReportsGlobalVariables.oxlAPP.get_Range((Microsoft.Office.Interop.Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[iSearchCol, iSearchRow], (Microsoft.Office.Interop.Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[Sheet1Bottom + 1, iSearchRow]).Select();
                        // Finds a cell whose whole formula text equals the record's account, going
                        // by rows and starting after the active cell, wrapping round; null when
                        // the account is not in the range.
                        RangeCell = LegacyReportsGlobalVariables.oxlAPP.Selection.Find(rsRecordset["Account"], LegacyReportsGlobalVariables.oxlAPP.ActiveCell, Microsoft.Office.Interop.Excel.XlFindLookIn.xlFormulas, Microsoft.Office.Interop.Excel.XlLookAt.xlWhole, Microsoft.Office.Interop.Excel.XlSearchOrder.xlByRows, Microsoft.Office.Interop.Excel.XlSearchDirection.xlNext, false, Type.Missing, Type.Missing);
                        if (!(RangeCell == null))
                        {
                            // The found cell becomes the active cell so its row can be read next.
                            RangeCell.Activate();
                            iJEStartRow = LegacyReportsGlobalVariables.oxlAPP.ActiveCell.Row;
                            if (iJEStartRow > 0)
                            {
                                // The account row is the anchor; all its entries are written in
                                // rows directly beneath it.
                                iJEHdrRow = iJEStartRow;
                                iUID = Convert.ToInt32(rsRecordset["UID"]);
                                // Both counters start at 1, so the first entry inserts a row right
                                // under the account row.
                                iRangeCnt = 1;
                                iJECnt = 1;
                                // If the first record's mapping has no column in row 10, that
                                // record is skipped and the next record is searched for afresh.
                                iTBCol = LegacyReportsStaticFunctions.FindColumnInRow10(Convert.ToString(rsRecordset["UID"]));
                                if (iTBCol > 0)
                                {
                                    while (!rsRecordset.EOF)
                                    {
                                        // Recomputed for every record because one account's
                                        // mappings sit in different columns, and columns inserted
                                        // below also move them.
                                        iTBCol = LegacyReportsStaticFunctions.FindColumnInRow10(Convert.ToString(rsRecordset["UID"]));
                                        // Example: three entries under mapping 7 and then two
                                        // under mapping 9 insert rows at header+1 to header+3
                                        // while iRangeCnt climbs to 4; mapping 9 resets iJECnt to
                                        // 1, and since 4 exceeds 1 and 2, its entries fill the
                                        // first two existing rows without inserting.
                                        if (Convert.ToString(rsRecordset["Account"]) == strCol)
                                        {
                                            // Accounts still match
                                            if (iUID == Convert.ToDouble(rsRecordset["UID"]))
                                            {
                                                // The JE matches the Column UID so check if we need to insert the Hdr Row
                                                if (iRangeCnt <= iJECnt)
                                                {
                                                    ((Microsoft.Office.Interop.Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Rows[iJEHdrRow + iJECnt, Type.Missing]).Insert();
                                                    // Clear the contents of the inserted JE row
                                                    ((Microsoft.Office.Interop.Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Rows[iJEHdrRow + iJECnt, Type.Missing]).ClearContents();
                                                    // Set the textual reference G4 in column C of the JE row
                                                    ((Microsoft.Office.Interop.Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[iJEHdrRow + iJECnt, 3]).Value2 = "G4";
                                                    // Each inserted row pushes the sheet's last row
                                                    // down, so Sheet1Bottom grows to keep the next Find
                                                    // range covering every account.
                                                    Sheet1Bottom = Sheet1Bottom + 1;
                                                    // Tracks the last detail row so the grouping step
                                                    // knows how far the inserted block reaches.
                                                    iJEStartRow = iJEStartRow + 1;
                                                    iRangeCnt = iRangeCnt + 1;
                                                }
                                            }
                                            else
                                            {
                                                // A new mapping in the same account starts its
                                                // entries again at the first detail row.
                                                iUID = Convert.ToInt32(rsRecordset["UID"]);
                                                iJECnt = 1;
                                            }
                                            // Check for the TB Column before continuing
                                            if (iTBCol > 0)
                                            {
                                                if (blnLSReport)
                                                {
                                                    // Find an existing column or insert a column after the last column in this range
                                                    iLookFor = 0;
                                                    iWhereFound = 0;
                                                    // The two header labels for this mapping: "ID-"
                                                    // marks the detail-ID column and "UQ-" the
                                                    // entry-reference column.
                                                    sLookFor2 = "ID-" + iUID.ToString();
                                                    sLookFor = "UQ-" + iUID.ToString();
                                                    // Look back through the columns in row 10 down to column E
                                                    for (int i = iTBCol - 1; i >= 5; i--)
                                                    {
                                                        // The scan runs right to left from just before the
                                                        // mapping column down to column E and overwrites on
                                                        // each match, so a label found more than once
                                                        // resolves to its leftmost column.
                                                        if (((Microsoft.Office.Interop.Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[10, i]).Text.ToString() == sLookFor2)
                                                        {
                                                            iLookFor = i;
                                                        }
                                                        if (((Microsoft.Office.Interop.Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[10, i]).Text.ToString() == sLookFor)
                                                        {
                                                            iWhereFound = i;
                                                        }
                                                    }
                                                    // No "UQ-" column yet: one is inserted at the
                                                    // mapping column, pushing the mapping column one to
                                                    // the right, then gets text format, the label in row
                                                    // 10 and the caption "JE Ref#" in row 11.
                                                    if (iWhereFound == 0)
                                                    {
                                                        ((Microsoft.Office.Interop.Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Columns[iTBCol, Type.Missing]).Insert();
                                                        iWhereFound = iTBCol;
                                                        ((Microsoft.Office.Interop.Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Columns[iWhereFound, Type.Missing]).NumberFormat = "@";
                                                        ((Microsoft.Office.Interop.Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[10, iWhereFound]).Value2 = sLookFor;
                                                        ((Microsoft.Office.Interop.Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[11, iWhereFound]).Activate();
                                                        // Row 11 carries the visible caption while row 10
                                                        // keeps the label that later lookups search for.
                                                        LegacyReportsGlobalVariables.oxlAPP.ActiveCell.Value2 = "JE Ref#";
                                                        // Set the font of this cell to bold
                                                        LegacyReportsGlobalVariables.oxlAPP.ActiveCell.Font.SetBoldSafely(true);
                                                        LegacyReportsGlobalVariables.oxlAPP.ActiveCell.Font.SetColorIndexSafely(2);
                                                        ((Microsoft.Office.Interop.Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Columns[iWhereFound, Type.Missing]).Select();
                                                        ((Microsoft.Office.Interop.Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Columns[iWhereFound, Type.Missing]).ColumnWidth = 15;
                                                        // The selection here is the new column, selected two
                                                        // lines above, so the centering covers the whole
                                                        // column.
                                                        LegacyReportsGlobalVariables.oxlAPP.Selection.HorizontalAlignment = Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignCenter;
                                                        // Loop through the columns list and increment any column larger than our insert
                                                        for (int k = 1; k <= HeaderCollection.Count; k++)
                                                        {
                                                            // HeaderCollection keeps CellInfo column positions;
                                                            // those at or right of the insertion point move up
                                                            // by one to follow their cells.
                                                            if (((CellInfo)HeaderCollection[(k - 1)]).Column >= iTBCol)
                                                            {
                                                                ((CellInfo)HeaderCollection[(k - 1)]).Column = ((CellInfo)HeaderCollection[(k - 1)]).Column + 1;
                                                            }
                                                        }
                                                        // The mapping column itself moved one to the right
                                                        // because of the insert.
                                                        iTBCol = iTBCol + 1;
                                                    }
                                                    // Find an existing column or insert a column after the last column in this range
                                                    // Next look for the header row and create it or insert a new column before it
                                                    if (iLookFor == 0)
                                                    {
                                                        ((Microsoft.Office.Interop.Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Columns[iWhereFound, Type.Missing]).Insert();
                                                        // The "ID-" column is inserted where the "UQ-"
                                                        // column stood, pushing that column right, so the
                                                        // three end up in the order ID, UQ, mapping column.
                                                        iLookFor = iWhereFound;
                                                        iWhereFound = iWhereFound + 1;
                                                        ((Microsoft.Office.Interop.Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[10, iLookFor]).Value2 = sLookFor2;
                                                        ((Microsoft.Office.Interop.Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[11, iLookFor]).Activate();
                                                        // Unlike the "UQ-" column, row 11 here repeats the
                                                        // label instead of a caption.
                                                        LegacyReportsGlobalVariables.oxlAPP.ActiveCell.Value2 = sLookFor2;
                                                        // Set the font of this cell to bold
                                                        LegacyReportsGlobalVariables.oxlAPP.ActiveCell.Font.SetBoldSafely(true);
                                                        LegacyReportsGlobalVariables.oxlAPP.ActiveCell.Font.SetColorIndexSafely(2);
                                                        // Loop through the columns list and increment any column larger than our insert
                                                        for (int k = 1; k <= HeaderCollection.Count; k++)
                                                        {
                                                            // Only positions at or right of the mapping column
                                                            // are shifted for this insert.
                                                            if (((CellInfo)HeaderCollection[(k - 1)]).Column >= iTBCol)
                                                            {
                                                                ((CellInfo)HeaderCollection[(k - 1)]).Column = ((CellInfo)HeaderCollection[(k - 1)]).Column + 1;
                                                            }
                                                        }
                                                        // The mapping column moved right once more.
                                                        iTBCol = iTBCol + 1;
                                                    }
                                                }
                                                else
                                                {
                                                    // Other reports take the detail-ID and reference
                                                    // columns to be the two directly left of the mapping
                                                    // column, with no lookup or insertion; the detail
                                                    // row then gets JD_UID in iLookFor and "Abbrev -
                                                    // JE_Num" in iWhereFound.
                                                    iLookFor = iTBCol - 2;
                                                    iWhereFound = iTBCol - 1;
                                                }
                                                // Now we can insert into both the header and the first column after the TB Column
                                                ((Microsoft.Office.Interop.Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[iJEHdrRow + iJECnt, iLookFor]).Value2 = rsRecordset["JD_UID"];
                                                ((Microsoft.Office.Interop.Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[iJEHdrRow + iJECnt, iWhereFound]).Formula = Convert.ToString(rsRecordset["Abbrev"]) + " - " + Convert.ToString(rsRecordset["JE_Num"]);
                                                // Set the Hdr Range first!
                                                if ((Convert.ToDouble(rsRecordset["Debit"]) - Convert.ToDouble(rsRecordset["Credit"])) > 0)
                                                {
                                                    ((Microsoft.Office.Interop.Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[iJEHdrRow + iJECnt, iTBCol]).Formula = "'" + StringsHelper.Format(Convert.ToDouble(rsRecordset["Debit"]) - Convert.ToDouble(rsRecordset["Credit"]), "##,##0.00") + " ";
                                                    ((Microsoft.Office.Interop.Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[iJEHdrRow + iJECnt, iTBCol]).Font.Color = ColorTranslator.ToOle(Color.Black);
                                                }
                                                else
                                                {
                                                    // The net is Debit minus Credit. Positive nets are
                                                    // written in black, such as "1,234.50 " with a
                                                    // trailing space; zero and negative nets go red in
                                                    // brackets, so Debit 0 and Credit 250 give
                                                    // "(250.00)". The leading apostrophe makes Excel
                                                    // store the value as text, so the numeric format set
                                                    // next does not reformat it.
                                                    sAmount = "'(" + StringsHelper.Format(-1 * (Convert.ToDouble(rsRecordset["Debit"]) - Convert.ToDouble(rsRecordset["Credit"])), "##,##0.00") + ")";
                                                    ((Microsoft.Office.Interop.Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[iJEHdrRow + iJECnt, iTBCol]).Value2 = sAmount;
                                                    ((Microsoft.Office.Interop.Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[iJEHdrRow + iJECnt, iTBCol]).Font.Color = ColorTranslator.ToOle(Color.Red);
                                                }
                                                // Set the number format for the JE column
                                                ((Microsoft.Office.Interop.Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[iJEHdrRow + iJECnt, iTBCol]).NumberFormat = "#,##0.00_);[Red](#,##0.00)";
                                                // Set the horizontal alignment of the amount cell to right
                                                ((Microsoft.Office.Interop.Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[iJEHdrRow + iJECnt, iTBCol]).HorizontalAlignment = Microsoft.Office.Interop.Excel.Constants.xlRight;
                                                // The amount cell is now formatted and
                                                // right-aligned; the current account is kept for the
                                                // match test on the next record.
                                                strCol = Convert.ToString(rsRecordset["Account"]);
                                                // Moves to the next detail row for the following
                                                // entry of the same mapping.
                                                iJECnt = iJECnt + 1;
                                            }
                                        }
                                        else
                                        {
                                            // A new account ends this account's block without
                                            // consuming its record, so the outer loop searches for
                                            // that account next.
                                            break;
                                        }
                                        // Records whose mapping has no column are also consumed
                                        // here, without writing anything.
                                        rsRecordset.MoveNext();
                                    }
                                }
                                else
                                {
                                    // The account's first record has a mapping with no column;
                                    // only this record is skipped.
                                    rsRecordset.MoveNext();
                                }
                                // True only when at least one detail row was inserted for this
                                // account.
                                if (iJEStartRow > iJEHdrRow)
                                {
                                    // Group the grid Rows
                                    ((Microsoft.Office.Interop.Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Rows[Conversion.Str(iJEHdrRow + 1).Trim() + ":" + Conversion.Str(iJEStartRow).Trim(), Type.Missing]).Select();
                                    // Groups rows iJEHdrRow + 1 through iJEStartRow, exactly the
                                    // inserted detail rows, as one outline level under the account
                                    // row.
                                    LegacyReportsGlobalVariables.oxlAPP.Selection.Rows.Group(Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                                    // Lets pending UI events run between Excel calls.
                                    GlobalFunctions.CallDoEvents();
                                    // Expand or Collapse the report rows
                                    if (bShowJEDetail == true)
                                    {
                                        // Expand the report detail Rows
                                        if (Conversion.Val(LegacyReportsGlobalVariables.oxlAPP.Version) < 12)
                                        {
                                            ((Microsoft.Office.Interop.Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Rows[iJEHdrRow + 1, Type.Missing]).ShowDetail = true;
                                        }
                                        else
                                        {
                                            // Excel version 12 and later use the Excel 4 macro
                                            // SHOW.DETAIL, with 1 meaning rows and the account row
                                            // number; earlier versions set ShowDetail on the first
                                            // detail row.
                                            LegacyReportsGlobalVariables.oxlAPP.ExecuteExcel4Macro("SHOW.DETAIL(1," + iJEHdrRow.ToString() + ",TRUE)");
                                        }
                                    }
                                    else
                                    {
                                        // Else collapse the Rows
                                        if (Conversion.Val(LegacyReportsGlobalVariables.oxlAPP.Version) < 12)
                                        {
                                            ((Microsoft.Office.Interop.Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Rows[iJEHdrRow + 1, Type.Missing]).ShowDetail = false;
                                        }
                                        else
                                        {
                                            // Same version split as above, but collapses the
                                            // detail rows.
                                            LegacyReportsGlobalVariables.oxlAPP.ExecuteExcel4Macro("SHOW.DETAIL(1," + iJEHdrRow.ToString() + ",FALSE)");
                                        }
                                    }
                                    // Putting summary rows above makes the account row the summary
                                    // of the grouped rows beneath it, matching where the rows were
                                    // inserted.
                                    LegacyReportsGlobalVariables.oxlAPP.ActiveSheet.Outline.SummaryRow = Microsoft.Office.Interop.Excel.XlSummaryRow.xlSummaryAbove;
                                }
                                // The inner loop consumed the last record, so there is no next
                                // account to look for.
                                if (rsRecordset.EOF)
                                {
                                    break;
                                }
                            }
                            iJEStartRow = iJEStartRow + 1;
                            // The record waiting here belongs to the next account, so strCol is
                            // moved to it before the next Find.
                            strCol = Convert.ToString(rsRecordset["Account"]);
                        }
                        else
                        {
                            // An account missing from the sheet costs only this record; the next
                            // record of the same account repeats the search.
                            rsRecordset.MoveNext();
                        }
                    }
                }
                // The result is left on the worksheet; every path returns null.
                return null;
            }
        }
    }
}
