/*
 * Fills worksheet iTHSheet from worksheet 1 of the active Excel workbook, one column at a time. It
 * walks the header cells in row 10 of the target sheet, starting at column Sheet1Left, and stops
 * at the first blank one. Each header decides which source column is copied, and the copy runs
 * over rows Sheet1Top to Sheet1Bottom through CopyFormColumn. For types 4, 6 and 7, a block from
 * the left of sheet 1 is then pasted into the target sheet.
 */
using System;
using Microsoft.VisualBasic;
using PostSharp.Aspects;
using PostSharp.ImplementationDetails_c1efbdb9;

namespace Galdalin.TrialBalance.LegacyReports
{
    public partial class LegacyUnclassifiedSubgroupReport : LegacyReport
    {
        private object CopySheet1ToSheetN(int iType, int iTHSheet)
        {
            object result = default;
            int i;
            string strValue;
            int endCol;
            string strLastObject;
            bool bCurrentPeriodonly;
            try
            {
                i = 0;
                strValue = string.Empty;
                endCol = 0;
                strLastObject = string.Empty;
                bCurrentPeriodonly = false;
                // The flag stays false unless the workbook has a custom property named bCPORYTD.
                if (LegacyReportsStaticFunctions.Find_WorkbookCustomDocProperty(LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook, "bCPORYTD"))
                    bCurrentPeriodonly = Convert.ToBoolean(((Microsoft.Office.Core.DocumentProperties)LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook.CustomDocumentProperties)["bCPORYTD"].Value);
                // Example: iType 5 gives 14, iType 3 gives 13. The value is passed to
                // CopyFormColumn and is also used below as the paste row.
                if (iType >= 4 && iType <= 7)
                {
                    endCol = 14;
                }
                else
                {
                    endCol = 13;
                }
                ((Microsoft.Office.Interop.Excel._Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[iTHSheet]).Activate();
                // EndOfCol reads the active sheet, so iTHSheet has to be activated first. Sheet 1
                // is activated again right after.
                var sheetTHLastColumn = LegacyReportsStaticFunctions.EndOfCol(null);
                ((Microsoft.Office.Interop.Excel._Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[1]).Activate();
                // Makes sure the loop covers at least three columns. Example: with Sheet1Left 5
                // and a last column of 4, the loop runs through column 7.
                if (Sheet1Left >= sheetTHLastColumn)
                    sheetTHLastColumn = Sheet1Left + 2;
                for (int j = Sheet1Left; j <= sheetTHLastColumn; j++)
                {
                    // For type 4, column 6 is skipped and column 7 is handled in its place.
                    if ((iType == 4) && (j == 6))
                        j = j + 1;
                    strValue = Convert.ToString(((Microsoft.Office.Interop.Excel.Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[iTHSheet]).Cells[10, j].Value);
                    // The loop ends at the first empty or null header in row 10.
                    if ((strValue != null) && strValue.Length > 0)
                    {
                        strLastObject = strValue;
                        if (bCurrentPeriodonly)
                        {
                            double instr = 0;
                            // A numeric header is copied from column 1 of sheet 1 only when Val
                            // gives a value above zero, after CopyCPDataIntoCol1 has filled that
                            // column. A header of zero or below copies nothing.
                            if (double.TryParse(strLastObject, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.CurrentCulture.NumberFormat, out instr))
                            {
                                if (Conversion.Val(strLastObject) > 0)
                                {
                                    CopyCPDataIntoCol1(strLastObject);
                                    LegacyReportsStaticFunctions.CopyFormColumn(iTHSheet, 1, j, Sheet1Top, endCol, false, Sheet1Bottom);
                                }
                            }
                            else // Object
                            {
                                // A text header is looked up in sheet 1 with FindColumnInSheet1(1,
                                // header), and the column it returns is the source of the copy.
                                i = FindColumnInSheet1(1, strLastObject);
                                LegacyReportsStaticFunctions.CopyFormColumn(iTHSheet, i, j, Sheet1Top, endCol, false, Sheet1Bottom);
                            }
                        }
                        else // Object
                        {
                            i = FindColumnInSheet1(1, strLastObject);
                            LegacyReportsStaticFunctions.CopyFormColumn(iTHSheet, i, j, Sheet1Top, endCol, false, Sheet1Bottom);
                        }
                    }
                    else
                    {
                        break;
                    }
                }
            
                if (iType == 4 || iType == 6)
                {
                    // Types 4 and 6 copy two columns, Sheet1Left and Sheet1Left+1, from row
                    // Sheet1Top down to Sheet1Bottom+1. Type 7 copies only column Sheet1Left.
                    LegacyReportsGlobalVariables.oxlAPP.Range[(Microsoft.Office.Interop.Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[Sheet1Top, Sheet1Left], (Microsoft.Office.Interop.Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[Sheet1Bottom + 1, Sheet1Left + 1]].Select();
                    LegacyReportsGlobalVariables.oxlAPP.Selection.Copy();
                    ((Microsoft.Office.Interop.Excel._Worksheet)LegacyReportsGlobalVariables.oxlAPP.Worksheets[iTHSheet]).Activate();
                    // The paste lands in row endCol of the target sheet, starting at column
                    // Sheet1Left+1.
                    LegacyReportsGlobalVariables.oxlAPP.Cells[endCol, Sheet1Left+1].Select(); // endCol -> row 12 is a header, without formula
                    ((Microsoft.Office.Interop.Excel.Worksheet)LegacyReportsGlobalVariables.oxlAPP.ActiveSheet).Paste();
                }
                else if (iType == 7)
                {
                    LegacyReportsGlobalVariables.oxlAPP.Range[(Microsoft.Office.Interop.Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[Sheet1Top, Sheet1Left], (Microsoft.Office.Interop.Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[Sheet1Bottom + 1, Sheet1Left]].Select();
                    LegacyReportsGlobalVariables.oxlAPP.Selection.Copy();
                    ((Microsoft.Office.Interop.Excel._Worksheet)LegacyReportsGlobalVariables.oxlAPP.Worksheets[iTHSheet]).Activate();
                    LegacyReportsGlobalVariables.oxlAPP.Cells[endCol, Sheet1Left + 1].Select(); // endCol -> row 12 is a header, without formula
                    ((Microsoft.Office.Interop.Excel.Worksheet)LegacyReportsGlobalVariables.oxlAPP.ActiveSheet).Paste();
                }
                        // The method returns null on every normal path.
                        result = null;
            
            }
            catch (Exception exc)
            {
                // The exception is passed to the aspect handler first and then rethrown as it was,
                // so the caller still sees it.
                AspectSupport.ExceptionAspect.OnException(new MethodExecutionArgs(null, null) { Exception = exc });
                throw;
            }
            return result;
        }
    }
}
