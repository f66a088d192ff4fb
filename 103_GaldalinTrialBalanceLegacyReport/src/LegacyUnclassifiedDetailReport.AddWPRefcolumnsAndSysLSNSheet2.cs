// LegacyUnclassifiedDetailReport's AddWPRefcolumns and SysLSNSheet2, which its RefreshWB calls and the tree does not
// hold for this class. AddWPRefcolumns is the unclassified subgroup report's own (LegacyUnclassifiedSubgroupReport.AddWPRefcolumns.cs)
// on the same fields. SysLSNSheet2 walks sheet 2 and sheet 4 from row 14 as the sibling reports' SysLSNSheet2 do
// (LegacyUnclassifiedSummaryReport.SysLSNSheet2.cs): a row on both gets its TBLink row, a row gone from sheet 2 is deleted from
// sheet 4, a new row (not "JE") is inserted from sheet 2, and the rest of sheet 2 goes to ProcessRestGroupsinSheet1; the workbook's Version becomes 40.
// This report hides empty groups and accounts later (ProcessProperty) and has no description update of its own, so
// the siblings' SysHideRow and UpdateReportDescription steps are not taken.
using System;
using System.Collections.Specialized;
using System.Globalization;
using Galdalin.CommonLibrary.Office;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TrialBalance.DAL;
using Microsoft.Office.Interop.Excel;
using UpgradeHelpers.VB6.Utils;

namespace Galdalin.TrialBalance.LegacyReports
{
    public partial class LegacyUnclassifiedDetailReport
    {
        /// <summary>
        /// This walks the row 10 headers from column 5 until one reads "-1". Only numeric headers
        /// are looked up: key "2" inserts a column to the right, key "1" inserts one to the left.
        /// It always returns null.
        /// </summary>
        private OrderedDictionary AddWPRefcolumns()
        {
            TBSearchResult tBSearchResult = null;
            int nColumn = 5;
            while (true)
            {
                string sTemp = Convert.ToString(((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[10, nColumn]).get_Value(Type.Missing));
                ((Range)LegacyReportsGlobalVariables.oxlAPP.Columns[nColumn, Type.Missing]).Select();
                // An empty cell reads as "". It fails the parse and is skipped, so only "-1" ends
                // the loop.
                if (sTemp == "-1")
                    break;
                if (sTemp == "Account" || sTemp == "Description" || !double.TryParse(sTemp, NumberStyles.Any, CultureInfo.CurrentCulture.NumberFormat, out _))
                {
                    nColumn++;
                    continue;
                }
                int iInserted = 0;
                tBSearchResult = g_GlobalTBSearch.Search(ref g_oWPRefRS, "Wpref_Columns", "PrimaryKey", "2", sTemp, LegacyReportsGlobalVariables.gTrialBalanceIntID2, LegacyReportsGlobalVariables.gConnectionObject2);
                // FindColumnInRow10 <= 0 is taken as "not yet on the sheet". This keeps a repeated
                // refresh from adding the same column twice.
                if (tBSearchResult != null && LegacyReportsStaticFunctions.FindColumnInRow10(tBSearchResult.UID.ToString()) <= 0)
                {
                    ((Range)LegacyReportsGlobalVariables.oxlAPP.Columns[nColumn + 1, Type.Missing]).Insert(XlInsertShiftDirection.xlShiftToRight, Type.Missing);
                    AddWPRefHeader(nColumn + 1, tBSearchResult, "< " + tBSearchResult.Abbrev);
                    iInserted++;
                }
                tBSearchResult = g_GlobalTBSearch.Search(ref g_oWPRefRS, "Wpref_Columns", "PrimaryKey", "1", sTemp, LegacyReportsGlobalVariables.gTrialBalanceIntID2, LegacyReportsGlobalVariables.gConnectionObject2);
                if (tBSearchResult != null && LegacyReportsStaticFunctions.FindColumnInRow10(tBSearchResult.UID.ToString()) <= 0)
                {
                    // Beside a "UQ" heading the left-hand column goes two to the left of the heading.
                    int col = Convert.ToString(((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[10, nColumn - 1]).get_Value(Type.Missing)).IndexOf("UQ") >= 0 ? nColumn - 2 : nColumn;
                    ((Range)LegacyReportsGlobalVariables.oxlAPP.Columns[col, Type.Missing]).Insert(XlInsertShiftDirection.xlShiftToRight, Type.Missing);
                    AddWPRefHeader(col, tBSearchResult, tBSearchResult.Abbrev + " >");
                    iInserted++;
                }
                // Example with nColumn 7 and both inserted: the left column sits at 7, the current
                // column at 8 and the right column at 9, so the next step is 10. With one insert
                // the next step is 9.
                nColumn += iInserted + 1;
            }
            return null;
        }

        /// <summary>
        /// Row 10 gets the UID so that FindColumnInRow10 can find this column later. Row 11 gets
        /// the caption.
        /// </summary>
        private static void AddWPRefHeader(int column, TBSearchResult wpRef, string caption)
        {
            ((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[10, column]).Value2 = wpRef.UID;
            ((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[11, column]).Value2 = caption;
            ((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[11, column]).HorizontalAlignment = Constants.xlCenter;
            ((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[11, column]).Font.SetBoldSafely(true);
            ((Range)LegacyReportsGlobalVariables.oxlAPP.Columns[column, Type.Missing]).EntireColumn.AutoFit();
        }

        /// <summary>
        /// vRow walks sheet 2 and arow walks sheet 4, both from row 14. Only a "-4" in sheet 4,
        /// column 1 ends the loop. It always returns null, and errors are only traced.
        /// </summary>
        private object SysLSNSheet2(int iType)
        {
            try
            {
                var sheet2 = (Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[2];
                var sheet4 = (Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[4];
                string ver = string.Empty;
                if (LegacyReportsStaticFunctions.Find_WorkbookCustomDocProperty(LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook, "Version"))
                    ver = Convert.ToString(LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook.CustomDocumentProperties["Version"].Value);
                string vGroup = string.Empty, vSubGroup = string.Empty;
                int vRow = 14, arow = 14;
                ((_Worksheet)sheet4).Activate();
                while (true)
                {
                    string mvarGroup = ((Range)sheet2.Cells[vRow, 2]).Text.ToString();
                    string sToken = ((Range)sheet2.Cells[vRow, 3]).Text.ToString().Trim();
                    string groupCaption = Convert.ToString(((Range)sheet2.Cells[vRow, 2]).get_Value(Type.Missing));
                    // G1 and G2 rows update the current group and subgroup passed to
                    // SysSetTBLinkRow. Captions containing "Total" never do.
                    if (!string.IsNullOrEmpty(groupCaption) && groupCaption.IndexOf("Total") < 0)
                    {
                        if (sToken == "G1")
                            vGroup = mvarGroup;
                        if (sToken == "G2")
                            vSubGroup = mvarGroup;
                    }
                    string dependGroup = Convert.ToString(((Range)sheet4.Cells[arow, 2]).get_Value(Type.Missing));
                    // At the sheet 4 end marker, the rest of sheet 2 from vRow is handed to
                    // ProcessRestGroupsinSheet1.
                    if (Convert.ToString(((Range)sheet4.Cells[arow, 1]).get_Value(Type.Missing)) == "-4")
                    {
                        ProcessRestGroupsinSheet1(iType, vRow, arow);
                        break;
                    }
                    if (string.IsNullOrEmpty(dependGroup))
                    {
                        // A deleted row pulls the next one up, so arow stays. vRow is not advanced
                        // in either case.
                        if (((Range)sheet4.Cells[arow, 3]).Text.ToString() == "G4")
                            ((Range)sheet4.Rows[arow, Type.Missing]).Delete(Type.Missing);
                        else
                        {
                            // Only for Version 1.9 is the empty caption filled from the current
                            // sheet 2 row.
                            if (StringsHelper.ToDoubleSafe(ver) == 1.9)
                                ((Range)sheet4.Cells[arow, 2]).Value2 = mvarGroup;
                            arow++;
                        }
                    }
                    else if (mvarGroup == dependGroup)
                    {
                        // The row exists on both sheets, so both cursors advance.
                        SysSetTBLinkRow(Convert.ToString(((Range)sheet2.Cells[vRow, 3]).get_Value(Type.Missing)), iType, vGroup, vSubGroup, vRow, arow);
                        vRow++;
                        arow++;
                    }
                    else if (mvarGroup == "-4" || string.IsNullOrEmpty(mvarGroup))
                        ((Range)sheet4.Rows[arow, Type.Missing]).Delete(Type.Missing);
                    else if (Convert.ToString(((Range)sheet2.Cells[vRow, 3]).get_Value(Type.Missing)) != "JE")
                    {
                        ((Range)sheet2.Rows[vRow, Type.Missing]).Copy(Type.Missing);
                        ((Range)sheet4.Rows[arow, Type.Missing]).Insert(Type.Missing, Type.Missing);
                        ((Range)sheet4.Rows[arow, Type.Missing]).Font.SetBoldSafely(false);
                        // Insert right after Copy places the copied sheet 2 row at arow. The token
                        // is then read from that new sheet 4 row.
                        SysSetTBLinkRow(Convert.ToString(((Range)sheet4.Cells[arow, 3]).get_Value(Type.Missing)), iType, vGroup, vSubGroup, vRow, arow);
                        vRow++;
                        arow++;
                    }
                    else
                        vRow++;
                }
                // This reads the property directly. A workbook without Version throws here and
                // ends in the trace-only catch.
                if (40 != Convert.ToInt32(LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook.CustomDocumentProperties["Version"].Value))
                    LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook.CustomDocumentProperties["Version"].Value = 40;
                ((_Worksheet)sheet4).Activate();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return null;
        }
    }
}
