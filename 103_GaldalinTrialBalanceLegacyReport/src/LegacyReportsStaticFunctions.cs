/*
 * Helpers that drive the shared Excel application object for the legacy trial balance reports.
 * They switch workbook structure protection on or off, find the row or column that holds a value,
 * turn a column number into column letters, and scan a range's first row for a key. The find
 * helpers select a column or row and then run Excel's Find through the application-wide Selection
 * and ActiveCell. Each call therefore moves the user's selection and leaves it on any match.
 */
using Microsoft.Office.Interop.Excel;
using Microsoft.VisualBasic;

using System;

using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TrialBalance.BL.Office;
using Galdalin.TrialBalance.Data;
using Galdalin.TrialBalance.DAL;
using Galdalin.TrialBalance.Infrastructure;


namespace Galdalin.TrialBalance.LegacyReports
{
  public static partial class LegacyReportsStaticFunctions
  {
    private static decimal _microTimerFrequency;

    /// <summary>
    /// Reads the workbook's EnhancedReport custom property as a bool. Enhanced workbooks are
    /// protected and unprotected without a password, others with a fixed one, so both directions
    /// take the same branch and a later unprotect matches the earlier protect. Errors are traced
    /// and swallowed.
    /// </summary>
    internal static void SetWBProtect(_Workbook oWB, bool bProtect)
    {
      try
      {
        bool workbookCdpAsBool = InteropCDPHelper.GetWorkbookCdpAsBool(oWB, "EnhancedReport");
        if (bProtect)
        {
          // Returns early when the structure is already protected, so Protect is not called a
          // second time.
          if (oWB.ProtectStructure)
            return;
          if (workbookCdpAsBool)
            oWB.Protect(Type.Missing, Type.Missing, Type.Missing);
          else
            oWB.Protect((object) "NoSystem", Type.Missing, Type.Missing);
        }
        else
        {
          // Returns early when the structure is already unprotected.
          if (!oWB.ProtectStructure)
            return;
          if (workbookCdpAsBool)
            oWB.Unprotect(Type.Missing);
          else
            oWB.Unprotect((object) "NoSystem");
        }
      }
      catch (Exception ex)
      {
        GaldalinTrace.WriteException(ex);
      }
    }

    internal static void ReportLogHeader()
    {
    }

    /// <summary>
    /// Returns -1 when the value is absent or an error occurs, and an error is also traced and
    /// shown to the user.
    /// </summary>
    internal static int FindRow(string myValue, int iCol)
    {
      int row = 0;
      try
      {
        row = -1;
        ((Range) LegacyReportsGlobalVariables.oxlAPP.Columns[(object) iCol, Type.Missing]).Select();
        // Searches cell formulas for a whole-cell, case-insensitive match, by rows from the active
        // cell within the selected column.
        Range range = ((Range) LegacyReportsGlobalVariables.oxlAPP.Selection).Find(myValue, LegacyReportsGlobalVariables.oxlAPP.ActiveCell, (object) XlFindLookIn.xlFormulas, (object) XlLookAt.xlWhole, (object) XlSearchOrder.xlByRows, XlSearchDirection.xlNext, (object) false, Type.Missing, Type.Missing);
        if (range != null)
        {
          range.Select();
          row = Convert.ToInt32(((Range) LegacyReportsGlobalVariables.oxlAPP.Selection).Row);
        }
      }
      catch (Exception ex)
      {
        GaldalinTrace.WriteException(ex);
        AppMessageBox.ShowError(Reflector.GetFunctionName(true), ex);
      }
      return row;
    }

    internal static int FindColumn(string myValue, int iRow)
    {
      // Unlike FindRow, this method lets errors propagate to the caller.
      int iColumn = -1;
      ((Range) LegacyReportsGlobalVariables.oxlAPP.Rows[(object) iRow, Type.Missing]).Select();
      Range range = ((Range) LegacyReportsGlobalVariables.oxlAPP.Selection).Find(myValue, LegacyReportsGlobalVariables.oxlAPP.ActiveCell, (object) XlFindLookIn.xlFormulas, (object) XlLookAt.xlWhole, (object) XlSearchOrder.xlByRows, XlSearchDirection.xlNext, (object) false, Type.Missing, Type.Missing);
      if (range != null)
      {
        range.Select();
        // A match whose text contains "ID" counts as not found, which leaves -1.
        if (LegacyReportsGlobalVariables.oxlAPP.Selection != null && Convert.ToString(((Range) LegacyReportsGlobalVariables.oxlAPP.Selection).Value).IndexOf("ID") + 1 == 0)
          iColumn = Convert.ToInt32(((Range) LegacyReportsGlobalVariables.oxlAPP.Selection).Column);
      }
      return iColumn;
    }

    /// <summary>
    /// Converts a 1-based column number to letters. For example, 28 gives iTens 1 and iUnits 2, so
    /// "AB", and 26 gives "Z".
    /// </summary>
    public static string NumToXlLetter(int X)
    {
      string sLetters = string.Empty;
      if (X < 1 && X > 256)
        return string.Empty;
      int iTens = Convert.ToInt32(Math.Floor((Decimal) X / 26M));
      int iUnits = X % 26;
      // Multiples of 26 end in Z, so the leading letter is one lower. For example, 52 gives iTens
      // 2, so "AZ".
      if (iTens > 0 && iUnits == 0)
      {
        if (iTens == 1)
          sLetters = "Z";
        else
          sLetters = string.Concat(Strings.Chr(iTens - 1 + 64).ToString(), "Z");
      }
      else if (iTens == 0 && iUnits > 0)
        sLetters = Strings.Chr(iUnits + 64).ToString();
      else if (iTens > 0 && iUnits > 0)
        sLetters = string.Concat(Strings.Chr(iTens + 64).ToString(), Strings.Chr(iUnits + 64).ToString());
      return sLetters;
    }

    /// <summary>
    /// Compares each upper-cased cell in the range's first row with sKey, so sKey must be upper
    /// case to match. Returns 0 when nothing matches.
    /// </summary>
    internal static int FindInRangeForColIndex(Range oRange, string sKey)
    {
      for (int column = oRange.Column; column <= oRange.Column + oRange.Columns.Count; ++column)
      {
        if (Convert.ToString(((Range) LegacyReportsGlobalVariables.oxlAPP.Cells[(object) oRange.Row, (object) column]).Value).ToUpper() == sKey)
          return column;
      }
      return 0;
    }
  }
}
