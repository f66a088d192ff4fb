/*
 * Copies columns from the first worksheet into the worksheet numbered iTHSheet, using that sheet's
 * row 10 headers as a guide. Each non-empty header is matched to a sheet 1 column, or, in CPO YTD
 * mode, a numeric header first runs CopyCPDataIntoCol1 and then column 1 is copied. CopyFormColumn
 * writes rows Sheet1Top to Sheet1Bottom starting at the form row. The loop ends at the first blank
 * header, and types 4, 6 and 7 then paste an extra block from sheet 1 through the clipboard.
 * Several calls act on Excel's active sheet, so the order of activation matters.
 */
using System;
using System.Globalization;
using Microsoft.VisualBasic;
using Microsoft.Office.Interop.Excel;

namespace Galdalin.TrialBalance.LegacyReports
{
	public partial class LegacyUnclassifiedSummaryReport : LegacyReport
	{
        //***************************************************************************
        private object CopySheet1ToSheetN(int iType, int iTHSheet)
        {
            int i = 0;
            string sColText = String.Empty;
            int iFormRow = 0, iWidth = 0;
            string sValue = String.Empty;
            bool bCPORYTD = false;

            // bCPORYTD stays false unless the active workbook carries a custom property of that
            // name.
            if (LegacyReportsStaticFunctions.Find_WorkbookCustomDocProperty(LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook, "bCPORYTD"))
                bCPORYTD = Convert.ToBoolean(LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook.CustomDocumentProperties["bCPORYTD"].Value);

            // Types 4 to 7 write from row 14; every other type writes from row 13.
            if (iType >= 4 && iType <= 7)
                iFormRow = 14;         //custom
            else
                iFormRow = 13;     //sameasform

            ((_Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[(object)iTHSheet]).Activate();
            // EndOfCol runs while the target sheet is active, so it measures that sheet; sheet 1
            // is then activated again for the copying.
            iWidth = LegacyReportsStaticFunctions.EndOfCol();
            ((_Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[1]).Activate();
            // A target no wider than Sheet1Left is widened so the loop still covers three columns,
            // e.g. Sheet1Left 3 and width 2 gives columns 3 to 5.
            if (Sheet1Left >= iWidth)
                iWidth = Sheet1Left + 2;
            for (int iTHCol = Sheet1Left; iTHCol <= iWidth; iTHCol++)
            {
                // For type 4 the loop variable jumps from 6 to 7, so the header in column 7 is
                // read and column 6 gets nothing.
                if ((iType == 4) && (iTHCol == 6))   //tweak for Summary report - column F is left blank, always
                    iTHCol += 1;

                sValue = Convert.ToString(((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[(object)iTHSheet]).Cells[(object)10, (object)iTHCol]).Value);
                if ((sValue != null) && (sValue.Length > 0))
                {
                    sColText = sValue;
                    if (bCPORYTD == true)   //separate column handling for CPO YTD format
                    {
                        double dblAccCode = 0;
                        // A numeric header is treated as an account code. Only codes above zero
                        // copy anything, and their data is first put into sheet 1 column 1.
                        if (Double.TryParse(sColText, NumberStyles.Any, CultureInfo.CurrentCulture.NumberFormat, out dblAccCode) == true) // sColText is numerical (CODE)
                        {
                            if (Conversion.Val(sColText) > 0) // If the Account Code Entered is greater than zero...
                            {
                                CopyCPDataIntoCol1(sColText);
                                LegacyReportsStaticFunctions.CopyFormColumn(iTHSheet, 1, iTHCol, Sheet1Top, iFormRow, false, Sheet1Bottom);
                            }
                        }
                        else //  DESCRIPTION
                        {
                            // Text headers are looked up with FindColumnInSheet1, and the column
                            // it returns is copied into the header's column.
                            i = FindColumnInSheet1(1, sColText);
                            LegacyReportsStaticFunctions.CopyFormColumn(iTHSheet, i, iTHCol, Sheet1Top, iFormRow, false, Sheet1Bottom);
                        }
                    }
                    else
                    {
                        i = FindColumnInSheet1(1, sColText);
                        LegacyReportsStaticFunctions.CopyFormColumn(iTHSheet, i, iTHCol, Sheet1Top, iFormRow, false, Sheet1Bottom);
                    }
                }
                else
                    break;
            }

            // Types 4 and 6 copy columns Sheet1Left and Sheet1Left + 1, from Sheet1Top to one row
            // past Sheet1Bottom, while sheet 1 is still active. The block is pasted at the form
            // row, one column right of Sheet1Left.
            if ((iType == 4) || (iType == 6))
            {
                LegacyReportsGlobalVariables.oxlAPP.Range[LegacyReportsGlobalVariables.oxlAPP.Cells[Sheet1Top, Sheet1Left], LegacyReportsGlobalVariables.oxlAPP.Cells[Sheet1Bottom + 1, Sheet1Left + 1]].Select();
                LegacyReportsGlobalVariables.oxlAPP.Selection.Copy();
                ((_Worksheet)LegacyReportsGlobalVariables.oxlAPP.Worksheets[(object)iTHSheet]).Activate();
                LegacyReportsGlobalVariables.oxlAPP.Cells[(object)iFormRow, (object)(Sheet1Left + 1)].Select();
                ((Microsoft.Office.Interop.Excel.Worksheet)LegacyReportsGlobalVariables.oxlAPP.ActiveSheet).Paste();
            }
            else if (iType == 7)
            {
                // Type 7 copies only the Sheet1Left column over the same rows.
                LegacyReportsGlobalVariables.oxlAPP.Range[LegacyReportsGlobalVariables.oxlAPP.Cells[Sheet1Top, Sheet1Left], LegacyReportsGlobalVariables.oxlAPP.Cells[Sheet1Bottom + 1, Sheet1Left]].Select();
                LegacyReportsGlobalVariables.oxlAPP.Selection.Copy();
                ((_Worksheet)LegacyReportsGlobalVariables.oxlAPP.Worksheets[(object)iTHSheet]).Activate();
                LegacyReportsGlobalVariables.oxlAPP.Cells[(object)iFormRow, (object)(Sheet1Left + 1)].Select();
                ((Microsoft.Office.Interop.Excel.Worksheet)LegacyReportsGlobalVariables.oxlAPP.ActiveSheet).Paste();
            }

            // The result is always null.
            return null;
        }
	}
}
