/*
 * Sets which sheets of a trial-balance workbook are visible for a given report type, and finds
 * rows in Excel ranges by exact cell text. HideTBSheets switches on the type. For types 1 to 4 it
 * also asks GetConSolidateLevel, which reads the level for the current trial balance through the
 * global connection. The two find helpers return -1 when nothing matches or Excel throws. Each
 * method logs exceptions to GaldalinTrace instead of rethrowing them.
 */
using Microsoft.Office.Interop.Excel;
using Galdalin.CommonLibrary.Tracing;
using PostSharp.Aspects;
using System;

namespace Galdalin.TrialBalance.LegacyReports
{
    public static partial class LegacyReportsStaticFunctions
    {
        /// <summary>
        /// Sheet indexes are 1-based. Types 5–7 and 12–14 hide sheets 1–3 and leave sheets 4 and 5
        /// as they are. Any other type changes nothing. A missing sheet index throws here, so the
        /// sheets already set keep their new state.
        /// </summary>
        internal static void HideTBSheets(int iType, Sheets sheets)
        {
            try
            {
                switch (iType)
                {
                    case 1:
                    case 2:
                    case 3:
                    case 4:
                        ShowSheet(sheets[1], false);
                        ShowSheet(sheets[2], true);
                        ShowSheet(sheets[3], true);
                        // Sheet 4 is hidden only at level 1. A level outside 0–4 leaves it
                        // unchanged.
                        switch (GetConSolidateLevel())
                        {
                            case 1:
                                ShowSheet(sheets[4], false);
                                break;
                            case 0:
                            case 2:
                            case 3:
                            case 4:
                                ShowSheet(sheets[4], true);
                                break;
                        }
                        ShowSheet(sheets[5], false);
                        break;
                    case 5:
                    case 6:
                    case 7:
                    case 12:
                    case 13:
                    case 14:
                        ShowSheet(sheets[1], false);
                        ShowSheet(sheets[2], false);
                        ShowSheet(sheets[3], false);
                        break;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
        /// <summary>
        /// Catches its own errors, so one failing sheet does not stop the caller from setting the
        /// rest.
        /// </summary>
        private static void ShowSheet(_Worksheet sheet, bool show)
        {
            try
            {
                sheet.Visible = show ? XlSheetVisibility.xlSheetVisible : XlSheetVisibility.xlSheetHidden;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Returns 0 when neither query yields a level.
        /// </summary>
        internal static int GetConSolidateLevel()
        {
            int iLevel = 0;
            UpgradeHelpers.VB6.DB.ADO.ADORecordSetHelper objRs;
            try
            {
                // Gives objRs a value, so the EOF check below still runs if ReadTBCollection
                // throws.
                objRs = new UpgradeHelpers.VB6.DB.ADO.ADORecordSetHelper("");
                try
                {
                    objRs = LegacyReportsGlobalVariables.gConnectionObject.ReadTBCollection(LegacyReportsGlobalVariables.gTrialBalanceIntID, 1);
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }

                if (objRs.EOF == false)
                {
                    // Only the first row's ConLevel is used.
                    iLevel = Convert.ToInt32(objRs["ConLevel"]);
                }
                else
                {
                    objRs.Close();
                    try
                    {
                        objRs = LegacyReportsGlobalVariables.gConnectionObject.GetTbType(LegacyReportsGlobalVariables.gTrialBalanceIntID);
                        // A first field of 1 gives level 4. For example, a value of 2 leaves the
                        // level at 0.
                        if (1d == Convert.ToDouble(objRs[0]))
                        {
                            iLevel = 4;
                        }
                    }
                    catch (Exception ex)
                    {
                        GaldalinTrace.WriteException(ex);
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            finally
            {
                // Runs in finally, so the returned level is traced even after a caught error.
                GaldalinTrace.WriteFunctionCall(string.Empty, iLevel.ToString(), 0);
            }

            return iLevel;
        }

        internal static int FindRowInBaseCol(string myValue)
        {
            int iRow = -1;
            try
            {
                // Searches the current Selection after the active cell, matching whole cells by
                // formula text, without case sensitivity.
                Range objFindCell = (Range)LegacyReportsGlobalVariables.oxlAPP.Selection.Find(myValue, LegacyReportsGlobalVariables.oxlAPP.ActiveCell, XlFindLookIn.xlFormulas, XlLookAt.xlWhole, XlSearchOrder.xlByRows, XlSearchDirection.xlNext, false, Type.Missing, Type.Missing);
                if (objFindCell != null)
                {
                    // Selecting the match changes Excel's selection, which callers will see. The
                    // row is then read back from that new selection.
                    objFindCell.Select();
                    iRow = Convert.ToInt32(((Range)LegacyReportsGlobalVariables.oxlAPP.Selection).Row);
                }
                return iRow;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                return iRow;
            }
        }

        internal static int FindRowInColOnSheet(Worksheet oSheet, int iCol, string myValue)
        {
            int iRow = -1;
            try
            {
                // Searches only column iCol (1-based) and leaves the selection unchanged. The
                // first match in row order wins.
                Range objFindCell = ((Range)oSheet.Columns[iCol, Type.Missing]).Find(myValue, Type.Missing, XlFindLookIn.xlFormulas, XlLookAt.xlWhole, XlSearchOrder.xlByRows, XlSearchDirection.xlNext, false, Type.Missing, Type.Missing);
                if (objFindCell != null)
                {
                    iRow = objFindCell.Row;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                // Resets to -1 so that a failure looks the same as no match.
                iRow = -1;
            }
            return iRow;
        }
    }
}
