/*
 * Freezes and unfreezes workbook formulas that use TBLINK and the client, firm, binder and period
 * functions. Freezing turns each such formula into one that shows the cell's current value joined
 * to a DISCLink call, whose string arguments hold the old formula text with its double quotes
 * swapped for a placeholder. Unfreezing finds cells containing DISCLink, takes that text back out
 * and restores the formula. The public Freeze and Unfreeze walk every worksheet with screen
 * updating, events, automatic calculation and the status bar switched off, then work sheet by
 * sheet and cell by cell. ValidateFreezeFormulaLength separately estimates how long frozen TBLINK
 * formulas would be and checks that against the limit for the workbook's file format.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using Microsoft.Office.Interop.Excel;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Office.Excel;
using Galdalin.CommonLibrary.Office.ExtensionFunctions;
using Galdalin.TrialBalance.Infrastructure;
using Application = Microsoft.Office.Interop.Excel.Application;

namespace Galdalin.TrialBalance.BL.Office.Excel
{
public class ExcelFreezeUnfreeze
{
   /// <summary>
   /// Stands in for each double quote of a formula while it sits inside DISCLink's quoted
   /// arguments; UnfreezeFormula turns every occurrence back into a double quote.
   /// </summary>
   private const char GeorgianDot = '·';

   #region Constructors

   /// <summary>
   /// Every method is static, so this instance does nothing.
   /// </summary>
   public ExcelFreezeUnfreeze()
   {
   }

   #endregion Constructors

   #region Public Methods
   /// <summary>
   /// Returns on the first TBLINK cell whose estimated frozen length reaches the limit for the
   /// workbook's format, or FormulaLengthOk if none does; sheets with no formula cells are skipped.
   /// </summary>
   public static FormulaLengthMessageCode ValidateFreezeFormulaLength(_Workbook workbook)
    {
        try
        {
            // Cells already holding DISCLink are left out because they are frozen; the TBLINK test
            // ignores case, the DISCLink test does not.
            foreach (Range cell in from sheet in workbook.Sheets.OfType<Worksheet>()
                                   where sheet.Type == XlSheetType.xlWorksheet
                                   select sheet.Cells.GetSpecialCellsSafely(XlCellType.xlCellTypeFormulas)
                    into formulaCells
                                   where formulaCells != null
                                   from cell in formulaCells.OfType<Range>()
                                   where cell.Formula.ToUpper().Contains("TBLINK")
                                         && !cell.Formula.Contains("DISCLink")
                                   select cell)
            {
                double dummy;
                int calculatedLength;

                // A numeric value is measured by its raw Value2 text, anything else by its
                // displayed Text.
                if (double.TryParse(cell.Value2.ToString(), NumberStyles.Any, CultureInfo.CurrentCulture.NumberFormat, out dummy))
                {
                    // For example, a 40-character formula whose value is 1234.5 gives 40 + 6 + 31
                    // = 77.
                    calculatedLength = cell.Formula.Length + cell.Value2.ToString().Length + 31;
                }
                else
                {
                    calculatedLength = cell.Formula.Length + cell.Text.Length + 31;
                }

                // The file name decides which limit applies: the .xls limit for non-OpenXML names,
                // the .xlsx limit otherwise.
                if (!workbook.FullName.IsExcelOpenXml() && calculatedLength >= TBLink.TBLinkOfficeConstants.FormulaMaximumCharForXls)
                    return FormulaLengthMessageCode.TooLongForXls;
                else if (workbook.FullName.IsExcelOpenXml() && calculatedLength >= TBLink.TBLinkOfficeConstants.FormulaMaximumChar)
                    return FormulaLengthMessageCode.TooLongForXlsx;
            }

            return FormulaLengthMessageCode.FormulaLengthOk;
        }
        catch (Exception)
        {
            throw;
        }
    }

   /// <summary>
   /// Freezes every worksheet of the command's workbook; chart sheets and other sheet types are
   /// skipped, and any exception is passed to the caller.
   /// </summary>
   public static bool Freeze(ICommandContextExcel commandContext)
   {
      try
      {
         // The four scopes are disposed in reverse order when the block ends, including when an
         // exception escapes it.
         using (new ScopeExcelScreenUpdating(commandContext.ExcelApp, false))
         using (new ScopeExcelEnableEvents(commandContext.ExcelApp, false))
         using (new ScopeExcelCalculation(commandContext.ExcelApp, XlCalculation.xlCalculationManual))
         using (new ScopeExcelStatusBar(commandContext.ExcelApp, false))
         {
            foreach (var sheet in commandContext.Workbook.Sheets.OfType<Worksheet>()
                .Where(sheet => sheet.Type == XlSheetType.xlWorksheet))
            {
               Freeze(sheet);
            }

            return true;
         }
      }
      catch (Exception)
      {
         throw;
      }
   }

   /// <summary>
   /// Mirrors Freeze: the same scopes, then each worksheet is unfrozen in turn.
   /// </summary>
   public static bool Unfreeze(ICommandContextExcel commandContext)
   {
      try
      {
         using (new ScopeExcelScreenUpdating(commandContext.ExcelApp, false))
         using (new ScopeExcelEnableEvents(commandContext.ExcelApp, false))
         using (new ScopeExcelCalculation(commandContext.ExcelApp, XlCalculation.xlCalculationManual))
         using (new ScopeExcelStatusBar(commandContext.ExcelApp, false))
         {
            foreach (var sheet in commandContext.Workbook.Sheets.OfType<Worksheet>().
                Where(sheet => sheet.Type == XlSheetType.xlWorksheet))
            {
               Unfreeze(sheet);
            }

            return true;
         }
      }
      catch (Exception)
      {
         throw;
      }
   }
   #endregion Public Methods

   #region Private Methods
   /// <summary>
   /// Only formula cells that are not yet frozen and that call a freezable function are rewritten,
   /// so running Freeze twice leaves frozen cells alone.
   /// </summary>
   private static void Freeze(Worksheet sheet)
   {
      try
      {
         var formulaCells = sheet.Cells.GetSpecialCellsSafely(XlCellType.xlCellTypeFormulas);
         if (formulaCells != null)
         {
            foreach (var range in formulaCells.OfType<Range>().
                Where(r => !r.Formula.Contains("DISCLink") && IsFormulaFreezable(r.Formula)))
            {
               Freeze(range);
            }
         }
      }
      catch (Exception)
      {
         throw;
      }
   }

   /// <summary>
   /// Matching is by substring on the uppercased formula, so any formula containing one of these
   /// names matches wherever it appears; for example =SUM(A1)+TBLINK(B1) is freezable.
   /// </summary>
   private static bool IsFormulaFreezable(string formula)
   {
      try
      {
         var freezableFrunctions = new string[]{
         "TBLINK",
         "CYBDATE",
         "CYEDATE",
         "CPBDATE",
         "CPEDATE",
         "PYEDATE",
         "PYY(",
         "PPEDATE",
         "CY(",
         "PPBDATE",
         "PERIODSQ",     
         "CLIENTNAME",     
         "CLIENTADDRESS1",     
         "CLIENTADDRESS2",     
         "CLIENTCITY",     
         "CLIENTSTATE",     
         "CLIENTZIP",     
         "CLIENTPHONE",     
         "CLIENTFAX",     
         "CLIENTID",     
         "CLIENTCOUNTRY",     
         "CLIENTURL",     
         "CLIENTTYPE",     
         "CLIENTINDUSTRY",     
         "CLIENTFEIN",     
         "CLIENTSTATEID",     
         "CLIENTABN", 
         "FIRMNAME",     
         "FIRMADDRESS1",     
         "FIRMADDRESS2",     
         "FIRMCITY",     
         "FIRMSTATE",     
         "FIRMZIP",     
         "FIRMCOUNTRY",     
         "FIRMPHONE",     
         "FIRMFAX",     
         "FIRMURL",
         "BINDERID",
         "PJNAME",     
         "BINDERDESC",     
         "BINDERDELIVDT",     
         "BINDERTYPE",     
         "BINDERCHRGCODE",     
         "BINDERLEAD",     
         "WPNAME",     
         "WPINDEX",     
         "PRIMARYEMAIL",     
         "SECONDARYEMAIL",
         "BINDERDATEOFREPORT",
         "BINDERREPORTRELEASEDATE"
                };

         var upperFormula = formula.ToUpper();
         return freezableFrunctions.Any(ff => upperFormula.Contains(ff));
      }
      catch (Exception)
      {
         throw;
      }
   }

   /// <summary>
   /// Number format and both alignments are read before the formula is replaced and written back
   /// afterwards, so the cell keeps its look when its formula changes.
   /// </summary>
   private static void Freeze(Range range)
   {
      try
      {
         string currentNumberFormat = range.NumberFormat;
         var currentHAlign = range.HorizontalAlignment;
         var currentVAlign = range.VerticalAlignment;
         range.Formula = FreezeFormula(range);
         range.NumberFormat = currentNumberFormat;
         range.HorizontalAlignment = currentHAlign;
         range.VerticalAlignment = currentVAlign;
      }
      catch (Exception)
      {
         throw;
      }
   }

   /// <summary>
   /// Builds the frozen formula: the cell's current value followed by a DISCLink call whose quoted
   /// arguments hold the old formula text.
   /// </summary>
   private static string FreezeFormula(Range range)
   {
      try
      {
         // Text is used when Value2 is null, so empty results still give a string.
         var rangeText = (range.Value2 == null)?range.Text.ToString(): range.Value2.ToString();
         string value = rangeText.ToString();
         string formula = range.Formula.ToUpper();
         // A date's Value2 is a serial number, so for date formulas the displayed Text is frozen
         // instead; it is read after any localized formula has been written to the cell.
         if (formula.Contains("DATE(") || formula.Contains("BINDERDATEOFREPORT")|| formula.Contains("BINDERDELIVDT"))
         {
                string localizedDateSet = GetLocalizedDateFormula(range.Formula);
                if (!string.IsNullOrEmpty(localizedDateSet))
                { 
                range.Formula = localizedDateSet;
                }
            value = range.Text;
         }
         // replace " with a character that is not used
         string dateFormula = range.Formula;
         dateFormula = dateFormula.Replace(Convert.ToString('"'), GeorgianDot.ToString());
         // find the simple freeze formula
         dateFormula = dateFormula.Substring(dateFormula.IndexOf("=", StringComparison.Ordinal) + 1);
         var formulaToBreakup = dateFormula;
         // check for empty formula.
         if (string.IsNullOrEmpty(formulaToBreakup))
         {
            return string.Empty;
         }

         // The formula body is split into quoted pieces of at most 255 characters, the longest
         // string literal Excel accepts in a formula, joined with &.
         var freezeFormula = new StringBuilder("DISCLink(");
         while (string.IsNullOrEmpty(formulaToBreakup) == false)
         {
            freezeFormula.AppendFormat("\"{0}\"&", formulaToBreakup.Substring(0, Math.Min(255, formulaToBreakup.Length)));
            formulaToBreakup = formulaToBreakup.Remove(0, Math.Min(255, formulaToBreakup.Length));
         }
         // Drops the & left after the last piece.
         freezeFormula.Remove(freezeFormula.Length - 1, 1);
         freezeFormula.Append(")");
     
         double numericValue;
         // For example TBLINK(·A·) with value 1500 gives =Value(1500 & DISCLink("TBLINK(·A·)"));
         // commas in the value are turned into dots.
         if (double.TryParse(value, NumberStyles.Any, CultureInfo.CurrentCulture.NumberFormat, out numericValue))
         {
             // Only numeric TBLINK results without [ACCOUNT] or [DESCRIPTION] are wrapped in
             // Value; other values are kept as quoted text.
             if(formula.Contains("TBLINK") && (!formula.Contains("[ACCOUNT]") && !formula.Contains("[DESCRIPTION]")))
                return string.Format(CultureInfo.CurrentCulture, "=Value({0} & {1})", value.Replace(',', '.'), freezeFormula);
             else
                 return string.Format(CultureInfo.CurrentCulture, "=\"{0}\" & {1}", value.Replace(',', '.'), freezeFormula);
         }
         return string.Format(CultureInfo.CurrentCulture, "=\"{0}\" & {1}", value.Replace(',', '.'), freezeFormula);
      }
      catch (Exception)
      {
         throw;
      }
   }

    /// <summary>
    /// Swaps date words and format codes between English and French according to
    /// Localizer.IsFrenchCanada, or returns an empty string when the formula lacks the other
    /// language's " and " or " et ", which leaves the cell unchanged.
    /// </summary>
    private static string GetLocalizedDateFormula(string formula)
    {
        try
        {
            var dateFormulaToReturn = formula.ToUpper();
            if (Localizer.IsFrenchCanada)
            {
                if (!dateFormulaToReturn.Contains(" AND "))
                {
                    return string.Empty;
                }
                // The checks run on the uppercased copy, but the replacements run on the original
                // text and match only lowercase, so mmmm dd, yyyy becomes mmmm jj, aaaa.
                if (dateFormulaToReturn.Contains("MMMM") && !dateFormulaToReturn.Contains(" DD,") && !dateFormulaToReturn.Contains(" D,"))
                {
                    dateFormulaToReturn = formula.Replace(" and ", " et ");
                    dateFormulaToReturn = dateFormulaToReturn.Replace("yyyy", "aaaa");
                    dateFormulaToReturn = dateFormulaToReturn.Replace("dd mmmm", "jj mmmm").Replace("d mmmm", "j mmmm");
                }
                else if (dateFormulaToReturn.Contains("MMMM") && dateFormulaToReturn.Contains(" DD,"))
                {
                    dateFormulaToReturn = formula.Replace(" and ", " et ");
                    dateFormulaToReturn = dateFormulaToReturn.Replace("yyyy", "aaaa");
                    dateFormulaToReturn = dateFormulaToReturn.Replace(" dd,", " jj,");
                }
                    else if (dateFormulaToReturn.Contains("MMMM") && dateFormulaToReturn.Contains(" D,"))
                    {
                    dateFormulaToReturn = formula.Replace(" and ", " et ");
                    dateFormulaToReturn = dateFormulaToReturn.Replace("yyyy", "aaaa");
                    dateFormulaToReturn = dateFormulaToReturn.Replace(" d,", " j,");
                }
                else
                {
                    dateFormulaToReturn = formula.Replace(" and ", " et ");
                    dateFormulaToReturn = dateFormulaToReturn.Replace("yyyy", "aaaa");
                }
            }
            else
            {
                // The reverse direction: French day and year codes go back to English, for example
                // jj mmmm aaaa becomes dd mmmm yyyy.
                if (!dateFormulaToReturn.Contains(" ET "))
                {
                    return string.Empty;
                }
                if (dateFormulaToReturn.Contains("MMMM") && !dateFormulaToReturn.Contains(" JJ,") && !dateFormulaToReturn.Contains(" J,"))
                {
                    dateFormulaToReturn = formula.Replace(" et ", " and ");
                    dateFormulaToReturn = dateFormulaToReturn.Replace("aaaa", "yyyy");
                    dateFormulaToReturn = dateFormulaToReturn.Replace("jj mmmm", "dd mmmm").Replace("j mmmm", "d mmmm");
                }
                else if (dateFormulaToReturn.Contains("MMMM") && dateFormulaToReturn.Contains(" JJ,"))
                {
                    dateFormulaToReturn = formula.Replace(" et ", " and ");
                    dateFormulaToReturn = dateFormulaToReturn.Replace("aaaa", "yyyy");
                    dateFormulaToReturn = dateFormulaToReturn.Replace(" jj,", " dd,");
                }
                else if (dateFormulaToReturn.Contains("MMMM") && dateFormulaToReturn.Contains(" J,"))
                {
                    dateFormulaToReturn = formula.Replace(" et ", " and ");
                    dateFormulaToReturn = dateFormulaToReturn.Replace("aaaa", "yyyy");
                    dateFormulaToReturn = dateFormulaToReturn.Replace(" j,", " d,");
                }
                else
                {
                    dateFormulaToReturn = formula.Replace(" et ", " and ");
                    dateFormulaToReturn = dateFormulaToReturn.Replace("aaaa", "yyyy");
                }
            }


            if (!string.IsNullOrEmpty(dateFormulaToReturn))
            {
                return dateFormulaToReturn;
            }
            return string.Empty;
        }
        catch (Exception)
        {
            throw;
        }
    }
   /// <summary>
   /// The sheet is unprotected with a fixed password first so that the frozen cells can be
   /// rewritten.
   /// </summary>
   private static void Unfreeze(_Worksheet sheet)
   {
      try
      {
         sheet.Unprotect("NoSystem");

         var formulaCells = sheet.Cells.GetSpecialCellsSafely(XlCellType.xlCellTypeFormulas);
         if (formulaCells != null)
         {
            // Any formula containing DISCLink, with that exact case, is treated as frozen.
            foreach (var range in formulaCells.OfType<Range>().
                Where(r => r.Formula.Contains("DISCLink")))
            {
               Unfreeze(range);
            }
         }
      }
      catch (Exception)
      {
         throw;
      }
   }

   /// <summary>
   /// Same format and alignment preservation as the Freeze overload for a range.
   /// </summary>
   private static void Unfreeze(Range range)
   {
      try
      {
         string currentNumberFormat = range.NumberFormat;
         var currentHAlign = range.HorizontalAlignment;
         var currentVAlign = range.VerticalAlignment;
         range.Formula = UnfreezeFormula(range.Formula);
         range.NumberFormat = currentNumberFormat;
         range.HorizontalAlignment = currentHAlign;
         range.VerticalAlignment = currentVAlign;
      }
      catch (Exception)
      {
         throw;
      }
   }

   /// <summary>
   /// Reverses FreezeFormula. For example =Value(1500 &amp; DISCLink("TBLINK(·A·)")) is cut down to
   /// TBLINK(·A·), the placeholder becomes a quote, and =TBLINK("A") is returned.
   /// </summary>
   private static string UnfreezeFormula(string formula)
   {
      try
      {
         if (formula.Contains("(\""))
         {
            // get the outer formula
            formula = formula.Substring(formula.IndexOf("(\"", StringComparison.Ordinal) + 2);
            // The last "), not the first, ends the body, so quotes and brackets inside the stored
            // formula do not cut it short.
            formula = formula.Substring(0, formula.LastIndexOf("\")", StringComparison.Ordinal));
         }

         // Removes the joins between 255-character pieces, whether written with & or with commas,
         // then any quotes that are left; the placeholder is restored only afterwards so the
         // formula's own quotes survive.
         formula = formula.Replace("\"&\"", string.Empty);
         formula = formula.Replace("\",\"", string.Empty);
         formula = formula.Replace("\"", string.Empty);

         formula = formula.Replace(GeorgianDot.ToString(), "\"");

         return "=" + UnfreezeOldFormula(formula);
      }
      catch (Exception)
      {
         throw;
      }
   }

   /// <summary>
   /// Strips a leading D from function names: inside TBLINK formulas every DTBLINK, in any case,
   /// becomes TBLINK; any other formula that starts with an uppercase D loses its first character,
   /// for example DCLIENTNAME() becomes CLIENTNAME().
   /// </summary>
   private static string UnfreezeOldFormula(string formula)
   {
      try
      {
         if (formula.ToUpper().Contains("TBLINK"))
         {
            int sidePos;
            while ((sidePos = formula.IndexOf("DTBLINK", StringComparison.OrdinalIgnoreCase)) != -1)
            {
               formula = formula.Substring(0, sidePos) + formula.Substring(sidePos + 1);
            }
         }
         else
         {
            if (formula.StartsWith("D"))
            {
               return formula.Substring(1);
            }
         }

         return formula;
      }
      catch (Exception)
      {
         throw;
      }
   }
   #endregion Private Methods

   /// <summary>
   /// Result of ValidateFreezeFormulaLength; the two aliases share values with the entries they
   /// name, so they compare equal to them.
   /// </summary>
   public enum FormulaLengthMessageCode
   {
      FormulaLengthOk,
      TooLongForXls,
      TooLongForXlsx,
      // Aliases by which 085's freeze command names the limits: the .xlsx limit is final, the .xls one comes with the
      // warning (a newer format takes longer formulas).
      charactersExceedLimit = TooLongForXlsx,
      charactersExceedLimitWithWarning = TooLongForXls
   }
}
}
