/*
 * Writes two bold summary rows into a worksheet for one account type: a total row and a net
 * (income) loss row. Each method builds a row key from the account type name and stops early when
 * ProcessWriteToIndex returns true. Otherwise it reuses a row through InsertOldRow or inserts a
 * new one, labels column 6, passes the row to a fill helper, and moves the shared RowB cursor past
 * it.
 */
using System;
using Microsoft.VisualBasic;
using Microsoft.Office.Interop.Excel;
using Galdalin.CommonLibrary.Office;
#nullable disable

namespace Galdalin.TrialBalance.LegacyReports;

public partial class LegacyClassifiedDetailReport : LegacyReport
{
    #region Private methods

    private String InsertAccTypeRow(ReportInfo tGrp, Worksheet Sheet4,
        ref int RowB, String sRowTotAT, int nUnderline = 1)
    {
        bool isTotalRow = false;
        String sRowAT, sRowATR = "";
        int RowsInserted;

        // For example, an account type name of "Cash" gives the key "AT_Cash", which is written to
        // column 1 and returned.
        sRowAT = "AT_" + tGrp.sAccTypeName;
        sRowATR = sRowAT;
        if (ProcessWriteToIndex(sRowAT))
            return sRowATR;

        RowsInserted = InsertOldRow(Sheet4, ref RowB, sRowAT);
        // A count of zero or less means InsertOldRow found no row to reuse, so a new row is
        // inserted at RowB and flagged as a total row for FillInSumRow.
        if (RowsInserted <= 0)
        {
            // Only if this is the first time this row is being inserted
            Sheet4.Rows[RowB].Insert();
            ((Range)Sheet4.Rows[RowB]).Font.SetBoldSafely(true);
            Sheet4.Cells[RowB, 1].Value2 = sRowAT;
            Sheet4.Cells[RowB, 3].Value2 = "G8";
            isTotalRow = true;
            RowsInserted = 1;
            Range xRng = Sheet4.Range[Sheet4.Cells[RowB, 5], Sheet4.Cells[RowB, 6]];
            xRng.HorizontalAlignment = Microsoft.Office.Interop.Excel.Constants.xlLeft;
            xRng.Font.SetColorIndexSafely(5);
        }

        // Column 1 is rewritten only when its text differs from the key, which can happen on a
        // reused row.
        if (String.Compare(Sheet4.Cells[RowB, 1].Text.ToString(), sRowAT) != 0)
        {
            Sheet4.Cells[RowB, 1].Value2 = sRowAT;
        }

        // A description of "Assets" gives the label "TOTAL ASSETS".
        if (String.Compare(Sheet4.Cells[RowB, 6].Text.ToString(), "TOTAL " + tGrp.sAccTypeDesc.ToUpper()) != 0)
        {
            Sheet4.Cells[RowB, 6].Value2 = "TOTAL " + tGrp.sAccTypeDesc.ToUpper();
        }

        FillInSumRow(Sheet4, RowB, sRowTotAT, isTotalRow, nUnderline, false);

        // RowsInserted is 1 for a new row, or the count from InsertOldRow, so RowB ends just below
        // this row.
        RowB += RowsInserted;

        return sRowATR;
    }

    private String InsertNI1Row(ReportInfo tGrp, Worksheet Sheet4,
        ref int RowB, int nUnderline = 0)
    {
        bool isTotalRow = false;
        String sRowAT, sRowNI1;
        int RowsInserted;

        // The _NetLoss suffix keeps this key apart from the total row's key for the same account
        // type.
        sRowAT = "AT_" + tGrp.sAccTypeName + "_NetLoss";
        sRowNI1 = sRowAT;
        if (ProcessWriteToIndex(sRowAT))
            return sRowNI1;

        RowsInserted = InsertOldRow(Sheet4, ref RowB, sRowAT);
        if (RowsInserted <= 0)
        {
            // Only if this is the first time this row is being inserted
            Sheet4.Rows[RowB].Insert();
            ((Range)Sheet4.Rows[RowB]).Font.SetBoldSafely(true);
            Sheet4.Cells[RowB, 1].Value2 = sRowAT;
            Sheet4.Cells[RowB, 3].Value2 = "G9";
            isTotalRow = true;
            RowsInserted = 1;
            Range xRng = Sheet4.Range[Sheet4.Cells[RowB, 5], Sheet4.Cells[RowB, 6]];
            xRng.HorizontalAlignment = Microsoft.Office.Interop.Excel.Constants.xlLeft;
            xRng.Font.SetColorIndexSafely(5);
        }

        Sheet4.Cells[RowB, 6].Value2 = "NET (INCOME) LOSS";

        FillInNIRow(Sheet4, RowB, isTotalRow, nUnderline);

        RowB += RowsInserted;

        return sRowNI1;
    }

    #endregion
}
