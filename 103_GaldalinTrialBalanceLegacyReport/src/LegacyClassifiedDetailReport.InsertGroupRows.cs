/*
 * Writes a group's header row and its total row into an Excel worksheet, each identified by an ID
 * in column 1. Both methods build the ID from the group UID, and add the account type and subgroup
 * class when those differ from the group's own. If ProcessWriteToIndex returns true, the method
 * stops there. Otherwise it uses the count from InsertOldRow or inserts a new bold row, refreshes
 * the labels and advances RowB.
 */
namespace Galdalin.TrialBalance.LegacyReports {
  using Galdalin.CommonLibrary.Tracing;
  using Galdalin.CommonLibrary.Office;
  using System;
  using System.Drawing;
  using System.Windows.Forms;
  using Microsoft.Office.Interop.Excel;
  using UpgradeHelpers.VB6.DB.ADO;

  public partial class LegacyClassifiedDetailReport : LegacyReport {
    private void InsertGroupRow(ADORecordSetHelper rsPivot, ReportInfo tGrp, Microsoft.Office.Interop.Excel.Worksheet Sheet4, ref int RowB) {
      string sRow = "";
      int nRow = 0;

      try {
        using (new FunctionTimer(tGrp.sGrpName)) {
          // With equal account types and classes the ID is just "G_" plus the UID, so only mixed
          // groups get the longer key.
          if ((string.Compare(tGrp.sGrpAccTypeName, tGrp.sAccTypeName) != 0)
             || (string.Compare(tGrp.sGrpAccClassID, tGrp.sSGrpAccClassID) != 0)) {
            sRow = $"G_{tGrp.sGrpUID}_{tGrp.sAccTypeName}_{tGrp.sSGrpAccClassID}";
          } else {
            sRow = $"G_{tGrp.sGrpUID}";
          }


          // A true result leaves the sheet and RowB untouched.
          if (this.ProcessWriteToIndex(sRow)) { return; }


          // New Row
          nRow = this.InsertOldRow((Worksheet)Sheet4, ref RowB, sRow);
          // A count of zero or less means a new row is inserted at RowB, tagged "G1" in column 3.
          if (nRow <= 0) {
            ((Range)Sheet4.Rows[RowB]).Insert();

            ((Range)Sheet4.Rows[RowB]).Font.SetBoldSafely(true);

            ((Range)Sheet4.Cells[RowB, 1]).Value2 = sRow;
            ((Range)Sheet4.Cells[RowB, 3]).Value2 = "G1";

            LegacyReportsStaticFunctions.ColorCell(true, 1, Sheet4.Range[(Range)Sheet4.Cells[RowB, 5], (Range)Sheet4.Cells[RowB, 6]]);
            nRow = 1;
          }

          // The label is written only when its displayed text differs, which avoids redundant cell
          // writes.
          if (string.Compare(((Range)Sheet4.Cells[RowB, 5]).Text.ToString(), $"Group : [{tGrp.sRootID1}]") != 0) {
            ((Range)Sheet4.Cells[RowB, 5]).Value2 = $"Group : [{tGrp.sRootID1}]";
          }

          if (string.Compare(((Range)Sheet4.Cells[RowB, 6]).Text.ToString(), tGrp.sGrpName) != 0) {
            ((Range)Sheet4.Cells[RowB, 6]).Value2 = tGrp.sGrpName;
          }

          // RowB moves past the row just handled: by 1 for a new row, otherwise by InsertOldRow's
          // count.
          RowB = RowB + nRow;
        }
      } catch (Exception) { throw; }
    }


    private string InsertGroupRowTotal(ReportInfo tGrp, Microsoft.Office.Interop.Excel.Worksheet Sheet4, ref int RowB, string sRowTotGrp) {
      string sRow = "";
      int nRow = 0;

      try {
        using (new FunctionTimer(tGrp.sGrpName)) {
          // inits
          bool bChanged = false;

          if ((string.Compare(tGrp.sGrpAccTypeName, tGrp.sAccTypeName) != 0)
             || (string.Compare(tGrp.sGrpAccClassID, tGrp.sSGrpAccClassID) != 0)) {
            sRow = $"G_{tGrp.sGrpUID}_{tGrp.sAccTypeName}_{tGrp.sSGrpAccClassID}_T";
          } else {
            sRow = $"G_{tGrp.sGrpUID}_T";
          }



          if (this.ProcessWriteToIndex(sRow)) { return sRow; }


          // New Row
          nRow = this.InsertOldRow(Sheet4, ref RowB, sRow);
          if (nRow <= 0) {
            ((Range)Sheet4.Rows[RowB]).Insert();
            // On new total rows, columns 5 and 6 lose their formatting and are left-aligned, where
            // header rows are coloured.
            var cell = Sheet4.Range[(Range)Sheet4.Cells[RowB, 5], (Range)Sheet4.Cells[RowB, 6]];
            cell.ClearFormats();
            cell.HorizontalAlignment = Microsoft.Office.Interop.Excel.Constants.xlLeft;

            ((Range)Sheet4.Rows[RowB]).Font.SetBoldSafely(true);

            ((Range)Sheet4.Cells[RowB, 1]).Value2 = sRow;
            ((Range)Sheet4.Cells[RowB, 3]).Value2 = "G1";

            bChanged = true;
            nRow = 1;
          }

          ((Range)Sheet4.Cells[RowB, 5]).Value2 = $"Total [{tGrp.sRootID1}] {tGrp.sGrpName}";

          // bChanged tells FillInSumRow whether this row was newly inserted.
          this.FillInSumRow(Sheet4, RowB, sRowTotGrp, bChanged, 3);

          RowB = RowB + nRow;
        }
        // The ID is returned on both paths, including the early return.
        return sRow;
      } catch (Exception) { throw; }
    }

  }
}
