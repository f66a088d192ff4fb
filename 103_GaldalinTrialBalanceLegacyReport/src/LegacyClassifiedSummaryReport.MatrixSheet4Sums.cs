using Microsoft.Office.Interop.Excel;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;
using System;
using System.Collections.Specialized;

#nullable disable
namespace Galdalin.TrialBalance.LegacyReports;

public partial class LegacyClassifiedSummaryReport : LegacyReport
{
  /// <summary>
  /// Walks every entry already in the sheet 4 matrix and records both of its summed columns, so
  /// columns reached only through another column's sum are also entered.
  /// </summary>
  private object AddMissingColumnToSheet4Dictionary()
  {
    int index1;
    try
    {
      index1 = 0;
      OrderedDictionary orderedDictionary1 = (OrderedDictionary) null;
      int num2 = 0;
      int num3 = 0;
      int count = this.g_oMatrixSheet4Dictionary.Count;
      int num4 = checked (count - 1);
      int index2 = 0;
      // The count is read once before the loop, so entries added by the calls below during this
      // pass are not themselves walked here.
      while (index2 <= num4)
      {
        orderedDictionary1 = new OrderedDictionary();
        // Indexing by position returns the pair of summed column numbers stored for that entry:
        // the first sum at index 0, the second at index 1.
        OrderedDictionary orderedDictionary2 = (OrderedDictionary) this.g_oMatrixSheet4Dictionary[index2];
        num2 = (int) orderedDictionary2[0];
        num3 = (int) orderedDictionary2[1];
        this.AddColumnToSheet4Dictionary(num2);
        this.AddColumnToSheet4Dictionary(num3);
        checked { ++index2; }
      }
    }
    catch (Exception ex)
    {
      GaldalinTrace.WriteException(ex);
      AppMessageBox.ShowError(Reflector.GetFunctionName(true), ex);
    }
    return (object) null;
  }

  /// <summary>
  /// Records a column whose formula sums two other columns, then follows each summed column the
  /// same way; the recursion stops at a column without a formula or with a zero sum value.
  /// </summary>
  private object AddColumnToSheet4Dictionary(int iCurrentColumnHeader)
  {
    try
    {
      string str = string.Empty;
      int num2 = 0;
      int num3 = 0;
      OrderedDictionary orderedDictionary = (OrderedDictionary) null;
      int num4 = 0;
      int num5 = 0;
      string columnFormula1 = this.GetColumnFormula(iCurrentColumnHeader);
      string Formula1 = columnFormula1;
      num2 = this.GetCurrentFirstSumValue(Formula1);
      string Formula2 = columnFormula1;
      num3 = this.GetCurrentSecondSumValue(Formula2);
      orderedDictionary = new OrderedDictionary();
      // Random keys keep the two values as separate entries, so the pair is always read by
      // position, never by key.
      orderedDictionary.Add((object) Guid.NewGuid().ToString(), (object) num2);
      orderedDictionary.Add((object) Guid.NewGuid().ToString(), (object) num3);
      // A column is stored only when it has a formula and both sum values are nonzero; the first
      // entry for a header is kept and later ones are ignored.
      if (columnFormula1.Length > 0 && num2 != 0 && num3 != 0)
      {
        if (!this.g_oMatrixSheet4Dictionary.Contains((object) iCurrentColumnHeader))
          this.g_oMatrixSheet4Dictionary.Add((object) iCurrentColumnHeader, (object) orderedDictionary);
      }
      string columnFormula2 = this.GetColumnFormula(num2);
      string Formula3 = columnFormula2;
      num4 = this.GetCurrentFirstSumValue(Formula3);
      string Formula4 = columnFormula2;
      num5 = this.GetCurrentSecondSumValue(Formula4);
      if (columnFormula2.Length > 0 && num4 != 0 && num5 != 0)
        this.AddColumnToSheet4Dictionary(num2);
      string columnFormula3 = this.GetColumnFormula(num3);
      string Formula5 = columnFormula3;
      num4 = this.GetCurrentFirstSumValue(Formula5);
      string Formula6 = columnFormula3;
      num5 = this.GetCurrentSecondSumValue(Formula6);
      if (columnFormula3.Length > 0 && num4 != 0 && num5 != 0)
        this.AddColumnToSheet4Dictionary(num3);
    }
    catch (Exception ex)
    {
      GaldalinTrace.WriteException(ex);
      AppMessageBox.ShowError(Reflector.GetFunctionName(true), ex);
    }
    return (object) null;
  }

  /// <summary>
  /// Returns 0 both when the column is not in the matrix and when the lookup fails, so a caller
  /// cannot tell those cases apart.
  /// </summary>
  private int GetMatrixSheet4FirstSum(int iColumn)
  {
    int num1;
    int num2;
    try
    {
      num1 = 0;
      OrderedDictionary orderedDictionary = (OrderedDictionary) null;
      int num3 = 0;
      if (this.g_oMatrixSheet4Dictionary.Contains((object) iColumn))
      {
        orderedDictionary = (OrderedDictionary) this.g_oMatrixSheet4Dictionary[(object) iColumn];
        num3 = (int) orderedDictionary[0];
      }
      else
        num3 = 0;
      num2 = num1 = num3;
    }
    catch (Exception ex)
    {
      GaldalinTrace.WriteException(ex);
      AppMessageBox.ShowError(Reflector.GetFunctionName(true), ex);
      num2 = 0;
    }
    int num4 = num2;
    return num4;
  }

  private int GetMatrixSheet4SecondSum(int iColumn)
  {
    int num1;
    int num2;
    try
    {
      int num3 = 0;
      OrderedDictionary orderedDictionary = (OrderedDictionary) null;
      int num4 = 0;
      if (this.g_oMatrixSheet4Dictionary.Contains((object) iColumn))
      {
        orderedDictionary = (OrderedDictionary) this.g_oMatrixSheet4Dictionary[(object) iColumn];
        num4 = (int) orderedDictionary[1];
      }
      else
        num4 = 0;
      num2 = num1 = num4;
    }
    catch (Exception ex)
    {
      GaldalinTrace.WriteException(ex);
      AppMessageBox.ShowError(Reflector.GetFunctionName(true), ex);
      num2 = 0;
    }
    int num5 = num2;
    return num5;
  }

  private object SetSheet1AccountFormat()
  {
    try
    {
      Worksheet sheet1 = (Worksheet) LegacyReportsGlobalVariables.oxlAPP.Sheets[(object) 1];
      Range accountColumns = (Range) sheet1.Columns["B:D", Type.Missing];
      accountColumns.Select();
      Range selection = (Range) LegacyReportsGlobalVariables.oxlAPP.Selection;
      // Applies the text format "@" to the selected columns B to D, which keeps the account
      // entries as typed instead of converting them to numbers.
      selection.NumberFormat = "@";
    }
    catch (Exception ex)
    {
      GaldalinTrace.WriteException(ex);
      AppMessageBox.ShowError(Reflector.GetFunctionName(true), ex);
    }
    return (object) null;
  }

  private int GetPivotHeight()
  {
    int num;
    num = this.g_lPivotHeight;
    return num;
  }

  private int GetPivotWidth()
  {
    int num;
    num = this.g_lPivotWidth;
    return num;
  }
}
