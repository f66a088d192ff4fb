/*
 * Writes the journal entry detail lines for one account beneath its row in the unclassified
 * summary worksheet. For each journal entry column, it queries the entries posted to that account
 * under the column's mapping ID, inserts enough sheet rows to hold the largest result so far, and
 * fills the ID, label and amount cells. The amount is written either as a plain value or as a link
 * formula, depending on the workpaper type. The inserted rows are then grouped as an outline under
 * the account row and expanded or collapsed by a flag. Added rows are tracked in Sheet1Bottom, and
 * the last row used is returned.
 */
using System;
using Microsoft.Office.Interop.Excel;
using global::System.Reflection;
using global::UpgradeHelpers.VB6.DB.ADO;
using Microsoft.CSharp;
using Microsoft.VisualBasic;
using UpgradeHelpers.VB6.DB;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.BL.Office.TBLink;
using Galdalin.TrialBalance.BL.Queries;
using Galdalin.TrialBalance.BL.TBLink;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.LegacyReports
{
    public partial class LegacyUnclassifiedSummaryReport : LegacyReport
    {
        /// <summary>
        /// Returns the last sheet row belonging to this account: my_row when no entries are found,
        /// otherwise my_row plus the largest record count over all columns. Example: my_row 10 with
        /// column results of 3 and 5 records inserts 3 rows at 11, then 2 rows at 14, and returns
        /// 15.
        /// </summary>
        private int Process_JE_in_TB(int my_row, string sGroup, string sSubGroup, string my_Account)
        {
            int functionReturnValue;
            int i;
            string strSQL;
            int iExtraRows;
            int iColumnNo;
            string strColNum;
            string strWhere;
            string strOrder;
            int wrkpColNo;
            ADORecordSetHelper wrkspTemp;
            string sTBName;
            int j;
            IBinderEntity binder;
            JournalEntryDetailTBLink wkrSourceLink;

            i = 0;
            strSQL = string.Empty;
            iExtraRows = 0;
            iColumnNo = 0;
            strColNum = string.Empty;
            strWhere = string.Empty;
            strOrder = string.Empty;
            wrkpColNo = 0;
            wrkspTemp = null;
            // The trial balance name is looked up once and reused for every link formula written
            // in the loop.
            sTBName = WorkpaperEntityQueries.GetName((BinderGuid)LegacyReportsGlobalVariables.binderGuid, (WorkpaperGuid)LegacyReportsGlobalVariables.TrialBalanceGuid);

            // JeColumnCollection is indexed from zero, hence j - 1; each entry's Name holds the
            // mapping ID and its Column holds the sheet column.
            for (j = 1; j <= JeColumnCollection.Count; j++)
            {
                strColNum = ((CellInfo)JeColumnCollection[j - 1]).Name;
                strOrder = " ORDER BY a.AccountCharNo, m.BalanceTypePeriodMappingIntID";
                // Apostrophes in the account number are doubled so it stays inside the SQL string
                // literal; a null account becomes an empty string.
                strWhere = " WHERE a.AccountCharNo = '" + (my_Account ?? string.Empty).Replace("'", "''") + "' AND m.BalanceTypePeriodMappingIntID = " + strColNum + " AND jh.TrialBalanceIntID = " + LegacyReportsGlobalVariables.gTrialBalanceIntID.ToString();
                iColumnNo = ((CellInfo)JeColumnCollection[j - 1]).Column;
                // Exp1 is the balance type abbreviation, a hyphen and the entry number converted
                // to CHAR(15); Exp2 is the signed amount, debit minus credit. The select order
                // matters, because the loop reads the fields by index 0, 1 and 2.
                strSQL = "SELECT DISTINCT " + " jd.JournalEntryDetailIntID AS UID, m.Abbreviation + '-' + " + "CONVERT(CHAR(15),jh.JournalEntryNo) AS Exp1, " + "jd.Debit - jd.Credit AS Exp2, m.Abbreviation AS Abbrev, " + "a.AccountCharNo, m.BalanceTypePeriodMappingIntID " + "FROM  " + "JournalEntryHeader AS jh INNER JOIN " + "BalanceTypePeriodMapping AS m INNER JOIN " + "luBalanceType AS t ON  " + "m.BalanceTypeIntID = t.BalanceTypeIntID ON  " + "(jh.JournalEntryTypeIntID = t.BalanceTypeIntID AND  " + "jh.TrialBalanceIntID = m.TrialBalanceIntID) INNER JOIN " + "ViewColumns AS v ON  " + "(m.BalanceTypePeriodMappingIntID = v.BalanceTypePeriodMappingIntID AND  " + "m.TrialBalanceIntID = v.TrialBalanceIntID ) INNER JOIN " + "Account AS a INNER JOIN " + "JournalEntryDetail AS jd ON  " + "(a.AccountIntID = jd.AccountIntID AND  " + "a.TrialBalanceIntID = jd.TrialBalanceIntID) ON  " + "(jh.JournalEntryGuid = jd.JournalEntryGuid AND  " + "jh.TrialBalanceIntID = jd.TrialBalanceIntID) " + strWhere + strOrder;
                wrkspTemp = LegacyReportsGlobalVariables.gConnectionObject.GetConnDataSetCI(strSQL);

                if (((RecordSetHelper)wrkspTemp).RecordCount > 0)
                {
                    // Every column writes from the row under my_row, so the rows are shared
                    // between columns. Only the shortfall beyond the rows already inserted is
                    // added, which keeps iExtraRows at the largest count seen.
                    if (iExtraRows < ((RecordSetHelper)wrkspTemp).RecordCount)
                    {
                        LegacyReportsStaticFunctions.InsertRowsForJE(iExtraRows + my_row + 1, Convert.ToInt32(((RecordSetHelper)wrkspTemp).RecordCount - iExtraRows), sGroup, sSubGroup, my_Account);
                        // Sheet1Bottom moves down by the same number of inserted rows so the end
                        // of the sheet stays correct.
                        Sheet1Bottom += Convert.ToInt32(((RecordSetHelper)wrkspTemp).RecordCount - iExtraRows);
                        iExtraRows = ((RecordSetHelper)wrkspTemp).RecordCount;
                    }

                    if (!bPropertyOrCreate)
                    {
                        // When the flag is off, the three cells are shifted two columns right.
                        // iColumnNo is reread from the column entry on each pass, so the shift
                        // does not build up.
                        iColumnNo = iColumnNo + 2;
                    }

                    // wrkpColNo counts rows; the first record lands on my_row + 1.
                    wrkpColNo = my_row;

                    while (!((RecordSetHelper)wrkspTemp).EOF)
                    {
                        ((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[wrkpColNo + 1, iColumnNo - 1]).Value2 = ((RecordSetHelper)wrkspTemp)[0];
                        ((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[wrkpColNo + 1, iColumnNo]).Value2 = ((RecordSetHelper)wrkspTemp)[1];

                        // Workpaper type 1 gets the plain amount; any other type gets a formula
                        // built from a JournalEntryDetailTBLink for this record.
                        if (iWPType == 1)
                        {
                            ((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[wrkpColNo + 1, iColumnNo + 1]).Value2 = ((RecordSetHelper)wrkspTemp)[2];
                        }
                        else
                        {
                            // A context is opened and disposed for each record to fetch the binder
                            // matching the workbook's binder GUID.
                            using (IContext mySession = Context.Instance)
                            {
                                binder = mySession.GetBinder((BinderGuid)TBLinkOfficeStaticFunctions.GetBinderGuid(LegacyReportsGlobalVariables.oxlAPP));

                                wkrSourceLink = new JournalEntryDetailTBLink(binder);

                                wkrSourceLink.TrialBalanceName = sTBName;

                                wkrSourceLink.JournalEntryDetailIntID = (int)((RecordSetHelper)wrkspTemp)[0];

                                // The link gets the mapping ID in strColNum, not the sheet
                                // column.
                                wkrSourceLink.BalanceTypePeriodMappingIntID = Convert.ToInt32(strColNum);

                                ((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[wrkpColNo + 1, iColumnNo + 1]).Value2 = "=" + wkrSourceLink.Formula;
                            }
                        }
                        // The sheet row advances together with the recordset.
                        wrkpColNo = wrkpColNo + 1;
                        ((RecordSetHelper)wrkspTemp).MoveNext();
                    }
                }
            }

            // i is the last row for this account; with no entries it equals my_row.
            i = my_row + iExtraRows;

            if (iExtraRows > 0)
            {
                // Group acts on the current selection, so the detail rows in column A are selected
                // first. Placing summary rows above makes the account row at my_row the outline's
                // summary row.
                LegacyReportsGlobalVariables.oxlAPP.Range[(Range)LegacyReportsGlobalVariables.oxlAPP.Cells[my_row + 1, 1], (Range)LegacyReportsGlobalVariables.oxlAPP.Cells[i, 1]].Select();
                ((Range)LegacyReportsGlobalVariables.oxlAPP.Selection).Rows.Group(Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                ((Worksheet)LegacyReportsGlobalVariables.oxlAPP.ActiveSheet).Outline.SummaryRow = XlSummaryRow.xlSummaryAbove;

                // Lets Excel process pending messages before the group is expanded or collapsed.
                GlobalFunctions.CallDoEvents();

                if (bShowJEDetail)
                {
                    // Versions below 12 use ShowDetail on the account row; later ones use the
                    // SHOW.DETAIL macro on the account row.
                    if (Conversion.Val(LegacyReportsGlobalVariables.oxlAPP.Version) < 12)
                    {
                        ((Range)LegacyReportsGlobalVariables.oxlAPP.Rows[my_row, Type.Missing]).ShowDetail = true;
                    }
                    else
                    {
                        // In SHOW.DETAIL, the 1 selects rows and my_row names the summary row
                        // whose group is opened.
                        LegacyReportsGlobalVariables.oxlAPP.ExecuteExcel4Macro("SHOW.DETAIL(1," + my_row.ToString() + ",TRUE)");
                    }
                }
                else
                {
                    if (Conversion.Val(LegacyReportsGlobalVariables.oxlAPP.Version) < 12)
                    {
                        ((Range)LegacyReportsGlobalVariables.oxlAPP.Rows[my_row, Type.Missing]).ShowDetail = false;
                    }
                    else
                    {
                        // The same call with FALSE collapses the group, hiding the detail rows
                        // under the account row.
                        LegacyReportsGlobalVariables.oxlAPP.ExecuteExcel4Macro("SHOW.DETAIL(1," + my_row.ToString() + ",FALSE)");
                    }
                }

                // An account row that now has detail rows is unhidden if it was hidden.
                if (bHideEmptyAccounts)
                {
                    if (Convert.ToBoolean(((Range)LegacyReportsGlobalVariables.oxlAPP.Rows[my_row, Type.Missing]).Hidden))
                    {
                        ((Range)LegacyReportsGlobalVariables.oxlAPP.Rows[my_row, Type.Missing]).Hidden = false;
                    }
                }
            }

            functionReturnValue = i;

            return functionReturnValue;
        }
    }
}
