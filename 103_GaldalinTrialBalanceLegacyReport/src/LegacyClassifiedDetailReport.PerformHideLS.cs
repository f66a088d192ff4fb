/*
 * Formats one sheet of the classified detail report and hides row ranges on the active sheet by
 * group markers. ProcessTBSheet activates the chosen sheet and switches Excel to manual
 * calculation. It then loads column and header settings and runs a pipeline chosen by sheet
 * number: sheet 1, sheet 4 (filled from a pivot recordset) or any other sheet. PerformHideLS finds
 * the sheet's right and bottom edges from marker cells, then walks rows from 13. It passes each G1
 * group to PerformHideLSSubGroups and shows or hides G11 rows by a workbook property. Both methods
 * work through the shared global Excel application and report fields such as Sheet1Right,
 * Sheet1Bottom and Sheet1Left.
 */
using PostSharp.ImplementationDetails_c1efbdb9;
using System;
using Microsoft.Office.Interop;
using Microsoft.Office.Interop.Excel;
using Microsoft.Office.Core;
using System.Data;
using System.Windows.Forms;
using UpgradeHelpers.MSForms;
using UpgradeHelpers.Helpers;
using Microsoft.VisualBasic;
using VB = Microsoft.VisualBasic;
using Excel = Microsoft.Office.Interop.Excel;
using ADODB;
using UpgradeHelpers.VB6;

using UpgradeHelpers.VB6.DB.ADO;
using UpgradeHelpers.Helpers.Conversion;
using UpgradeHelpers.Helpers.Math;
using UpgradeHelpers.Helpers.Methods.DateTimeMethods;
using UpgradeHelpers.Helpers.Methods.StringMethods;
using Galdalin.CommonLibrary.Contracts;
using UpgradeHelpers.Office;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Diagnostics;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.CommonLibrary.Text.MicroTemplates;
using Galdalin.CommonLibrary.Helpers;
using Galdalin.CommonLibrary.Configuration;
using Galdalin.CommonLibrary.Linq;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.Data;
using Galdalin.TrialBalance.DAL;
using Galdalin.TrialBalance.BL.Office;
using Galdalin.CommonLibrary.Configuration.Compatibility;
using Galdalin.CommonLibrary.Diagnostics.Compatibility;
using Galdalin.CommonLibrary.Tracing.Compatibility;
using Galdalin.CommonLibrary.Text.Compatibility;

namespace Galdalin.TrialBalance.LegacyReports
{
    public partial class LegacyClassifiedDetailReport : LegacyReport
    {
        /// <summary>
        /// Needs a cell whose formula contains -1 in row 10 and a cell holding exactly -4 in column
        /// A. The scan stops at the -4 row or at Sheet1Bottom, whichever comes first.
        /// bHideEmptyAccount is only passed on to the subgroup pass.
        /// </summary>
        private void PerformHideLS(bool bHideEmptyGroups, bool bHideEmptyAccount) {
            try {
            try {
            Excel.Worksheet i;
            int r;

            string s = null;
            string x = null;

            i = (Excel.Worksheet)LegacyReportsGlobalVariables.oxlAPP.ActiveSheet;
            // Scanning starts at row 13. s holds the column A text, checked against the -4 end
            // marker, and x holds the column C text, checked for the group codes.
            r = 13;
            try
            {
                s = LegacyReportsGlobalVariables.oxlAPP.Cells[r, 1].Text.ToString();
                x = LegacyReportsGlobalVariables.oxlAPP.Cells[r, 3].Text.ToString();
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
            }
            try
            {
                LegacyReportsGlobalVariables.oxlAPP.Rows[10, Type.Missing].Select();
                // Find returns null when nothing matches, so Activate throws and Sheet1Right keeps
                // its earlier value. With xlPart, any formula containing -1 matches, including
                // -10.
                LegacyReportsGlobalVariables.oxlAPP.Selection.Find("-1", LegacyReportsGlobalVariables.oxlAPP.ActiveCell, Excel.XlFindLookIn.xlFormulas, Excel.XlLookAt.xlPart, Excel.XlSearchOrder.xlByRows, Excel.XlSearchDirection.xlNext, false, Type.Missing, Type.Missing).Activate();
                Sheet1Right = LegacyReportsGlobalVariables.oxlAPP.ActiveCell.Column;
            }

            catch (Exception ex)
            {
               GaldalinTrace.WriteException(ex);
            }
            try
            {
                LegacyReportsGlobalVariables.oxlAPP.Columns["A:A", Type.Missing].Select();
                // xlWhole needs the formula to be exactly -4, so -40 is skipped. The row found
                // becomes Sheet1Bottom.
                LegacyReportsGlobalVariables.oxlAPP.Selection.Find("-4", LegacyReportsGlobalVariables.oxlAPP.ActiveCell, Excel.XlFindLookIn.xlFormulas, Excel.XlLookAt.xlWhole, Excel.XlSearchOrder.xlByColumns, Excel.XlSearchDirection.xlNext, false, Type.Missing, Type.Missing).Activate();
                Sheet1Bottom = LegacyReportsGlobalVariables.oxlAPP.ActiveCell.Row;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            if (Sheet1Bottom > 10)
            {
                // Str puts a leading space before positive numbers, hence Trim. With Sheet1Bottom
                // 250, rows "14:250" are unhidden, so every row starts visible before the pass
                // hides groups again.
                try
                {
                    ((Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Rows[Conversion.Str(14).Trim() + ":" + Conversion.Str(Sheet1Bottom).Trim(), Type.Missing]).Hidden = false;
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
                // Each pass reads one row, unless a G1 group makes r jump ahead to where the
                // subgroup scan stopped.
                while (s != "-4" && r <= Sheet1Bottom)
                {
                    try
                    {
                        if (x == "G1")
                        {
                            // iSRow keeps the G1 header row so that the hidden range includes it.
                            int iSRow = r;
                            // bNZG starts true and goes by ref. PerformHideLSSubGroups may clear
                            // it while it scans the group, and that keeps the group visible.
                            bool bNZG = true;
                            LegacyReportsGlobalVariables.oxlAPP.Cells[r + 1, 1].Select();

                            try
                            {
                                // Returns the row where the group scan stopped, and the main loop
                                // carries on from there. If the call throws, r stays at the header
                                // row.
                                r = PerformHideLSSubGroups(i, r + 1, ref bNZG, bHideEmptyGroups, bHideEmptyAccount);
                            }
                            catch (Exception ex)
                            {
                                GaldalinTrace.WriteException(ex);
                            }
                            if (bHideEmptyGroups)
                            {
                                // With iSRow 20 and r 27 after the blank skip, rows 20:27 are
                                // hidden.
                                if (bNZG)
                                {
                                    try
                                    {
                                        // Moves r past the blank rows after the group so they are
                                        // hidden along with it.
                                        r = PerformHideLSSkipBlank(i, r);
                                    }
                                    catch (Exception ex)
                                    {
                                        GaldalinTrace.WriteException(ex);
                                    }
                                    ((Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Rows[Conversion.Str(iSRow).Trim() + ":" + Conversion.Str(r).Trim(), Type.Missing]).Hidden = true;
                                }
                            }
                        }
                        else if (x == "G11")
                        {
                            // The row is hidden only when the workbook property bIncludeSumAG is
                            // false. If the property is absent, the default true keeps the row
                            // visible.
                            i.Rows[r, Type.Missing].Hidden = !LegacyReportsStaticFunctions.GetCDPropertyWithDefault(i.Application.ActiveWorkbook, "bIncludeSumAG", true);
                        }
                    }
                    catch (Exception ex)
                    {
                        GaldalinTrace.WriteException(ex);
                    }
                    // These reads are outside the inner try. A failure here reaches the outer
                    // catch, which logs it and ends the scan.
                    r++;
                    s = LegacyReportsGlobalVariables.oxlAPP.Cells[r, 1].Text.ToString();
                    x = LegacyReportsGlobalVariables.oxlAPP.Cells[r, 3].Text.ToString();
                }
            }
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
            }
            }
            catch (Exception exception1)
            {
                // An exception that gets this far goes to the aspect handler and is then rethrown
                // with throw, which keeps the original stack trace.
                var tempArgs1 = new PostSharp.Aspects.MethodExecutionArgs(null,null);         tempArgs1.Exception = exception1;     AspectExceptionSupport.a285.OnException(tempArgs1);           throw;
            }
        }

        /// <summary>
        /// iTHSheet is a 1-based sheet index. Sheets 1 and 4 have their own steps, and any other
        /// value takes the generic path. rsPivot is read only for sheet 4.
        /// </summary>
        private void ProcessTBSheet(int iTHSheet, int iType, UpgradeHelpers.VB6.DB.ADO.ADORecordSetHelper rsPivot) {
            try
            {
                // The timer is labelled with the sheet number and is disposed when the block ends.
                using (new FunctionTimer(iTHSheet.ToString()))
                {
                    LegacyReportsGlobalVariables.oxlAPP.Sheets[iTHSheet].Activate();
                    // Manual calculation stops Excel from recalculating after each of the many
                    // cell writes below.
                    LegacyReportsGlobalVariables.oxlAPP.Calculation = Excel.XlCalculation.xlCalculationManual;

                    SetColumn(false, false);
                    SetHeaderCollectionFromSheet(LegacyReportsGlobalVariables.oxlAPP);
                    LegacyReportsGlobalVariables.oxlAPP.Sheets[1].Activate();

                    LegacyReportsGlobalVariables.oxlAPP.Sheets[iTHSheet].Activate();
                    LegacyReportsStaticFunctions.DisplayWorkpaperInfo(5);

                    LegacyReportsGlobalVariables.oxlAPP.Cells[4, 1].Select();

                    // Sheet 4 gets its rows from rsPivot instead of PopulateDetails, and it also
                    // skips SumTotal.
                    if (iTHSheet != 4)
                    {
                        PopulateDetails(iTHSheet);
                    }
                    if (iTHSheet == 1)
                    {
                        ProcessColumnFormula(iTHSheet);
                        ProcessWPRefInColumn(iTHSheet);
                        ProcessJEinTB(false);
                        ProcessWUinTB();
                        // The formatted span runs one column past the data. With Sheet1Left 2 and
                        // iNumberOfColumns 10, it covers columns 2 to 13.
                        FormatColumn(Sheet1Left, Sheet1Left + iNumberOfColumns + 1, iType);
                        HideTBColumns(iColumnViewID);
                    }
                    else if (iTHSheet == 4)
                    {

                        // Each flag is stored as -1 for true and 0 for false, following the VB
                        // True convention.
                        LegacyReportsStaticFunctions.Add_LSDocProperties("DACLS", bIncludeAll, bHideEmptyGroup == true ? -1 : 0, bZeroAccounts == true ? -1 : 0, bPrintBlackWhite == true ? -1 : 0, bShowWPRef == true ? -1 : 0, "", 0, 0);

                        // Detail rows are written from row 14, the same row where PerformHideLS
                        // begins unhiding.
                        ProcessLSDetailFromRS(14, rsPivot, false);
                        FormatColumn(Sheet1Left, Sheet1Left + iNumberOfColumns + 1, iType);
                        HideTBColumnsLS(HeaderCollection);
                    }
                    else
                    {
                        ProcessColumnFormula(iTHSheet);
                        FormatColumn(Sheet1Left, Sheet1Left + iNumberOfColumns + 1, iType);
                        HideTBColumns(iColumnViewID);
                    }
                    LegacyReportsStaticFunctions.HideSheets(iType);
                    SetFilter();
                    if (iTHSheet != 4)
                    {
                        SumTotal(iTHSheet);
                    }
                    // The first worksheet is left active whenever the method returns normally.
                    LegacyReportsGlobalVariables.oxlAPP.Worksheets[1].Activate();

                }                
            }

            catch (Exception exception1)
            {
                // Handled the same way as in PerformHideLS: the aspect handler sees the exception,
                // and it is then rethrown unchanged.
                var tempArgs1 = new PostSharp.Aspects.MethodExecutionArgs(null,null);         tempArgs1.Exception = exception1;     AspectExceptionSupport.a287.OnException(tempArgs1);           throw;
            } 
        }
    }
}
