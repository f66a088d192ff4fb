/*
 * Places three summary rows, keyed "NI1", "NI2" and "TAG", on the worksheet at the running row
 * pointer RowB. Each method first asks InsertOldRow for an existing row to reuse. If none is
 * found, it inserts and formats a new row itself. It then fills the row through FillInNIRow or
 * FillInTotalAllGroup, advances RowB and returns the key. FormulaSet tells the fill helper whether
 * the row was just created.
 */
using Microsoft.Office.Interop.Excel;
using System;
using Galdalin.CommonLibrary.Office;

namespace Galdalin.TrialBalance.LegacyReports
{
    public partial class LegacyClassifiedSummaryReport : LegacyReport
    {
        private string InsertNI1Row(Worksheet Sheet4, ref int RowB)
        {
            // Stays false when InsertOldRow reuses a row, so FillInNIRow can tell a fresh row from
            // an existing one.
            bool FormulaSet = false;
            string strAcctKey = "NI1";
            // RowB is passed by ref, so InsertOldRow may move it; a positive result is the amount
            // RowB later advances by.
            int indRow = InsertOldRow(Sheet4, ref RowB, "NI1");
            if (indRow <= 0)
            {
                ((Range)((Worksheet)Sheet4).Rows[RowB, System.Type.Missing]).Insert(System.Type.Missing, System.Type.Missing);
                ((Range)((Worksheet)Sheet4).Rows[RowB, System.Type.Missing]).ClearFormats();
                ((Range)((Worksheet)Sheet4).Rows[RowB, System.Type.Missing]).Font.SetBoldSafely(true);
                ((Range)((Worksheet)Sheet4).Cells[RowB, 1]).Value2 = "NI1";
                ((Range)((Worksheet)Sheet4).Cells[RowB, 3]).Value2 = "G9";
                FormulaSet = true;
                // A newly inserted row takes exactly one line, so RowB ends one past it.
                indRow = 1;
                // The label columns 5 and 6 are left-aligned and given font color index 5 only on
                // a new row; a reused row keeps its own look.
                Range labelRange = ((Worksheet)Sheet4).Range[(Range)((Worksheet)Sheet4).Cells[RowB, 5], (Range)((Worksheet)Sheet4).Cells[RowB, 6]];
                labelRange.HorizontalAlignment = Constants.xlLeft;
                labelRange.Font.SetColorIndexSafely(5);
            }
            // Passes 1 here, where InsertNI2Row passes 2 for the same helper.
            FillInNIRow(Sheet4, RowB, FormulaSet, 1);
            ((Range)((Worksheet)Sheet4).Cells[RowB, 6]).Value2 = "NET (INCOME) LOSS";
            // For a new row inserted at RowB = 20, indRow is 1 and RowB becomes 21.
            RowB += indRow;
            return strAcctKey;
        }

        /// <summary>
        /// Mirrors InsertNI1Row with key "NI2", column 3 value "G10" and 2 passed to FillInNIRow.
        /// </summary>
        private string InsertNI2Row(Worksheet Sheet4, ref int RowB)
        {
            bool FormulaSet = false;
            string strAcctKey = "NI2";
            int indRow = InsertOldRow(Sheet4, ref RowB, "NI2");
            if (indRow <= 0)
            {
                ((Range)((Worksheet)Sheet4).Rows[RowB, System.Type.Missing]).Insert(System.Type.Missing, System.Type.Missing);
                ((Range)((Worksheet)Sheet4).Rows[RowB, System.Type.Missing]).ClearFormats();
                ((Range)((Worksheet)Sheet4).Rows[RowB, System.Type.Missing]).Font.SetBoldSafely(true);
                ((Range)((Worksheet)Sheet4).Cells[RowB, 1]).Value2 = "NI2";
                ((Range)((Worksheet)Sheet4).Cells[RowB, 3]).Value2 = "G10";
                // Marks the row as newly created, so FillInNIRow receives true.
                FormulaSet = true;
                indRow = 1;
                Range labelRange = ((Worksheet)Sheet4).Range[(Range)((Worksheet)Sheet4).Cells[RowB, 5], (Range)((Worksheet)Sheet4).Cells[RowB, 6]];
                labelRange.HorizontalAlignment = Constants.xlLeft;
                labelRange.Font.SetColorIndexSafely(5);
            }
            FillInNIRow(Sheet4, RowB, FormulaSet, 2);
            ((Range)((Worksheet)Sheet4).Cells[RowB, 6]).Value2 = "NET (INCOME) LOSS";
            RowB += indRow;
            return strAcctKey;
        }

        /// <summary>
        /// Builds the total-of-all-groups row, which unlike the NI rows clears cell contents and
        /// shades columns 5 and 6 with interior color index 37.
        /// </summary>
        private string InsertTotalGroupRowValue(Worksheet Sheet4, ref int RowB)
        {
            bool FormulaSet = false;
            string strAcctKey = "TAG";
            int indRow = InsertOldRow(Sheet4, ref RowB, "TAG");
            // A result of zero or less means no row was reused. A new row is inserted at RowB, so
            // the row that was there moves down intact, and the inserted row is cleared so it
            // carries no leftover formatting.
            if (indRow <= 0)
            {
                ((Range)((Worksheet)Sheet4).Rows[RowB, System.Type.Missing]).Insert(System.Type.Missing, System.Type.Missing);
                ((Range)((Worksheet)Sheet4).Rows[RowB, System.Type.Missing]).Clear();
                ((Range)((Worksheet)Sheet4).Rows[RowB, System.Type.Missing]).ClearFormats();
                ((Range)((Worksheet)Sheet4).Rows[RowB, System.Type.Missing]).Font.SetBoldSafely(true);
                ((Range)((Worksheet)Sheet4).Cells[RowB, 1]).Value2 = strAcctKey;
                ((Range)((Worksheet)Sheet4).Cells[RowB, 3]).Value2 = "G11";
                ((Range)((Worksheet)Sheet4).Cells[RowB, 5]).HorizontalAlignment = Constants.xlLeft;
                ((Range)((Worksheet)Sheet4).Cells[RowB, 6]).HorizontalAlignment = Constants.xlLeft;
                ((Range)((Worksheet)Sheet4).Cells[RowB, 5]).Interior.SetColorIndexSafely(37);
                ((Range)((Worksheet)Sheet4).Cells[RowB, 6]).Interior.SetColorIndexSafely(37);
                FormulaSet = true;
                indRow = 1;
            }
            ((Range)((Worksheet)Sheet4).Cells[RowB, 6]).Value2 = CONST_TAG_DESC;
            // Unlike the NI rows, the description is written before the fill helper runs.
            FillInTotalAllGroup(Sheet4, RowB, FormulaSet, 0);
            // The workbook property "bIncludeSumAG" is read with true passed as its default. When
            // it is false the row is only hidden: it is still filled and still counted in RowB.
            bool cDPropertyWithDefault = LegacyReportsStaticFunctions.GetCDPropertyWithDefault(((_Worksheet)Sheet4).Application.ActiveWorkbook, "bIncludeSumAG", true);
            ((Range)((Worksheet)Sheet4).Rows[RowB, System.Type.Missing]).Hidden = !cDPropertyWithDefault;
            // indRow is 1 for a new row; for a reused row, InsertOldRow's count advances RowB past
            // it.
            RowB += indRow;
            return strAcctKey;
        }
    }
}
