/*
 * Scans worksheet rows in the shared Excel application, looks up each group number found in column
 * 5 and fills matched rows with UID, number, a "G1" marker and name. Blank or unmatched rows stay
 * unchanged. It then turns the row at Sheet1Bottom into a visible, bold total row and returns the
 * row number where the scan stopped.
 */
using Microsoft.Office.Interop.Excel;
using Microsoft.VisualBasic;
using Galdalin.CommonLibrary.Office;
using Galdalin.TrialBalance.DAL;
using System;

namespace Galdalin.TrialBalance.LegacyReports
{
  public partial class LegacyUnclassifiedSummaryReport : LegacyReport
  {
    private int ProcessLSGroup(int iStartRow, bool bNoTBLinkRow = false)
    {
      string GroupNumber = string.Empty;
      string GroupName = string.Empty;
      TBSearchResult TBSearchObiect = null;
      int currentRow = iStartRow;
      // The bottom moves down three rows before the scan, so the scan and total row use the new
      // value. For example, with a bottom of 20 and a start of 10, rows 10 to 22 are scanned and
      // row 23 holds the total.
      this.Sheet1Bottom += 3;
      while (true)
      {
        if (this.Sheet1Bottom > currentRow)
        {
          if (Strings.Len(((Range) LegacyReportsGlobalVariables.oxlAPP.Cells[(object) currentRow, (object) 5]).Text.ToString()) > 0)
          {
            GroupNumber = Convert.ToString(((Range) LegacyReportsGlobalVariables.oxlAPP.Cells[(object) currentRow, (object) 5]).Value);
            TBSearchObiect = this.g_GlobalTBSearch.Search(ref this.g_oGroupingRS, "Grouping", "Groups", this.GroupingID, (object) GroupNumber, LegacyReportsGlobalVariables.gTrialBalanceIntID2, LegacyReportsGlobalVariables.gConnectionObject2);
            if (TBSearchObiect != null)
            {
              GroupName = TBSearchObiect.Name;
              ((Range) LegacyReportsGlobalVariables.oxlAPP.Cells[(object) currentRow, (object) 1]).Value2 = (object) TBSearchObiect.UID;
              ((Range) LegacyReportsGlobalVariables.oxlAPP.Cells[(object) currentRow, (object) 2]).Value2 = (object) GroupNumber;
              ((Range) LegacyReportsGlobalVariables.oxlAPP.Cells[(object) currentRow, (object) 3]).Value2 = (object) "G1";
              ((Range) LegacyReportsGlobalVariables.oxlAPP.Cells[(object) currentRow, (object) 5]).Value2 = (object) GroupNumber;
              ((Range) LegacyReportsGlobalVariables.oxlAPP.Cells[(object) currentRow, (object) 6]).Value2 = (object) GroupName;
              // The link row is written only for matched groups, unless the caller sets
              // bNoTBLinkRow.
              if (!bNoTBLinkRow)
                this.ProcessTBLinkRow(1, currentRow, false, "", -1);
            }
          }
          ++currentRow;
        }
        else
        {
          // Reached when currentRow equals Sheet1Bottom, or at once if iStartRow is already at or
          // past it.
          this.ProcessSum(this.Sheet1Bottom, iStartRow, this.Sheet1Bottom - 1);
          ((Range) LegacyReportsGlobalVariables.oxlAPP.Cells[(object) this.Sheet1Bottom, (object) 1]).Value2 = (object) -4;
          ((Range) LegacyReportsGlobalVariables.oxlAPP.Rows[(object) this.Sheet1Bottom]).Hidden = (object) false;
          ((Range) LegacyReportsGlobalVariables.oxlAPP.Rows[(object) this.Sheet1Bottom]).Font.SetBoldSafely(true);
          break;
        }
      }
      TBSearchObiect = null;
      // This is the total row's number, or iStartRow unchanged if it started past Sheet1Bottom.
      return currentRow;
    }
  }
}
