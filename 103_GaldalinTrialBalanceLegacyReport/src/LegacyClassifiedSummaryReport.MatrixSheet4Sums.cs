/*
 * Builds and reads a map from a column number to the two column numbers its formula sums, stored
 * in g_oMatrixSheet4Dictionary with a two-item OrderedDictionary as each value.
 * AddMissingColumnToSheet4Dictionary passes the two sum columns of each existing entry to
 * AddColumnToSheet4Dictionary. That method records the column and then recurses into the columns
 * its own formula sums. The two GetMatrixSheet4 getters read a pair back and give 0 for unmapped
 * columns. The remaining members set columns B to D of the first worksheet to text format and
 * return stored pivot sizes.
 */
using Microsoft.Office.Interop.Excel;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;
using System;
using System.Collections.Specialized;

#nullable disable
namespace Galdalin.TrialBalance.LegacyReports;

public partial class LegacyClassifiedSummaryReport : LegacyReport
{
  private object AddMissingColumnToSheet4Dictionary()
  {
    try
    {
      OrderedDictionary elementCollection = null;
      int iCurrentFirstColumnHeader = 0;
      int iCurrentSecondColumnHeader = 0;
      int count = this.g_oMatrixSheet4Dictionary.Count;
      // The bound is fixed from the starting count, so entries appended by the calls below are not
      // visited here; the recursion reaches them instead.
      int iLastIndex = checked (count - 1);
      int iElement = 0;
      while (iElement <= iLastIndex)
      {
        elementCollection = new OrderedDictionary();
        // Each value holds the first summed column at position 0 and the second at position 1.
        OrderedDictionary sumColumns = (OrderedDictionary) this.g_oMatrixSheet4Dictionary[iElement];
        iCurrentFirstColumnHeader = (int) sumColumns[0];
        iCurrentSecondColumnHeader = (int) sumColumns[1];
        this.AddColumnToSheet4Dictionary(iCurrentFirstColumnHeader);
        this.AddColumnToSheet4Dictionary(iCurrentSecondColumnHeader);
        checked { ++iElement; }
      }
    }
    catch (Exception ex)
    {
      GaldalinTrace.WriteException(ex);
      AppMessageBox.ShowError(Reflector.GetFunctionName(true), ex);
    }
    return null;
  }

  private object AddColumnToSheet4Dictionary(int iCurrentColumnHeader)
  {
    try
    {
      int iCurrentFirstSum = 0;
      int iCurrentSecondSum = 0;
      OrderedDictionary sumColumns = null;
      int iInnerFirstSum = 0;
      int iInnerSecondSum = 0;
      string columnFormula1 = this.GetColumnFormula(iCurrentColumnHeader);
      iCurrentFirstSum = this.GetCurrentFirstSumValue(columnFormula1);
      iCurrentSecondSum = this.GetCurrentSecondSumValue(columnFormula1);
      sumColumns = new OrderedDictionary();
      // GUID strings serve only as unique keys for the two values; every reader uses positions 0
      // and 1, never the keys.
      sumColumns.Add((object) Guid.NewGuid().ToString(), (object) iCurrentFirstSum);
      sumColumns.Add((object) Guid.NewGuid().ToString(), (object) iCurrentSecondSum);
      // A column is recorded only when its formula is non-empty and both sum columns are non-zero.
      // An existing key is left unchanged, so the first pair stored wins. For example, if column
      // 10's formula yields 4 and 7, the entry 10 → {4, 7} is added, and then columns 4 and 7 are
      // checked the same way below.
      if (columnFormula1.Length > 0 && iCurrentFirstSum != 0 && iCurrentSecondSum != 0)
      {
        if (!this.g_oMatrixSheet4Dictionary.Contains((object) iCurrentColumnHeader))
          this.g_oMatrixSheet4Dictionary.Add((object) iCurrentColumnHeader, (object) sumColumns);
      }
      // Recursion into a summed column happens only when that column's own formula names two
      // non-zero columns, so nested sums are mapped level by level.
      string columnFormula2 = this.GetColumnFormula(iCurrentFirstSum);
      iInnerFirstSum = this.GetCurrentFirstSumValue(columnFormula2);
      iInnerSecondSum = this.GetCurrentSecondSumValue(columnFormula2);
      if (columnFormula2.Length > 0 && iInnerFirstSum != 0 && iInnerSecondSum != 0)
        this.AddColumnToSheet4Dictionary(iCurrentFirstSum);
      string columnFormula3 = this.GetColumnFormula(iCurrentSecondSum);
      iInnerFirstSum = this.GetCurrentFirstSumValue(columnFormula3);
      iInnerSecondSum = this.GetCurrentSecondSumValue(columnFormula3);
      if (columnFormula3.Length > 0 && iInnerFirstSum != 0 && iInnerSecondSum != 0)
        this.AddColumnToSheet4Dictionary(iCurrentSecondSum);
    }
    catch (Exception ex)
    {
      GaldalinTrace.WriteException(ex);
      AppMessageBox.ShowError(Reflector.GetFunctionName(true), ex);
    }
    return null;
  }

  private int GetMatrixSheet4FirstSum(int iColumn)
  {
    int result;
    try
    {
      OrderedDictionary orderedDictionary = null;
      int iValue = 0;
      // A column absent from the map yields 0. A lookup that throws also yields 0, after the error
      // is traced and shown.
      if (this.g_oMatrixSheet4Dictionary.Contains((object) iColumn))
      {
        orderedDictionary = (OrderedDictionary) this.g_oMatrixSheet4Dictionary[(object) iColumn];
        iValue = (int) orderedDictionary[0];
      }
      else
        iValue = 0;
      result = iValue;
    }
    catch (Exception ex)
    {
      GaldalinTrace.WriteException(ex);
      AppMessageBox.ShowError(Reflector.GetFunctionName(true), ex);
      result = 0;
    }
    return result;
  }

  private int GetMatrixSheet4SecondSum(int iColumn)
  {
    int result;
    try
    {
      OrderedDictionary orderedDictionary = null;
      int iValue = 0;
      if (this.g_oMatrixSheet4Dictionary.Contains((object) iColumn))
      {
        orderedDictionary = (OrderedDictionary) this.g_oMatrixSheet4Dictionary[(object) iColumn];
        // Same lookup as GetMatrixSheet4FirstSum, but reads position 1, the second summed column.
        iValue = (int) orderedDictionary[1];
      }
      else
        iValue = 0;
      result = iValue;
    }
    catch (Exception ex)
    {
      GaldalinTrace.WriteException(ex);
      AppMessageBox.ShowError(Reflector.GetFunctionName(true), ex);
      result = 0;
    }
    return result;
  }

  private object SetSheet1AccountFormat()
  {
    try
    {
      Worksheet sheet1 = (Worksheet) LegacyReportsGlobalVariables.oxlAPP.Sheets[(object) 1];
      Range accountColumns = (Range) sheet1.Columns["B:D", Type.Missing];
      // The format is applied through the application's Selection, so the columns must be selected
      // first; B:D stays selected afterwards.
      accountColumns.Select();
      Range selection = (Range) LegacyReportsGlobalVariables.oxlAPP.Selection;
      // "@" is Excel's text format, so values written here later are kept as text, for example
      // keeping leading zeros.
      selection.NumberFormat = "@";
    }
    catch (Exception ex)
    {
      GaldalinTrace.WriteException(ex);
      AppMessageBox.ShowError(Reflector.GetFunctionName(true), ex);
    }
    return null;
  }

  /// <summary>
  /// Returns the stored field unchanged; nothing here computes the value.
  /// </summary>
  private int GetPivotHeight()
  {
    return this.g_lPivotHeight;
  }

  private int GetPivotWidth()
  {
    return this.g_lPivotWidth;
  }
}
