/*
 * Fills the unclassified detail worksheet with journal-entry rows under an account row, and writes
 * group total formulas across the numeric header columns. Process_JE_in_TB queries journal entry
 * details for one account once per JE column, inserts worksheet rows where needed, and writes each
 * entry's ID, label and amount. It then groups those rows and expands or collapses them. It shares
 * the running bottom row _sheet1Bottom and the display flags with the rest of the report class.
 * ProcessGRPColumnTotal turns one template formula into a formula for each column on a given row,
 * and SysSetTBLinkRow sends G3 tokens to ProcessTBLinkRow.
 */
using System;
using System.Globalization;
using Microsoft.VisualBasic;

using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;

using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.Infrastructure;

using UpgradeHelpers.VB6.DB.ADO;

using Galdalin.TrialBalance.BL.TBLink;
using Galdalin.TrialBalance.BL.Office.TBLink;

/*LV72 Linked Reports DLL*/
namespace Galdalin.TrialBalance.LegacyReports
{


    public partial class LegacyUnclassifiedDetailReport : LegacyReport
    {
        /// <summary>
        /// Only the G3 token does any work; any other token returns without touching the sheet.
        /// </summary>
        private void SysSetTBLinkRow(string sTokenCell3B, int iType, string sGroup, string sSubGroup, int RowA, int RowB)
        {
            try
            {
                if (sTokenCell3B == "G3")//Token turns on when group/subgroup header is found in UncategorizedWP.xml.  If we find this token on path, then it's a 'row' not 'column'.
                {
                    double d1 = LegacyReportsStaticFunctions.GetMicroTime();
                    ProcessTBLinkRow(3, RowB, true, string.Empty, iType);
                    // The elapsed time of each ProcessTBLinkRow call is added to
                    // g_dProcessTBLinkRowMicroTimer, so the field holds the total across all
                    // calls, not just the last one.
                    g_dProcessTBLinkRowMicroTimer = LegacyReportsStaticFunctions.GetMicroTime() - d1 + g_dProcessTBLinkRowMicroTimer;
                }
            }
            catch (Exception exc) { throw; }
        }




        /// <summary>
        /// Returns the last row used by JE detail: my_row plus the most rows any one JE column
        /// needed. When no column finds entries, it returns my_row and does no grouping.
        /// </summary>
        private int Process_JE_in_TB(int my_row, string sGroup, string sSubGroup, string my_Account)
        {
            int iProcess_JE_in_TB = 0;
            string sql = String.Empty;
            int current_JE_Group_Row_counter = 0, my_column = 0;
            string my_TB_Period_PeriodID = String.Empty, my_TB_Period_FilterEntry = String.Empty, my_TB_Period_ORDER_BY = String.Empty;
            try
            {
                foreach (CellInfo col in JeColumnCollection)
                {
                    my_TB_Period_PeriodID = col.Name;
                    my_TB_Period_ORDER_BY = " ORDER BY a.AccountCharNo, m.BalanceTypePeriodMappingIntID";
                    // The column's Name is used as the period mapping ID. Apostrophes in the
                    // account number are doubled so they stay inside the SQL string literal.
                    my_TB_Period_FilterEntry = " WHERE a.AccountCharNo = '" + (my_Account ?? string.Empty).Replace("'", "''") + "' AND m.BalanceTypePeriodMappingIntID = " + my_TB_Period_PeriodID + " AND jh.TrialBalanceIntID = " + LegacyReportsGlobalVariables.gTrialBalanceIntID.ToString();



                    my_column = col.Column;
                    // The loop below reads columns by index: 0 is the detail ID, 1 is the
                    // abbreviation plus JE number, 2 is debit minus credit, and 5 is the period
                    // mapping ID.
                    sql = "SELECT DISTINCT  jd.JournalEntryDetailIntID AS UID, m.Abbreviation + '-' + CONVERT(CHAR(15),jh.JournalEntryNo) AS Exp1, jd.Debit - jd.Credit AS Exp2, m.Abbreviation AS Abbrev, a.AccountCharNo, m.BalanceTypePeriodMappingIntID FROM  JournalEntryHeader AS jh INNER JOIN BalanceTypePeriodMapping AS m INNER JOIN luBalanceType AS t ON  m.BalanceTypeIntID = t.BalanceTypeIntID ON  (jh.JournalEntryTypeIntID = t.BalanceTypeIntID AND  jh.TrialBalanceIntID = m.TrialBalanceIntID) INNER JOIN ViewColumns AS v ON  (m.BalanceTypePeriodMappingIntID = v.BalanceTypePeriodMappingIntID AND  m.TrialBalanceIntID = v.TrialBalanceIntID ) INNER JOIN Account AS a INNER JOIN JournalEntryDetail AS jd ON  (a.AccountIntID = jd.AccountIntID AND  a.TrialBalanceIntID = jd.TrialBalanceIntID) ON  (jh.JournalEntryGuid = jd.JournalEntryGuid AND  jh.TrialBalanceIntID = jd.TrialBalanceIntID) " + my_TB_Period_FilterEntry + my_TB_Period_ORDER_BY;

                    ADORecordSetHelper dt = (ADORecordSetHelper)LegacyReportsGlobalVariables.gConnectionObject.GetConnDataSetCI(sql);
                    int num_rows = dt.RecordCount;
                    if (num_rows > 0)
                    {
                        // Rows are inserted only for the shortfall, so all JE columns share one
                        // block of detail rows. Example: the first column returns 3 rows, so 3
                        // rows go in at my_row+1. The next returns 5, so 2 more go in at my_row+4
                        // and the counter becomes 5. A later column with 2 rows inserts nothing.
                        if (current_JE_Group_Row_counter < num_rows)
                        {
                            //insert required rows
                            LegacyReportsStaticFunctions.InsertRowsForJE(current_JE_Group_Row_counter + my_row + 1, num_rows - current_JE_Group_Row_counter, sGroup, sSubGroup, my_Account);
                            // Keeps the sheet's bottom row in step with the rows just inserted.
                            _sheet1Bottom = _sheet1Bottom + (num_rows - current_JE_Group_Row_counter);
                            current_JE_Group_Row_counter = num_rows;
                        }
                        //WP x & y
                        if (!_bPropertyOrCreate)
                        {
                            // When _bPropertyOrCreate is false, writing starts two columns to the
                            // right of the column's recorded position.
                            my_column = my_column + 2;
                        }
                        int my_row_count = my_row;

                        while (!dt.EOF)
                        {
                            // Records fill downward from the row below my_row. The ID goes one
                            // column left of my_column and the label goes at my_column.
                            LegacyReportsGlobalVariables.oxlAPP.Cells[my_row_count + 1, my_column - 1].Value2 = dt[0];
                            LegacyReportsGlobalVariables.oxlAPP.Cells[my_row_count + 1, my_column].Value2 = dt[1];
                            // WP type 1 writes the raw debit-minus-credit amount. Other types
                            // write the value of a link object, built on the binder of the open
                            // workbook and keyed by TB name, period and detail ID.
                            if (iWPType == 1)
                            {
                                LegacyReportsGlobalVariables.oxlAPP.Cells[my_row_count + 1, my_column + 1].Value2 = dt[2];
                            }
                            else
                            {
                                using (var context = Context.Instance)
                                {
                                    JournalEntryDetailTBLink myJEDTBLink = new JournalEntryDetailTBLink(context.GetBinder((BinderGuid)TBLinkOfficeStaticFunctions.GetBinderGuid(LegacyReportsGlobalVariables.oxlAPP)));
                                    myJEDTBLink.TrialBalanceName = g_sTBName;
                                    // BalanceTypePeriodMappingIntID is given the period ID
                                    // returned by the query.
                                    myJEDTBLink.BalanceTypePeriodMappingIntID = GaldalinConvert.ToInt32(dt[5]);
                                    myJEDTBLink.JournalEntryDetailIntID = GaldalinConvert.ToInt32(dt[0]);
                                    LegacyReportsGlobalVariables.oxlAPP.Cells[my_row_count + 1, my_column + 1].Value2 = myJEDTBLink.Value.ToString();
                                }
                            }
                            my_row_count = my_row_count + 1;
                            dt.MoveNext();
                        }

                    }
                }
                iProcess_JE_in_TB = (my_row + current_JE_Group_Row_counter);
                if (current_JE_Group_Row_counter > 0)
                {
                    // Groups my_row+1 through the last detail row, so the entries fold under the
                    // account row.
                    LegacyReportsGlobalVariables.oxlAPP.Range[LegacyReportsGlobalVariables.oxlAPP.Cells[my_row + 1, 1], LegacyReportsGlobalVariables.oxlAPP.Cells[iProcess_JE_in_TB, 1]].Select();
                    LegacyReportsGlobalVariables.oxlAPP.Selection.Rows.Group();
                    // Lets Excel process pending events after grouping and before the expand or
                    // collapse below.
                    GlobalFunctions.CallDoEvents();

                    // _bShowJEDetail decides whether the new group is left expanded or collapsed.
                    if (_bShowJEDetail)
                    {
                        // Excel versions before 12.0 expand or collapse through Rows[].ShowDetail;
                        // later versions go through the SHOW.DETAIL Excel 4 macro, which is
                        // addressed by the account row above the group.
                        if (Conversion.Val(LegacyReportsGlobalVariables.oxlAPP.Version) < 12.0)
                        {
                            LegacyReportsGlobalVariables.oxlAPP.Rows[my_row].ShowDetail = true;
                        }
                        else
                        {
                            // The row argument is my_row, the group's summary row.
                            LegacyReportsGlobalVariables.oxlAPP.ExecuteExcel4Macro("SHOW.DETAIL(1," + my_row.ToString() + ",TRUE)");
                        }
                    }
                    else
                    {
                        if (Conversion.Val(LegacyReportsGlobalVariables.oxlAPP.Version) < 12.0)
                        {
                            LegacyReportsGlobalVariables.oxlAPP.Rows[my_row].ShowDetail = false;
                        }
                        else
                        {
                            LegacyReportsGlobalVariables.oxlAPP.ExecuteExcel4Macro("SHOW.DETAIL(1," + my_row.ToString() + ",FALSE)");
                        }
                    }
                    //If user chose to hide account w/o any JE, then unhide the row we just processed.
                    if (_bHideEmptyAccounts && LegacyReport.IsRowHidden(my_row)) { LegacyReport.UnhideRow(my_row); }
                }
            }
            catch (Exception exc) { throw; }
            return iProcess_JE_in_TB;
        }

        /// <summary>
        /// Always returns null. An exception inside the header loop is traced and swallowed, so it
        /// ends processing of the remaining columns without reaching the caller.
        /// </summary>
        private object ProcessGRPColumnTotal(ref int iRow, string strFormula)
        {
            try
            {
                string sFColLetter = String.Empty, lastFormula = String.Empty, HeaderName = String.Empty;
                int iloop = 0, lngColIndex = 0;
                try
                {
                    for (iloop = 1; iloop <= HeaderCollection.Count; iloop++)
                    {
                        CellInfo col = (CellInfo)HeaderCollection[iloop - 1];
                        HeaderName = col.Name;
                        // Account and Description are matched without regard to case. Headers
                        // whose names do not parse as a number in the current culture are skipped
                        // as well.
                        if (HeaderName.ToUpper() != "ACCOUNT" && HeaderName.ToUpper() != "DESCRIPTION")
                        {
                            double dBlnIsNumeric = 0;
                            if (double.TryParse(HeaderName, NumberStyles.Any, CultureInfo.CurrentCulture.NumberFormat, out dBlnIsNumeric))
                            {
                                //All other header columns - need to check if they are type 4 or 5 i.e. solveforvalue or eval point
                                lngColIndex = col.Column;
                                // Type 4 and 5 columns do not use the template. Type 4 gets its
                                // own translated formula, and nothing is written for type 5.
                                if (col.ColumnType != 4 && col.ColumnType != 5)
                                {
                                    var targetCell = LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, lngColIndex];

                                    sFColLetter = LegacyReportsStaticFunctions.NumToXlLetter(lngColIndex);
                                    // Every uppercase A in strFormula is replaced, with a
                                    // case-sensitive comparison, by the letter for this column
                                    // index. For example, "=SUM(A10:A20)" with letter D becomes
                                    // "=SUM(D10:D20)". Any other uppercase A in the template
                                    // changes as well.
                                    lastFormula = Strings.Replace(strFormula, "A", sFColLetter, 1, -1, CompareMethod.Binary);
                                    targetCell.NumberFormat = mCON_RegionalNumberFormat;
                                    targetCell.Formula = lastFormula;
                                }
                                else
                                {
                                    //type 4 columns pick up the formula being used
                                    if (col.ColumnType == 4)
                                    {
                                        // The header named 72 gets a percentage format. Other type
                                        // 4 columns get a two-decimal format that shows negatives
                                        // in red parentheses.
                                        if (((CellInfo)this.HeaderCollection[iloop - 1]).Name == "72")
                                        {
                                            LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, lngColIndex].NumberFormat = "_(* #,##0.00%_);[Red]_(* (#,##0.00%);_(0.00%_);@";
                                        }
                                        else
                                        {
                                            LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, lngColIndex].NumberFormat = "#,##0.00_);[Red](#,##0.00)";
                                        }

                                        // The column's stored Formula is translated for this row
                                        // and column before being written.
                                        LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, lngColIndex].Formula = LegacyReportsStaticFunctions.EPFormulaToExcelFormula(iRow, lngColIndex, col.Formula);
                                    }

                                }
                            }
                        }
                    }
                }
                catch (Exception exc) { GaldalinTrace.WriteException(exc); }
                return null;
            }
            catch (Exception exc) { throw; }
        }



    }//class LegacyUnclassifiedDetailReport
}//namespace
