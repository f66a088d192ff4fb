/*
 * Fills a target worksheet column by column from sheet 1 of the active workbook, driven by the
 * header text in row 10 of the target. A numeric header, when the workbook's bCPORYTD property is
 * true, is first loaded into column 1 through CopyCPDataIntoCol1. Any other header is matched to a
 * sheet-1 column through FindColumnInSheet1. The chosen column is then copied across with
 * CopyFormColumn. For types 4, 6 and 7 a final block from the left of sheet 1 is also pasted into
 * the target, which leaves the target sheet active.
 */
using System;
using VB = Microsoft.VisualBasic;
using OFFICE = Microsoft.Office.Core;
using System.Data.SqlClient;
using System.Globalization;
using System.Windows.Forms;
using EXCEL = Microsoft.Office.Interop.Excel;
using PostSharp.Aspects;

using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.TrialBalance.LegacyReports
{
  public partial class LegacyClassifiedSummaryReport : LegacyReport
  {
    private Object CopySheet1ToSheetN(Int32 iType, Int32 iTHSheet)
    {
      using (new FunctionTimer($"{iType},{iTHSheet}"))
      {
        Int32 iCol = 0;
        String sCol = String.Empty;
        Int32 iLen = 0;
        String sLen = String.Empty;

        Boolean bCPorYTD = false;
        // The flag stays false when the workbook lacks the property, so every header is then
        // treated as a column name.
        if (LegacyReportsStaticFunctions.Find_WorkbookCustomDocProperty(LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook, "bCPORYTD"))
        {
          bCPorYTD = Convert.ToBoolean(((OFFICE.DocumentProperties)LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook.CustomDocumentProperties)["bCPORYTD"].Value);
        }

        // iLen goes to CopyFormColumn along with Sheet1Top and Sheet1Bottom, and is also the row
        // where the final block is pasted.
        if ((iType >= 4) && (iType <= 7)) //classified summary end (4)/#of periods (5)/comparison (6)     standard report (7)
        {
          iLen = 14;
        }
        else
        {
          iLen = 13;
        }
        ((EXCEL._Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[(Object)iTHSheet]).Activate();

        Int32 iMax = LegacyReportsStaticFunctions.EndOfCol(null);
        ((EXCEL._Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[1]).Activate();
        // Ensures at least three columns are scanned; for example, Sheet1Left 5 with iMax 3 scans
        // columns 5 to 7.
        if (Sheet1Left >= iMax)
        {
          iMax = Sheet1Left + 2;
        }
        for (int iCurrSheet = Sheet1Left; iCurrSheet <= iMax; iCurrSheet++)
        {
          // For type 4, column 6 is skipped and column 7 is read in its place.
          if ((iType == 4) && (iCurrSheet == 6))
          {
            iCurrSheet += 1;
          }
          sCol = Convert.ToString(((EXCEL.Range)((EXCEL.Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[(Object)iTHSheet]).Cells[10, (Object)iCurrSheet]).Value);
          // The first empty header ends the scan, even before iMax is reached.
          if ((sCol != null) && sCol.Length > 0)
          {
            sLen = sCol;
            if (bCPorYTD)
            {
              Double dValue = 0;
              if (Double.TryParse(sLen, NumberStyles.Any, CultureInfo.CurrentCulture.NumberFormat, out dValue))
              {
                // A numeric header whose Val is zero or negative copies nothing, and the scan
                // moves on to the next column.
                if (Microsoft.VisualBasic.Conversion.Val(sLen) > 0)
                {
                  CopyCPDataIntoCol1(sLen);
                  LegacyReportsStaticFunctions.CopyFormColumn(iTHSheet, (Int32)1, iCurrSheet,
                    Sheet1Top, iLen, false, Sheet1Bottom);
                }
              }
              else
              {
                iCol = FindColumnInSheet1((Int32)1, sLen);
                LegacyReportsStaticFunctions.CopyFormColumn(iTHSheet, iCol, iCurrSheet,
                      Sheet1Top, iLen, false, Sheet1Bottom);
              }
            }
            else
            {
              iCol = FindColumnInSheet1((Int32)1, sLen);
              LegacyReportsStaticFunctions.CopyFormColumn(iTHSheet, iCol, iCurrSheet,
                      Sheet1Top, iLen, false, Sheet1Bottom);
            }
          }
          else
          {
            break;
          }
        }

        // Types 4 and 6 paste two columns and type 7 pastes one, landing one column to the right
        // on the target, starting at row iLen.
        if ((iType == 4) || (iType == 6))  //classified summary end (4)/#of periods (5)/comparison (6)
        {
          LegacyReportsGlobalVariables.oxlAPP.Range[LegacyReportsGlobalVariables.oxlAPP.Cells[Sheet1Top, (Object)Sheet1Left], LegacyReportsGlobalVariables.oxlAPP.Cells[Sheet1Bottom + 1, (Object)(Sheet1Left + 1)]].Select();
          ((EXCEL.Range)LegacyReportsGlobalVariables.oxlAPP.Selection).Copy();
          ((EXCEL._Worksheet)LegacyReportsGlobalVariables.oxlAPP.Worksheets[(Object)iTHSheet]).Activate();
          LegacyReportsGlobalVariables.oxlAPP.Cells[iLen, (Object)(Sheet1Left + 1)].Select();
          ((EXCEL.Worksheet)LegacyReportsGlobalVariables.oxlAPP.ActiveSheet).Paste();
        }
        else if (iType == 7) //standard
        {
          LegacyReportsGlobalVariables.oxlAPP.Range[LegacyReportsGlobalVariables.oxlAPP.Cells[Sheet1Top, (Object)Sheet1Left], LegacyReportsGlobalVariables.oxlAPP.Cells[Sheet1Bottom + 1, (Object)Sheet1Left]].Select();
          ((EXCEL.Range)LegacyReportsGlobalVariables.oxlAPP.Selection).Copy();
          ((EXCEL._Worksheet)LegacyReportsGlobalVariables.oxlAPP.Worksheets[(Object)iTHSheet]).Activate();
          LegacyReportsGlobalVariables.oxlAPP.Cells[iLen, (Object)(Sheet1Left + 1)].Select();
          ((EXCEL.Worksheet)LegacyReportsGlobalVariables.oxlAPP.ActiveSheet).Paste();
        }
        return null;
      }
    }

  }
}
