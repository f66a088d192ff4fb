/*
 * Copies columns from the first worksheet into worksheet iTHSheet of the active Excel workbook,
 * driven by the header values in row 10 of that target sheet. The loop walks those headers from
 * _sheet1Left onward, finds a source column for each one, and copies the rows from _sheet1Top to
 * _sheet1Bottom into the target starting at row r. It stops at the first blank header. Report
 * types 4, 6 and 7 then paste an extra block that includes the totals row, and the workbook
 * property bCPORYTD changes how numeric headers are handled.
 */
using System;
using System.Data;
using System.Globalization;
using System.Windows.Forms;
using System.Linq;
using Excel = Microsoft.Office.Interop.Excel;
using Office = Microsoft.Office.Core;
using io = System.IO;
using Galdalin.TrialBalance.BL;
using System.Data.SqlClient;
using PostSharp.Aspects;
using PostSharp.Extensibility;
using Galdalin.Common;
using Galdalin.Common.ExceptionHandling;
using Galdalin.TrialBalance.DAL.LINQ;
using ADODB;
using Galdalin.TrialBalance.DAL.EntityFramework.Helpers;
using Galdalin.Common.UpgradeHelpers.VB6;
using Galdalin.Common.Data;
using Galdalin.TrialBalance.Data.Common;
using Galdalin.TrialBalance.Data;
using Galdalin.TrialBalance.DAL.EntityFramework;
using Galdalin.TrialBalance.DAL.EntityFramework.BindersHelpers;
using Galdalin.TrialBalance.DAL.EntityFramework.BindersHelpers.BindersHelperBase;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.LegacyReports
{
    public partial class LegacyUnclassifiedDetailReport :
        LegacyReports.LegacyReport
    {
        /// <summary>
        /// iType selects the destination start row and the totals copy, and iTHSheet is the index
        /// of the target sheet.
        /// </summary>
        object CopySheet1ToSheetN(int iType, int iTHSheet)
        {
            object CopySheet1ToSheetN = null;
            string qinquiry = string.Empty;
            int r = 0;
            string sCol = string.Empty;
            AoDB.IsCJEempty(LegacyReportsGlobalVariables.binderGuid, LegacyReportsGlobalVariables.TrialBalanceKeyGuid, ref LegacyReportsGlobalVariables.gConnectionObject, ref LegacyReportsGlobalVariables.gTrialBalanceIntID);
            bool bCPORYTD = false;

            // When the workbook has no bCPORYTD custom property, the flag stays false and every
            // header is looked up by FindColumnInSheet1.
            if (LegacyReportsStaticFunctions.Find_WorkbookCustomDocProperty(LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook, "bCPORYTD"))
                bCPORYTD = System.Convert.ToBoolean(((Office.DocumentProperties)LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook.CustomDocumentProperties)["bCPORYTD"].Value);

            #region "set up for total row / column"
            // r is the target row that CopyFormColumn and the totals paste write into: row 14 for
            // types 4 to 7, and row 13 for the rest.
            if (iType >= 4 && iType <= 7)
            {
                r = 14;
            }
            else
            {
                r = 13;
            }
            #endregion
            ((Excel._Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[iTHSheet]).Activate();
            // EndOfCol is called while the target sheet is active, and sheet 1 is activated again
            // afterwards, because the totals copy below uses oxlAPP.Cells, which refers to the
            // active sheet.
            int endCol = LegacyReportsStaticFunctions.EndOfCol(null);
            ((Excel._Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[1]).Activate();
            // This guarantees at least three columns are scanned: if _sheet1Left is 3 and endCol
            // is 2, endCol becomes 5 and columns 3 to 5 are read.
            if (_sheet1Left >= endCol)
            {
                endCol = _sheet1Left + 2;
            }
            for (int col = _sheet1Left; col <= endCol; col++)
            {
                // skip amount column which is also in column 10
                if ((iType == 4) && (col == 6)) { col++; }
                // The header text in row 10 of the target sheet decides which column is copied;
                // for type 4 at column 6 the increment above makes this read column 7 instead.
                qinquiry = System.Convert.ToString(((Excel.Range)((Excel.Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[iTHSheet]).Cells[10, col]).Value);
                if (!string.IsNullOrEmpty(qinquiry))
                {
                    sCol = qinquiry;
                    int otherColPos = 0;

                    // are CP/YTD in excel?
                    if (bCPORYTD)
                    {
                        double qdecimal = 0;
                        // A numeric header such as "12" is first handled by CopyCPDataIntoCol1,
                        // and column 1 is then the source; a numeric header that is zero or
                        // negative copies nothing.
                        if (double.TryParse(sCol, NumberStyles.Any, CultureInfo.CurrentCulture.NumberFormat, out qdecimal))
                        {
                            if (Microsoft.VisualBasic.Conversion.Val(sCol) > 0)
                            {
                                CopyCPDataIntoCol1(sCol);
                                LegacyReports.LegacyReportsStaticFunctions.CopyFormColumn(iTHSheet, 1, col, _sheet1Top, r, false, _sheet1Bottom);
                            }
                        }
                        else
                        {
                            otherColPos = FindColumnInSheet1(1, sCol);
                            LegacyReports.LegacyReportsStaticFunctions.CopyFormColumn(iTHSheet, otherColPos, col, _sheet1Top, r, false, _sheet1Bottom);
                        }
                    }
                    else
                    {
                        otherColPos = FindColumnInSheet1(1, sCol);
                        LegacyReports.LegacyReportsStaticFunctions.CopyFormColumn(iTHSheet, otherColPos, col, _sheet1Top, r, false, _sheet1Bottom);
                    }
                }
                else
                {
                    // A blank header ends the scan, so any headers after a gap are ignored.
                    break;
                }
            }

            // The source range runs to _sheet1Bottom+1 so it takes one row past the data and
            // pastes it at column _sheet1Left+1; types 4 and 6 copy two columns.
            if (iType == 4 || iType == 6)
            {
                //copy the totals row also
                LegacyReportsGlobalVariables.oxlAPP.Range[LegacyReportsGlobalVariables.oxlAPP.Cells[_sheet1Top, _sheet1Left], LegacyReportsGlobalVariables.oxlAPP.Cells[_sheet1Bottom+1, _sheet1Left+1]].Select();
                LegacyReportsGlobalVariables.oxlAPP.Selection.Copy();
                ((Excel._Worksheet)LegacyReportsGlobalVariables.oxlAPP.Worksheets[iTHSheet]).Activate();
                LegacyReportsGlobalVariables.oxlAPP.Cells[r, _sheet1Left + 1].Select();
                ((Excel.Worksheet)LegacyReportsGlobalVariables.oxlAPP.ActiveSheet).Paste();
            }
            else if (iType == 7)
            {
                //copy the totals row also
                LegacyReportsGlobalVariables.oxlAPP.Range[LegacyReportsGlobalVariables.oxlAPP.Cells[_sheet1Top, _sheet1Left], LegacyReportsGlobalVariables.oxlAPP.Cells[_sheet1Bottom+1, _sheet1Left]].Select();
                // Type 7 copies only the single column at _sheet1Left.
                LegacyReportsGlobalVariables.oxlAPP.Selection.Copy();
                ((Excel._Worksheet)LegacyReportsGlobalVariables.oxlAPP.Worksheets[iTHSheet]).Activate();
                LegacyReportsGlobalVariables.oxlAPP.Cells[r, _sheet1Left + 1].Select();
                ((Excel.Worksheet)LegacyReportsGlobalVariables.oxlAPP.ActiveSheet).Paste();
            }

            // The method always returns null.
            CopySheet1ToSheetN = null;
            return CopySheet1ToSheetN;
        }
    }
}
