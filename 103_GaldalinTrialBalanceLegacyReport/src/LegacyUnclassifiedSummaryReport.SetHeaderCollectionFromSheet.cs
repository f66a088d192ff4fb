/*
 * Reads the header band of the active Excel sheet, starting at column 5 and moving right until row
 * 10 holds "-1". Row 9 supplies formula text, row 10 a numeric column key and row 11 the display
 * text. Each numeric key is looked up in g_oColumnsRS through g_GlobalTBSearch, and matched
 * columns are stored as CellInfo entries in HeaderCollection. RemoveWPRefcolumns walks the same
 * row and deletes type-5 columns. The remaining helpers select the first sheet, rebuild the pivot
 * summary and record the sheet bounds.
 */
using Microsoft.Office.Interop.Excel;
using Galdalin.CommonLibrary.Office;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TrialBalance.DAL;
using Galdalin.TrialBalance.Infrastructure;
using System;
using System.Collections.Specialized;
using System.Globalization;
using System.Windows.Forms;
using UpgradeHelpers.VB6.DB.ADO;
using UpgradeHelpers.Helpers;
using Galdalin.CommonLibrary;
using static Galdalin.CommonLibrary.AppMessageBox;

namespace Galdalin.TrialBalance.LegacyReports {

  public partial class LegacyUnclassifiedSummaryReport : LegacyReport {

    /// <summary>
    /// Scans the header keys in row 10 and deletes every column whose looked-up type is 5; it
    /// always returns null.
    /// </summary>
    private OrderedDictionary RemoveWPRefcolumns() {
      string sHeaderAbbrev = string.Empty;
      TBSearchResult oTemp = null;
      int iCol = 5;

      while (true) {
        sHeaderAbbrev = Convert.ToString(LegacyReportsGlobalVariables.oxlAPP.Cells[10, iCol].Value);
        if (sHeaderAbbrev == "-1")
          break;

        if (sHeaderAbbrev != "Account" && sHeaderAbbrev != "Description") {
          double dTemp = 0;
          // Only keys that parse as numbers are looked up, so other text headers are skipped.
          if (Double.TryParse(sHeaderAbbrev, NumberStyles.Any, CultureInfo.CurrentCulture.NumberFormat, out dTemp)) {
            string sSearchField = "Columns";
            oTemp = g_GlobalTBSearch.Search(ref g_oColumnsRS, sSearchField, "PrimaryKey", sHeaderAbbrev, (int)LegacyReportsGlobalVariables.gTrialBalanceIntID2, LegacyReportsGlobalVariables.gConnectionObject2);
            if (oTemp != null) {
              if (oTemp.Type == 5)
              {
                LegacyReportsGlobalVariables.oxlAPP.Columns[iCol].Delete();
                // Deleting a column shifts the later columns left, so iCol is stepped back and the
                // following increment re-reads the same index; for example, after column 7 is
                // deleted, the old column 8 is checked as column 7.
                iCol--;
              }
            }
          }
        }
        iCol++;
      }
      oTemp = null;
      return null;
    }

    private void SetHeaderCollectionFromSheet(_Application myApp) {
      OrderedDictionary oCollection = null;
      TBSearchResult oTemp = null;
      CellInfo oCell = null;
      int iCol = 0;
      string sHeaderText = string.Empty;
      string sHeaderAbbrev = null;
      string sFormula = string.Empty;

      try {
        LegacyReportsGlobalVariables.oxlAPP = (Microsoft.Office.Interop.Excel.Application)myApp;
        HeaderCollection = new OrderedDictionary();
        JeColumnCollection = new OrderedDictionary();

        iCol = 5;
        // Column 5 is given the text format "@" before the header values are read.
        if (Convert.ToString(LegacyReportsGlobalVariables.oxlAPP.Columns[5, Type.Missing].NumberFormat) != "@")
          LegacyReportsGlobalVariables.oxlAPP.Columns[5, Type.Missing].NumberFormat = "@";
        while (true) {
          sFormula = LegacyReportsGlobalVariables.oxlAPP.Cells[9, iCol].Text.ToString();
          sHeaderAbbrev = Convert.ToString(LegacyReportsGlobalVariables.oxlAPP.Cells[10, iCol].Value);
          sHeaderText = LegacyReportsGlobalVariables.oxlAPP.Cells[11, iCol].Text.ToString();
          // The "-1" key in row 10 ends the scan, so a sheet without it keeps the loop running.
          if (sHeaderAbbrev == "-1") {
            oCollection = HeaderCollection;
            break;
          }

          if (sHeaderAbbrev != "Account" && sHeaderAbbrev != "Description") {
            double dTemp = 0;
            if (Double.TryParse(sHeaderAbbrev, NumberStyles.Any, CultureInfo.CurrentCulture.NumberFormat, out dTemp)) {
              string sSearchField = "Columns";
              oTemp = g_GlobalTBSearch.Search(ref g_oColumnsRS, sSearchField, "PrimaryKey", sHeaderAbbrev, (int)LegacyReportsGlobalVariables.gTrialBalanceIntID2, LegacyReportsGlobalVariables.gConnectionObject2);
              if (oTemp != null) {
                // Type-3 columns are also recorded in JeColumnCollection under a fresh GUID key,
                // so its keys never collide, and the same column still goes into HeaderCollection
                // below.
                if (oTemp.Type == 3) {
                  oCell = new CellInfo();
                  oCell.Column = iCol;
                  oCell.Name = sHeaderAbbrev;
                  oCell.Abbrev = sHeaderText;
                  JeColumnCollection.Add(Guid.NewGuid().ToString(), oCell);
                }
                oCell = new CellInfo();
                oCell.Column = iCol;
                oCell.Name = sHeaderAbbrev;
                oCell.Abbrev = sHeaderText;
                // Formula text in row 9 containing "DIF" overrides the lookup type with 4 and
                // keeps the formula; otherwise the looked-up type is used and Formula stays null.
                if (sFormula.IndexOf("DIF") >= 0) {
                  oCell.ColumnType = 4;
                  oCell.Formula = sFormula;
                }
                else {
                  oCell.ColumnType = oTemp.Type;
                  oCell.Formula = null;
                }
                // The key is the column number as text; Str adds a leading space for positive
                // numbers, which Trim removes, so column 7 gives "7". Each column is visited once,
                // so keys do not repeat.
                HeaderCollection.Add(Microsoft.VisualBasic.Conversion.Str(iCol).Trim().ToLower(), oCell);
              }
            }
          }
          iCol++;
        }
      }
      catch (System.Exception) {
        throw;
      }
    }

    private object SetSheet1(int iTHSheet, OrderedDictionary oLeadGroups = null) {
      try {
        ((_Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[1]).Select(Type.Missing);
        LegacyReportsStaticFunctions.DeleteAllComboBoxes(iTHSheet + 1);
        SetPivotReportSummaryFromDB(oLeadGroups);
        GlobalFunctions.CallDoEvents();
      }
      catch (Exception ex) {
        GaldalinTrace.WriteException(ex);
        // Errors are traced first; only those whose Source is "SetSheet1" are shown to the user,
        // and all others are rethrown.
        if (ex.Source != "SetSheet1")
          throw;
        else
          ShowError(Reflector.GetFunctionName(true), ex);
      }
      return default;
    }

    private int GetSheet1Bottom() {
      int iPivotHeight = GetPivotHeight();
      // The bottom row is 12 plus one less than the pivot height; a height of 1 or less gives 12,
      // and a height of 5 gives 16.
      int iBottom = iPivotHeight <= 1 ? 12 : ((iPivotHeight - 1) + 12);
      return iBottom;
    }

    private object StoreSheetDimension(int iType) {
      ADORecordSetHelper orsColumnName = null;
      try {
        orsColumnName = null;
        Sheet1Left = 5;
        Sheet1Top = 12;
        // The right bound is the pivot width plus 3; the left and top bounds are fixed at column 5
        // and row 12.
        Sheet1Right = GetPivotWidth() + 3;
        Sheet1Bottom = GetSheet1Bottom();

        // iNumberOfColumns takes the record count of the view's columns; failures are traced and
        // shown rather than thrown.
        orsColumnName = LegacyReportsGlobalVariables.gConnectionObject.GetViewColumnByViewID(LegacyReportsGlobalVariables.gTrialBalanceIntID, iColumnViewID);
        iNumberOfColumns = orsColumnName.RecordCount;
      }
      catch (Exception ex) {
        GaldalinTrace.WriteException(ex);
        ShowError(Reflector.GetFunctionName(true), ex);
      }
      return default;
    }
  }
}
