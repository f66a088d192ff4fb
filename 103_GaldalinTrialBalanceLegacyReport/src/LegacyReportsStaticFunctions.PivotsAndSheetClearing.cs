/*
 * Helpers that drive the shared Excel application in LegacyReportsGlobalVariables.oxlAPP, acting
 * on its active sheet or workbook. FindColumnInRow finds a cell in one row whose formula matches a
 * value exactly. GetTBColumnIndex runs that search on row 10 and caches each result in a
 * caller-owned Scripting.Dictionary, so repeated keys skip the search. The other methods check for
 * a named pivot table, copy pivot item names into an ordered collection, clear the sheet, strip
 * inner borders, hide header rows and columns by report type, and unprotect sheets.
 */
using Microsoft.Office.Interop.Excel;
using Galdalin.CommonLibrary.Tracing;
using System;
using System.Collections.Specialized;

namespace Galdalin.TrialBalance.LegacyReports
{
  public static partial class LegacyReportsStaticFunctions
  {
    /// <summary>
    /// Compares whole cells by formula text with MatchCase false and returns the first hit, or null
    /// when nothing matches or the call throws.
    /// </summary>
    internal static Microsoft.Office.Interop.Excel.Range FindColumnInRow(
      int lRow,
      string sValue)
    {
      Microsoft.Office.Interop.Excel.Range match = null;
      Microsoft.Office.Interop.Excel.Range rowRange = null;
      try
      {
        rowRange = (Microsoft.Office.Interop.Excel.Range) ((Worksheet) LegacyReportsGlobalVariables.oxlAPP.ActiveSheet).Rows[(object) lRow, Type.Missing];
        match = rowRange.Find((object) sValue, Type.Missing, (object) XlFindLookIn.xlFormulas, (object) XlLookAt.xlWhole, (object) XlSearchOrder.xlByRows, XlSearchDirection.xlNext, (object) false, Type.Missing, Type.Missing);
      }
      catch (System.Exception ex)
      {
        GaldalinTrace.WriteException(ex);
      }
      return match;
    }

    /// <summary>
    /// Returns the 1-based column of the row-10 cell whose formula equals sColumnKey, or 0. oDict
    /// is passed by ref so a null cache is created and handed back to the caller. Misses are cached
    /// as null, so a missing header is searched only once per dictionary. Example: a key found in
    /// column F returns 6, and later calls read the cached range.
    /// </summary>
    internal static int GetTBColumnIndex(ref Scripting.Dictionary oDict, ref string sColumnKey)
    {
      int tbColumnIndex = 0;
      try
      {
        if (oDict == null)
          oDict = new Scripting.Dictionary();
        Microsoft.Office.Interop.Excel.Range range;
        if (oDict.Exists((object) sColumnKey))
        {
          range = (Microsoft.Office.Interop.Excel.Range) oDict[(object) sColumnKey];
        }
        else
        {
          range = LegacyReportsStaticFunctions.FindColumnInRow(10, sColumnKey);
          oDict.Add((object) sColumnKey, (object) range);
        }
        // A cached null and a fresh miss both leave the result at 0.
        if (range != null)
          tbColumnIndex = range.Column;
      }
      catch (System.Exception ex)
      {
        GaldalinTrace.WriteException(ex);
        tbColumnIndex = 0;
      }
      return tbColumnIndex;
    }

    /// <summary>
    /// Looks only at the first sheet, which need not be the active one, and compares names
    /// case-sensitively. The loop checks every table instead of stopping at the first match.
    /// </summary>
    internal static bool IsPivotTableExist(string sPivotName)
    {
      bool bExists = false;
      try
      {
        Microsoft.Office.Interop.Excel.PivotTable pivotTable = null;
        foreach (Microsoft.Office.Interop.Excel.PivotTable pivotTable1 in (Microsoft.Office.Interop.Excel.PivotTables) ((Worksheet) LegacyReportsGlobalVariables.oxlAPP.Sheets[(object) 1]).PivotTables(Type.Missing))
        {
          pivotTable = pivotTable1;
          if (pivotTable.Name == sPivotName)
            bExists = true;
        }
        pivotTable = null;
        pivotTable = null;
      }
      catch (System.Exception ex)
      {
        GaldalinTrace.WriteException(ex);
      }
      return bExists;
    }

    /// <summary>
    /// Adds each item name in 1-based index order, keyed by a fresh GUID string, so duplicate names
    /// can coexist and order is kept. Returns null if reading the items throws, so callers must
    /// handle null.
    /// </summary>
    internal static OrderedDictionary PivotItemsToCollection(
      PivotItems myPivotItems)
    {
      try
      {
        OrderedDictionary dctItem = new OrderedDictionary();
        string sItemName = string.Empty;
        for (int index = 1; index <= myPivotItems.Count; ++index)
        {
          sItemName = ((PivotItem) myPivotItems.Item((object) index)).Name;
          dctItem.Add((object) System.Guid.NewGuid().ToString(), (object) sItemName);
        }
        return dctItem;
      }
      catch (System.Exception ex)
      {
        GaldalinTrace.WriteException(ex);
      }
      return null;
    }

    /// <summary>
    /// Returns null on every call.
    /// </summary>
    internal static OrderedDictionary GetLSGroupCollection()
    {
      return null;
    }

    /// <summary>
    /// Deleting with a left shift removes contents and formatting. A failure there is swallowed
    /// without tracing, and ClearContents still runs as a fallback, traced only if it also fails.
    /// </summary>
    internal static object ClearActiveSheet()
    {
      using (FunctionTimer functionTimer = new FunctionTimer())
      {
        try
        {
          try
          {
            LegacyReportsGlobalVariables.oxlAPP.Cells.Delete((object) XlDeleteShiftDirection.xlShiftToLeft);
          }
          catch (System.Exception)
          {
          }
          LegacyReportsGlobalVariables.oxlAPP.Cells.ClearContents();
        }
        catch (System.Exception ex)
        {
          GaldalinTrace.WriteException(ex);
        }
      }
      return null;
    }

    /// <summary>
    /// Clears only inside vertical and horizontal borders, leaving outer edges. It then reselects
    /// A1 so the whole sheet is not left selected. There is no catch, so Excel errors reach the
    /// caller.
    /// </summary>
    internal static object ClearAllBorders()
    {
      using (FunctionTimer functionTimer = new FunctionTimer())
      {
        LegacyReportsGlobalVariables.oxlAPP.Cells.Select();
        ((Microsoft.Office.Interop.Excel.Range) LegacyReportsGlobalVariables.oxlAPP.Selection).Borders[XlBordersIndex.xlInsideVertical].LineStyle = (object) XlLineStyle.xlLineStyleNone;
        ((Microsoft.Office.Interop.Excel.Range) LegacyReportsGlobalVariables.oxlAPP.Selection).Borders[XlBordersIndex.xlInsideHorizontal].LineStyle = (object) XlLineStyle.xlLineStyleNone;
        ((Microsoft.Office.Interop.Excel.Range) LegacyReportsGlobalVariables.oxlAPP.Cells[(object) 1, (object) 1]).Select();
      }
      return null;
    }

    /// <summary>
    /// Columns A to D are always hidden. Types 5–7 and 12–14 hide rows 6–10 and leave rows 1–5 as
    /// they were. Types 1–4 hide rows 5–10 and set rows 1–4 from the workbook's bHideHeader
    /// property, which defaults to false. Any other value, including 0, hides rows 1–10. Example:
    /// iType 3 with no property set keeps rows 1–4 visible.
    /// </summary>
    internal static object HideSheets(int iType)
    {
      ((Microsoft.Office.Interop.Excel.Range) LegacyReportsGlobalVariables.oxlAPP.Columns[(object) "A:D", (object) Type.Missing]).Hidden = (object) true;
      if (iType >= 5 && iType <= 7)
        ((Microsoft.Office.Interop.Excel.Range) LegacyReportsGlobalVariables.oxlAPP.Rows[(object) "6:10", (object) Type.Missing]).Hidden = (object) true;
      else if (iType >= 12 && iType <= 14)
      {
        ((Microsoft.Office.Interop.Excel.Range) LegacyReportsGlobalVariables.oxlAPP.Rows[(object) "6:10", (object) Type.Missing]).Hidden = (object) true;
      }
      else
      {
        switch (iType)
        {
          case 1:
          case 2:
          case 3:
          case 4:
            ((Microsoft.Office.Interop.Excel.Range) LegacyReportsGlobalVariables.oxlAPP.Rows[(object) "1:4", (object) Type.Missing]).Hidden = (object) LegacyReportsStaticFunctions.GetCDPropertyWithDefault(LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook, "bHideHeader", false);
            ((Microsoft.Office.Interop.Excel.Range) LegacyReportsGlobalVariables.oxlAPP.Rows[(object) "5:10", (object) Type.Missing]).Hidden = (object) true;
            break;
          default:
            ((Microsoft.Office.Interop.Excel.Range) LegacyReportsGlobalVariables.oxlAPP.Rows[(object) "1:10", (object) Type.Missing]).Hidden = (object) true;
            break;
        }
      }
      return null;
    }

    /// <summary>
    /// Uses one fixed password for sheets 1, 2 and 3. The call fails if the workbook has fewer than
    /// three sheets or the password does not match.
    /// </summary>
    internal static object UnprotectTBReportSheet(Microsoft.Office.Interop.Excel.Workbook oWB)
    {
      ((_Worksheet) (Worksheet) oWB.Sheets[(object) 1]).Unprotect((object) "NoSystem");
      ((_Worksheet) (Worksheet) oWB.Sheets[(object) 2]).Unprotect((object) "NoSystem");
      ((_Worksheet) (Worksheet) oWB.Sheets[(object) 3]).Unprotect((object) "NoSystem");
      return null;
    }
  }
}
