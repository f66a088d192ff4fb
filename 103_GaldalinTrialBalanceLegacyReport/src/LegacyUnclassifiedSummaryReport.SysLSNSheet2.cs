/*
 * Merges the rows of the workbook's second worksheet into its fourth worksheet, walking both from
 * row 14 with separate row cursors. Where the column 2 group names match, the fourth-sheet row is
 * linked in place. A source row whose group is missing there is inserted as a new row, unless its
 * column 3 reads "JE". Rows are deleted when the source group is "-4" or empty, or when a nameless
 * target row is marked "G4". A "-4" in target column 1 hands the remaining rows to
 * ProcessRestGroupsinSheet1. Several reads go through oxlAPP.Cells, which targets the active
 * sheet, so the Activate/Select calls decide which sheet they hit.
 */
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Excel;
using Galdalin.CommonLibrary.Office;
using Galdalin.CommonLibrary.Tracing;
using System;
using UpgradeHelpers.VB6.Utils;
using Conversion = Microsoft.VisualBasic.Conversion;

namespace Galdalin.TrialBalance.LegacyReports
{
    public partial class LegacyUnclassifiedSummaryReport : LegacyReport
    {
        /// <summary>
        /// Returns null on every path; any exception is traced and swallowed, so a failure part-way
        /// leaves the fourth sheet partly rewritten.
        /// </summary>
        private object SysLSNSheet2(int iType)
        {
            object result = null;
            try
            {
                string mvarGroup = string.Empty;
                string dependGroup = string.Empty;
                int vRow = 0;
                string vGroup = string.Empty;
                string dependAccount = string.Empty;
                int arow = 0;
                string account = string.Empty;
                string group = string.Empty;
                bool bHideEmptyAccounts = false;
                bool bHideEmptyGroups = false;
                string ver = string.Empty;
                string sHeaderDescription = string.Empty;
                string groupCaption;
                // endCol bounds the row range, columns 1 to endCol, that is copied from the source
                // row into an inserted target row.
                int endCol = LegacyReportsStaticFunctions.EndOfCol(null);
                sHeaderDescription = string.Empty;
                // When a property is absent its default stays: an empty version and both hide
                // flags off.
                if (LegacyReportsStaticFunctions.Find_WorkbookCustomDocProperty(LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook, "Version"))
                {
                    ver = Convert.ToString(LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook.CustomDocumentProperties["Version"].Value);
                }
                if (LegacyReportsStaticFunctions.Find_WorkbookCustomDocProperty(LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook, "bHideEmptyAccounts"))
                {
                    bHideEmptyAccounts = Convert.ToBoolean(LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook.CustomDocumentProperties["bHideEmptyAccounts"].Value);
                }
                if (LegacyReportsStaticFunctions.Find_WorkbookCustomDocProperty(LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook, "bHideEmptyGroups"))
                {
                    bHideEmptyGroups = Convert.ToBoolean(LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook.CustomDocumentProperties["bHideEmptyGroups"].Value);
                }
                // vRow is the cursor on sheet 2 and arow the cursor on sheet 4; they start
                // together and drift apart as rows are inserted, deleted or skipped.
                vRow = 14;
                arow = 14;
                ((_Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[4]).Activate();
                while (true)
                {
                    // The group name is compared using the displayed text, while the "Total" test
                    // below uses the raw cell value.
                    mvarGroup = ((Range)((Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[2]).Cells[vRow, 2]).Text.ToString();
                    sHeaderDescription = ((Range)((Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[2]).Cells[vRow, 3]).Text.ToString().Trim();
                    ((Range)LegacyReportsGlobalVariables.oxlAPP.Rows[vRow, Type.Missing]).Select();
                    groupCaption = Convert.ToString(((Range)((Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[2]).Cells[vRow, 2]).get_Value(Type.Missing));

                    // IndexOf plus one equals zero only when "Total" is absent. vGroup and
                    // dependAccount carry over to later rows until the next G1 or G2 header row
                    // replaces them.
                    if (!string.IsNullOrEmpty(groupCaption) && (groupCaption.IndexOf("Total") + 1) == 0)
                    {
                        if (sHeaderDescription == "G1")
                        {
                            vGroup = ((Range)((Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[2]).Cells[vRow, 2]).Text.ToString();
                        }
                        if (sHeaderDescription == "G2")
                        {
                            dependAccount = ((Range)((Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[2]).Cells[vRow, 2]).Text.ToString();
                        }
                    }
                    UpdateReportDescription(vRow, arow);
                    ((_Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[4]).Select(Type.Missing);
                    // Sheet 4 must be selected just before this, because the column 1 check on the
                    // next line reads the active sheet.
                    dependGroup = Convert.ToString(((Range)((Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[4]).Cells[arow, 2]).get_Value(Type.Missing));

                    // A "-4" in target column 1 marks where the paired walk stops and the
                    // remaining rows are handed off.
                    if (Convert.ToString(((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[arow, 1]).get_Value(Type.Missing)) != "-4")
                    {
                        if (!string.IsNullOrEmpty(dependGroup))
                        {
                            // dependGroup is non-empty here, so this exit happens only when the
                            // source name is blank and the target name is whitespace.
                            if (string.IsNullOrWhiteSpace(mvarGroup) && string.IsNullOrWhiteSpace(dependGroup))
                            {
                                break;
                            }
                            // Example: both cells read "Cash", so the row is linked and both
                            // cursors advance. If instead the source reads "-4" or is empty, the
                            // target row is deleted and arow stays, because the next row shifts up
                            // into it.
                            if (mvarGroup == dependGroup)
                            {
                                group = Convert.ToString(((Range)((Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[2]).Cells[vRow, 3]).get_Value(Type.Missing));
                                // arow is passed by reference, so SysSetTBLinkRow can move the
                                // target cursor before it is incremented.
                                SysSetTBLinkRow(group, iType, vGroup, dependAccount, vRow, ref arow);
                                vRow++;
                                arow++;
                            }
                            else if (mvarGroup == "-4" || string.IsNullOrEmpty(mvarGroup))
                            {
                                ((Range)((Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[4]).Rows[arow, Type.Missing]).Delete(Type.Missing);
                            }
                            else
                            {
                                // Here the source group is not at the target position, so the
                                // source row is inserted above the current target row, which then
                                // sits one row lower.
                                account = Convert.ToString(((Range)((Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[2]).Cells[vRow, 3]).get_Value(Type.Missing));
                                // JE rows are never copied across; only the source cursor moves
                                // past them.
                                if (!(account == "JE"))
                                {
                                    ((Range)((Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[4]).Rows[arow, Type.Missing]).Insert(Type.Missing, Type.Missing);
                                    ((Range)((Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[4]).Rows[arow, Type.Missing]).Font.SetBoldSafely(false);
                                    ((_Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[2]).Select(Type.Missing);
                                    // Val reads the leading number of the Excel version string,
                                    // for example "12.0" gives 12. Below 14 the row goes through
                                    // the clipboard, carrying formats; otherwise only values are
                                    // assigned, with no clipboard use.
                                    if (Conversion.Val(LegacyReportsGlobalVariables.oxlAPP.Version) < 14.0)
                                    {
                                        Worksheet sourceSheet = (Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[2];
                                        sourceSheet.Range[(Range)sourceSheet.Cells[vRow, 1], (Range)sourceSheet.Cells[vRow, endCol]].Copy(Type.Missing);
                                        ((_Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[4]).Activate();
                                        Worksheet targetSheet = (Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[4];
                                        targetSheet.Range[(Range)targetSheet.Cells[arow, 1], (Range)targetSheet.Cells[arow, endCol]].Select();
                                        ((_Worksheet)LegacyReportsGlobalVariables.oxlAPP.ActiveSheet).Paste(Type.Missing, Type.Missing);
                                    }
                                    else
                                    {
                                        Worksheet targetSheet = (Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[4];
                                        Range targetRange = targetSheet.Range[(Range)targetSheet.Cells[arow, 1], (Range)targetSheet.Cells[arow, endCol]];
                                        Worksheet sourceSheet = (Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[2];
                                        targetRange.set_Value(Type.Missing, sourceSheet.Range[(Range)sourceSheet.Cells[vRow, 1], (Range)sourceSheet.Cells[vRow, endCol]].get_Value(Type.Missing));
                                        ((_Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[4]).Activate();
                                    }
                                    // Both branches leave sheet 4 active, so this reads column 3
                                    // of the newly filled target row.
                                    group = Convert.ToString(((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[arow, 3]).get_Value(Type.Missing));
                                    SysSetTBLinkRow(group, iType, vGroup, dependAccount, vRow, ref arow);
                                    // SysHideRow uses arow after SysSetTBLinkRow may have changed
                                    // it, with the hide flags read from the workbook properties.
                                    SysHideRow(iType, group, arow, bHideEmptyGroups, bHideEmptyAccounts);
                                    vRow++;
                                    arow++;
                                }
                                else
                                {
                                    // Skipping a JE row leaves arow unchanged, so the next source
                                    // row is compared against the same target row.
                                    vRow++;
                                }
                                ((_Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[2]).Activate();
                            }
                        }
                        else
                        {
                            // A G4 target row with no group name is deleted without advancing
                            // arow; any other nameless target row is kept and passed over, and the
                            // source cursor stays put.
                            if (((Range)((Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[4]).Cells[arow, 3]).Text.ToString() == "G4")
                            {
                                ((Range)((Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[4]).Rows[arow, Type.Missing]).Delete(Type.Missing);
                            }
                            else
                            {
                                // When the version property parses to 1.9, the source group name
                                // is written into target column 2 of the active fourth sheet.
                                if (StringsHelper.ToDoubleSafe(ver) == 1.9)
                                {
                                    ((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[arow, 2]).Value2 = mvarGroup;
                                }
                                arow++;
                            }
                        }
                    }
                    else
                    {
                        // The remaining rows are handed over at the current positions of both
                        // cursors.
                        ProcessRestGroupsinSheet1(iType, vRow, arow);
                        break;
                    }
                }

                // After the walk the workbook's Version property is stamped 40, whatever value was
                // read into ver at the start.
                if (40 != Convert.ToInt32(((DocumentProperties)LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook.CustomDocumentProperties)["Version"].Value))
                {
                    ((DocumentProperties)LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook.CustomDocumentProperties)["Version"].Value = 40;
                }
                ((_Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[4]).Activate();
            }
            catch (Exception ex)
            {
                // The error is only traced; the caller gets the same null result as on success.
                GaldalinTrace.WriteException(ex);
            }

            // result is never assigned, so callers always receive null.
            return result;
        }
    }

}
