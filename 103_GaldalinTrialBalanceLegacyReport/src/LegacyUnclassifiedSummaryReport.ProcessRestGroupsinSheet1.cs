/*
 * Copies rows from the second worksheet into the fourth, starting at RowA in the source and RowB
 * in the target. Rows whose third column is "JE" are skipped, and copying stops at the first
 * source row whose second-column text is empty. Each copied row is classified by its third-column
 * code: G1, G2, G3 or G5. Group and subgroup labels taken from earlier rows are carried forward in
 * locals and passed to OutputAccount, ProcessTBLinkRow and Process_JE_in_TB. The method returns
 * null on every path, and exceptions are traced rather than rethrown.
 */
using Microsoft.Office.Interop.Excel;
using Galdalin.CommonLibrary.Tracing;
using System;

namespace Galdalin.TrialBalance.LegacyReports {
  public partial class LegacyUnclassifiedSummaryReport : LegacyReport {
    /// <summary>
    /// Process rest groups in sheet1.
    /// </summary>
    private object ProcessRestGroupsinSheet1(int iType, int RowA, int RowB) {
      // These labels persist across loop iterations, so a G1 total row receives the description,
      // account and UID of the last G3 row processed.
      string sRowText;
      string sAccount;
      string sSubGroup;
      string sGroup;
      string sUID;
      string sDescription;
      try {
        sRowText = string.Empty;
        sAccount = string.Empty;
        sSubGroup = string.Empty;
        sGroup = string.Empty;
        sUID = string.Empty;
        sDescription = string.Empty;
        while (true) {
          // Column 2 text of the source row decides continuation; an empty cell ends the loop.
          sRowText = Convert.ToString(LegacyReportsGlobalVariables.oxlAPP.Sheets[2].Cells[RowA, 2].Text);
          if (sRowText != null && sRowText.Length > 0) {
            if (Convert.ToString(((Range)LegacyReportsGlobalVariables.oxlAPP.Sheets[2].Cells[RowA, 3]).get_Value(Type.Missing)) != "JE") {
              (LegacyReportsGlobalVariables.oxlAPP.Sheets[2] as _Worksheet).Activate();
              LegacyReportsGlobalVariables.oxlAPP.Sheets[2].Rows[RowA, Type.Missing].Copy();
              (LegacyReportsGlobalVariables.oxlAPP.Sheets[4] as _Worksheet).Activate();
              // With the source row on the clipboard, Insert places a copy at RowB, pushing
              // existing target rows down.
              LegacyReportsGlobalVariables.oxlAPP.Sheets[4].Rows[RowB, Type.Missing].Insert();
              // Unqualified Cells reads the active sheet, which is the fourth sheet after the
              // Activate above.
              if (Convert.ToString(((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[RowB, 3]).get_Value(Type.Missing)) == "G3") {
                sAccount = Convert.ToString(LegacyReportsGlobalVariables.oxlAPP.Sheets[4].Cells[RowB, 5].Text);
                sUID = Convert.ToString(LegacyReportsGlobalVariables.oxlAPP.Sheets[4].Cells[RowB, 1].Text);
                sDescription = Convert.ToString(LegacyReportsGlobalVariables.oxlAPP.Sheets[4].Cells[RowB, 6].Text);
                OutputAccount(3, RowB, sDescription, sGroup, ref sSubGroup, sAccount, sUID, false);
                // Process_JE_in_TB may add rows below RowB, so RowB takes its returned position
                // before the shared increment at the loop end.
                RowB = Process_JE_in_TB(RowB, sGroup, sSubGroup, Convert.ToString(LegacyReportsGlobalVariables.oxlAPP.Cells[RowB, 4].Text));
              } else if (Convert.ToString(((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[RowB, 3]).get_Value(Type.Missing)) == "G1") {
                if (Convert.ToString(((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[RowB, 5]).get_Value(Type.Missing)).ToUpper()
                  .IndexOf("TOTAL") >= 0) {
                  // This label is passed by ref, so OutputAccount may change the sSubGroup seen by
                  // later rows.
                  sSubGroup = "zzzzzTotal";
                  OutputAccount(1, RowB, sDescription, sGroup, ref sSubGroup, sAccount, sUID, false);
                } else {
                  // The G1 account number stays in sGroup and is passed to every following G3 and
                  // total row until the next G1 row.
                  sGroup = Convert.ToString(LegacyReportsGlobalVariables.oxlAPP.Cells[RowB, 2].Text);
                  // For example, iType 6 copies a G1 row without calling ProcessTBLinkRow, while
                  // iType 5 also left-aligns column 5.
                  if (iType != 6) {
                    ProcessTBLinkRow(1, RowB, false, sGroup, -1);
                  }
                  if (iType == 5) {
                    LegacyReportsGlobalVariables.oxlAPP.Cells[RowB, 5].HorizontalAlignment = Constants.xlLeft;
                  }
                }
              } else if (Convert.ToString(LegacyReportsGlobalVariables.oxlAPP.Cells[RowB, 3].Text) == "G2") {
                // A G2 row whose column 2 lacks "(blank)" only sets the subgroup for following
                // rows and produces no output itself.
                if (Convert.ToString(LegacyReportsGlobalVariables.oxlAPP.Cells[RowB, 2].Text).IndexOf("(blank)") < 0) {
                  sSubGroup = Convert.ToString(LegacyReportsGlobalVariables.oxlAPP.Cells[RowB, 2].Text);
                } else if (Convert.ToString(((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[RowB, 5]).get_Value(Type.Missing)).ToUpper()
                  .IndexOf("SUBTOTAL") >= 0) {
                  sSubGroup = "(blank)Total";
                  // A "(blank)" subtotal row is cleared in column 2 and output under the label
                  // "(blank)Total".
                  LegacyReportsGlobalVariables.oxlAPP.Cells[RowB, 2].Value2 = string.Empty;
                  OutputAccount(2, RowB, sDescription, sGroup, ref sSubGroup, sAccount, sUID, false);
                }
              } else if (Convert.ToString(((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[RowB, 3]).get_Value(Type.Missing)) == "G5") {
                // A G5 row is output only when column 2 contains "blank" anywhere, such as
                // "(blank)".
                if (Convert.ToString(LegacyReportsGlobalVariables.oxlAPP.Cells[RowB, 2].Text).IndexOf("blank") >= 0) {
                  sSubGroup = "(blank)";
                  OutputAccount(5, RowB, sDescription, sGroup, ref sSubGroup, sAccount, sUID, false);
                }
              }
            } else {
              // A skipped JE row advances only the source index, so the next copied row lands at
              // the same RowB.
              RowA++;
              continue;
            }
          } else {
            (LegacyReportsGlobalVariables.oxlAPP.Sheets[4] as _Worksheet).Select();
            if (iType != 5) {
              // If the row above already holds the "-4" marker, it is deleted first, so only one
              // marker row ends the block.
              if (Convert.ToString(((Range)LegacyReportsGlobalVariables.oxlAPP.Sheets[4].Cells[RowB - 1, 1]).get_Value(Type.Missing)) == "-4") {
                LegacyReportsGlobalVariables.oxlAPP.Rows[RowB - 1, Type.Missing].Delete();
                RowB--;
              }
              // RowB is the first target row after the copied block, so the marker is written just
              // below it.
              LegacyReportsGlobalVariables.oxlAPP.Sheets[4].Cells[RowB, 1].Value2 = "-4";
            }
            break;
          }
          // Both indexes advance together for each copied row.
          RowA++;
          RowB++;
        }
        (LegacyReportsGlobalVariables.oxlAPP.Sheets[2] as _Worksheet).Activate();
      } catch (Exception ex) {
        // After an exception the second sheet is not reactivated, and the caller still receives
        // null.
        GaldalinTrace.WriteException(ex);
      }
      return null;
    }
  }
}
