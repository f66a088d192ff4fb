/*
 * Copies columns from sheet 1 onto sheet iTHSheet, using the labels in row 10 of the target sheet
 * to pick what goes where. Each non-empty label, read left to right from Sheet1Left, names a
 * source column on sheet 1, and CopyFormColumn copies it. When the workbook flag bCPORYTD is set,
 * numeric labels are first loaded into sheet 1 column 1 by CopyCPDataIntoCol1. The first empty
 * label ends the copying. Types 4, 6, 7 and 13 then paste sheet 1 heading columns at the data row.
 * Select, Copy and Paste act on whatever sheet is active, so the order of Activate calls matters.
 */
#region using
using System;
using Microsoft.VisualBasic;
using Microsoft.Office.Interop.Excel;
#endregion

namespace Galdalin.TrialBalance.LegacyReports
{
    #region LegacyClassifiedSubgroupReport
    public partial class LegacyClassifiedSubgroupReport
    : LegacyReport
    {
        #region CopySheet1ToSheetN
        private object CopySheet1ToSheetN(int iType, int iTHSheet)
        {
            // The timer is labelled with the type and the sheet number and wraps the whole body.
            using (new Galdalin.CommonLibrary.Tracing.FunctionTimer(iType.ToString() + "," + iTHSheet.ToString()))
            {
                int iTotal = 0;

                string sStep = string.Empty;
                int iDataRow = 0;
                string sStepView = string.Empty;
                bool bCPORYTD = false;

                // The property is read only when it exists; otherwise bCPORYTD stays false and
                // every label goes through the column lookup.
                if (LegacyReportsStaticFunctions.Find_WorkbookCustomDocProperty(LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook, "bCPORYTD"))
                {
                    bCPORYTD = Convert.ToBoolean(((Microsoft.Office.Core.DocumentProperties)LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook.CustomDocumentProperties)["bCPORYTD"].Value);
                }

                // Types 4 to 7 and type 13 put data at row 14, and all other types use row 13; for
                // example, iType 5 gives 14 and iType 2 gives 13.
                if (iType >= 4 && iType <= 7)
                {
                    iDataRow = 14;
                }
                else if (iType == 13)
                {
                    iDataRow = 14;
                }
                else
                {
                    iDataRow = 13;
                }

                ((Microsoft.Office.Interop.Excel._Worksheet)(LegacyReportsGlobalVariables.oxlAPP.Sheets[iTHSheet])).Activate();
                // EndOfCol is called while iTHSheet is active, so the end column comes from the
                // target sheet, not sheet 1.
                int iFREnd = LegacyReportsStaticFunctions.EndOfCol();

                ((Microsoft.Office.Interop.Excel._Worksheet)(LegacyReportsGlobalVariables.oxlAPP.Sheets[1])).Activate();
                // Sets a minimum of three columns to try: if Sheet1Left is 5 and iFREnd is 4,
                // iFREnd becomes 7, so columns 5, 6 and 7 are tried.
                if (Sheet1Left >= iFREnd)
                {
                    iFREnd = Sheet1Left + 2;
                }
                for (int i = Sheet1Left; i <= iFREnd; i++)
                {
                    // For type 4, column 6 is skipped: i becomes 7 inside the body, and the loop
                    // increment then moves on to 8.
                    if (iType == 4 && i == 6)
                    {
                        i = i + 1;
                    }

                    // The label is read through an explicit reference to the target sheet, because
                    // sheet 1 is the active sheet here.
                    sStep = Convert.ToString(((Microsoft.Office.Interop.Excel.Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[iTHSheet]).Cells[10, i].Value);
                    if (sStep != null && sStep.Length > 0)
                    {
                        sStepView = Convert.ToString(sStep.ToString());
                        if (bCPORYTD)
                        {
                            double rs = 0;
                            // Numeric labels with a value above zero are written into sheet 1
                            // column 1 and copied from there. Numeric labels of zero or less copy
                            // nothing.
                            if (double.TryParse(sStepView, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.CurrentCulture.NumberFormat, out rs))
                            {
                                if (Conversion.Val(sStepView) > 0)
                                {
                                    CopyCPDataIntoCol1(sStepView);
                                    LegacyReportsStaticFunctions.CopyFormColumn(iTHSheet, 1, i, Sheet1Top, iDataRow, false, Sheet1Bottom);
                                }
                            }
                            else
                            {
                                // Non-numeric labels are looked up as a sheet 1 column, and that
                                // column becomes the copy source.
                                iTotal = FindColumnInSheet1(1, sStepView);
                                LegacyReportsStaticFunctions.CopyFormColumn(iTHSheet, iTotal, i, Sheet1Top, iDataRow, false, Sheet1Bottom);
                            }
                        }
                        else
                        {
                            iTotal = FindColumnInSheet1(1, sStepView);
                            LegacyReportsStaticFunctions.CopyFormColumn(iTHSheet, iTotal, i, Sheet1Top, iDataRow, false, Sheet1Bottom);
                        }
                    }
                    else
                    {
                        break;
                    }
                }

                // Types 4 and 6 copy the two columns Sheet1Left and Sheet1Left+1, from Sheet1Top
                // to Sheet1Bottom+1. The copy runs while sheet 1 is still active, and the target
                // is activated only afterwards.
                if (iType == 4 || iType == 6)
                {
                    //sheet1 -- heading columns
                    LegacyReportsGlobalVariables.oxlAPP.Range[LegacyReportsGlobalVariables.oxlAPP.Cells[Sheet1Top, Sheet1Left], LegacyReportsGlobalVariables.oxlAPP.Cells[(Sheet1Bottom + 1), (Sheet1Left + 1)]].Select();
                    LegacyReportsGlobalVariables.oxlAPP.Selection.Copy();
                    ((Microsoft.Office.Interop.Excel._Worksheet)(LegacyReportsGlobalVariables.oxlAPP.Worksheets[iTHSheet])).Activate();
                    LegacyReportsGlobalVariables.oxlAPP.Cells[iDataRow,Sheet1Left + 1].Select();
                    LegacyReportsGlobalVariables.oxlAPP.ActiveSheet.Paste();
                }
                else if (iType == 7 || iType == 13)
                {
                    // Types 7 and 13 copy only the Sheet1Left column and paste it at the same
                    // spot, row iDataRow, column Sheet1Left+1.
                    LegacyReportsGlobalVariables.oxlAPP.Range[LegacyReportsGlobalVariables.oxlAPP.Cells[Sheet1Top, Sheet1Left],LegacyReportsGlobalVariables.oxlAPP.Cells[(Sheet1Bottom + 1),Sheet1Left]].Select();
                    LegacyReportsGlobalVariables.oxlAPP.Selection.Copy();

                    ((Microsoft.Office.Interop.Excel._Worksheet)(LegacyReportsGlobalVariables.oxlAPP.Worksheets[iTHSheet])).Activate();

                    LegacyReportsGlobalVariables.oxlAPP.Cells[iDataRow,Sheet1Left + 1].Select();

                    //paste the selected range to the destination worksheet
                    ((Microsoft.Office.Interop.Excel.Worksheet)(LegacyReportsGlobalVariables.oxlAPP.ActiveSheet)).Paste();
                }
                // The result is always null; the method's work is the change it makes to the
                // sheets.
                return null;
            }
        }
        #endregion
    }
    #endregion
}
