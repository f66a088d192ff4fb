/*
 * Adds or reuses the net-income and grand-total rows of the classified subgroup worksheet. Each
 * method forms a row key and passes it to InsertOldRow at RowB. If no existing row is taken, the
 * method inserts a fresh bold row at RowB with the key in column 1 and a fixed code in column 3. A
 * fill helper then completes the row, and a flag tells it whether the row was newly created. RowB
 * is passed by reference and moved below the row, so the caller keeps writing under it, and each
 * method returns the key it used.
 */
using System;
using System.Drawing;
using System.Runtime.CompilerServices;
using Microsoft.Office.Interop.Excel;
using Galdalin.Common;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Office;
using Constants = Microsoft.Office.Interop.Excel.Constants;
using Galdalin.TrialBalance.BL.Office;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.Data;
using Galdalin.TrialBalance.DAL;
using DialogResult = System.Windows.Forms.DialogResult;
using static Galdalin.TrialBalance.LegacyReports.LegacyReportsConstants;
using Galdalin.TrialBalance.DAL.Services;

namespace Galdalin.TrialBalance.LegacyReports
{
    /// <summary>
    /// Class for reporting ClassifiedSubgroup report after refactoring for new database format
    /// </summary>
    public partial class LegacyClassifiedSubgroupReport : LegacyReport
    {
        /// <summary>
        /// Builds the net row for one account type, keyed by that type's name, and passes
        /// nUnderline through to FillInNIRow unchanged.
        /// </summary>
        private string InsertNI1Row(ReportSubGrp tGrp, Worksheet Sheet4, ref int RowB, int nUnderline = 0)
        {
            bool indNetIncome = false;
            string sRow = "";
            int indRow = 0;
            Microsoft.Office.Interop.Excel.Range rTStart = null;

            // Starts as null but is always replaced by the row key before returning.
            string functionReturnValue = default( string );

            indNetIncome = false;
            // For an account type named Revenue the key is AT_Revenue_NetLoss, so each account
            // type gets its own net row key.
            sRow = "AT_" + tGrp.sAccTypeName + "_NetLoss";
            indRow = InsertOldRow(Sheet4, ref RowB, sRow);
            {
                rTStart = null;
                // A result of zero or less from InsertOldRow is treated as no existing row taken,
                // so a new row is inserted at RowB. Setting indRow to 1 makes the later step move
                // one row below it.
                if (indRow <= 0)
                {
                    (Sheet4.Rows[(RowB), Type.Missing] as Microsoft.Office.Interop.Excel.Range).Insert();
                    (Sheet4.Rows[(RowB), Type.Missing] as Microsoft.Office.Interop.Excel.Range).ClearFormats();
                    (Sheet4.Rows[(RowB), Type.Missing] as Microsoft.Office.Interop.Excel.Range).Font.SetBoldSafely(true);
                    (Sheet4.Cells[(RowB), 1] as Microsoft.Office.Interop.Excel.Range).Value2 = sRow;
                    (Sheet4.Cells[(RowB), 3] as Microsoft.Office.Interop.Excel.Range).Value2 = "G9";
                    indNetIncome = true;
                    indRow = 1;

                    // Only columns 5 to 6 of the new row get left alignment and font colour index
                    // 5; the rest of the row keeps the cleared formats plus bold.
                    rTStart = Sheet4.Range[Sheet4.Cells[(RowB), 5] as Microsoft.Office.Interop.Excel.Range, Sheet4.Cells[(RowB), 6] as Microsoft.Office.Interop.Excel.Range];

                    rTStart.HorizontalAlignment = Microsoft.Office.Interop.Excel.Constants.xlLeft;
                    rTStart.Font.SetColorIndexSafely(5);
                }
                (Sheet4.Cells[(RowB), 6] as Microsoft.Office.Interop.Excel.Range).Value2 = "NET (INCOME) LOSS";
                // FillInNIRow runs before RowB moves, so it works on the row just placed, and
                // indNetIncome tells it whether that row is new.
                FillInNIRow(Sheet4, RowB, indNetIncome, nUnderline);
                // When an old row was reused, RowB advances by the positive count InsertOldRow
                // returned rather than by one.
                RowB = RowB + indRow;

                functionReturnValue = sRow;
            }

            return functionReturnValue;
        }

        /// <summary>
        /// Follows the same steps as InsertNI1Row, but with one fixed key for the overall net row,
        /// the code G10 in column 3, and an underline argument fixed at 2.
        /// </summary>
        private string InsertNI2Row(Worksheet Sheet4, ref int RowB)
        {
            bool indNetIncome = false;
            string sRow = "";
            int indRow = 0;
            Microsoft.Office.Interop.Excel.Range rTStart = null;

            string functionReturnValue = default( string );

            indNetIncome = false;
            sRow = "NetIncomeLoss";
            indRow = InsertOldRow(Sheet4, ref RowB, sRow);
            {
                rTStart = null;
                if (indRow <= 0)
                {
                    (Sheet4.Rows[(RowB), Type.Missing] as Microsoft.Office.Interop.Excel.Range).Insert();
                    (Sheet4.Rows[(RowB), Type.Missing] as Microsoft.Office.Interop.Excel.Range).ClearFormats();
                    (Sheet4.Rows[(RowB), Type.Missing] as Microsoft.Office.Interop.Excel.Range).Font.SetBoldSafely(true);
                    (Sheet4.Cells[(RowB), 1] as Microsoft.Office.Interop.Excel.Range).Value2 = sRow;
                    (Sheet4.Cells[(RowB), 3] as Microsoft.Office.Interop.Excel.Range).Value2 = "G10";
                    indNetIncome = true;
                    indRow = 1;

                    rTStart = Sheet4.Range[Sheet4.Cells[(RowB), 5] as Microsoft.Office.Interop.Excel.Range, Sheet4.Cells[(RowB), 6] as Microsoft.Office.Interop.Excel.Range];

                    rTStart.HorizontalAlignment = Microsoft.Office.Interop.Excel.Constants.xlLeft;
                    rTStart.Font.SetColorIndexSafely(5);
                }
                (Sheet4.Cells[(RowB), 6] as Microsoft.Office.Interop.Excel.Range).Value2 = "NET (INCOME) LOSS";
                // The literal 2 here takes the place of the caller-supplied nUnderline used in
                // InsertNI1Row.
                FillInNIRow(Sheet4, RowB, indNetIncome, 2);
                RowB = RowB + indRow;

                functionReturnValue = sRow;
            }

            return functionReturnValue;
        }

        /// <summary>
        /// Builds the grand-total row under the key TotalAllGroup and can hide it according to a
        /// workbook setting.
        /// </summary>
        private string InsertTotalGroupRowValue(Worksheet Sheet4, ref int RowB, string sRowTotAG)
        {
            bool indNetIncome = false;
            string sRow = "";
            int indRow = 0;
            Microsoft.Office.Interop.Excel.Range rTStart = null;
            string sAGTagInclude = "";
            bool bAGInclude = false;

            string functionReturnValue = default( string );

            indNetIncome = false;
            sRow = "TotalAllGroup";
            indRow = InsertOldRow(Sheet4, ref RowB, sRow);
            {
                rTStart = null;
                if (indRow <= 0)
                {
                    (Sheet4.Rows[(RowB), Type.Missing] as Microsoft.Office.Interop.Excel.Range).Insert();
                    (Sheet4.Rows[(RowB), Type.Missing] as Microsoft.Office.Interop.Excel.Range).ClearFormats();
                    (Sheet4.Rows[(RowB), Type.Missing] as Microsoft.Office.Interop.Excel.Range).Font.SetBoldSafely(true);
                    (Sheet4.Cells[(RowB), 1] as Microsoft.Office.Interop.Excel.Range).Value2 = sRow;
                    (Sheet4.Cells[(RowB), 3] as Microsoft.Office.Interop.Excel.Range).Value2 = "G11";
                    indNetIncome = true;
                    indRow = 1;

                    rTStart = Sheet4.Range[Sheet4.Cells[(RowB), 5] as Microsoft.Office.Interop.Excel.Range, Sheet4.Cells[(RowB), 6] as Microsoft.Office.Interop.Excel.Range];

                    rTStart.HorizontalAlignment = Microsoft.Office.Interop.Excel.Constants.xlLeft;
                    rTStart.Font.SetBoldSafely(true);
                    // Unlike the net rows, a new total row gets interior colour index 37 on
                    // columns 5 to 6 instead of a font colour.
                    rTStart.Interior.SetColorIndexSafely(37);
                }
                FillInTotalAllGroup(Sheet4, RowB, indNetIncome, 0);
                (Sheet4.Cells[(RowB), 6] as Microsoft.Office.Interop.Excel.Range).Value2 = CONST_TAG_DESC;
                sAGTagInclude = "bIncludeSumAG";
                // The property is read with a default of true, so a workbook without it keeps the
                // row visible, and only a stored false hides it. A stored value that
                // Convert.ToBoolean cannot convert throws.
                bAGInclude = Convert.ToBoolean(LegacyReportsStaticFunctions.GetCDPropertyWithDefault(Sheet4.Application.ActiveWorkbook, sAGTagInclude, true));
                //по умолчанию включать
                (Sheet4.Rows[(RowB), Type.Missing] as Microsoft.Office.Interop.Excel.Range).Hidden = !bAGInclude;
                // RowB advances even when the row is hidden, so a hidden total row still keeps its
                // place in the sheet.
                RowB = RowB + indRow;

                functionReturnValue = sRow;
            }

            return functionReturnValue;
        }
    }
}
