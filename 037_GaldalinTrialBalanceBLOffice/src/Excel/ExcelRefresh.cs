/*
 * Rewrites the formula cells of one worksheet, or of every worksheet in the workbook, so that
 * number formats and date text inside formulas match the current locale (French Canada or not),
 * and passes each formula through NameDateLinkMigration.Migrate. RefreshWorkpaper builds an
 * instance and calls Refresh. Refresh opens scopes for screen updating, events, iteration,
 * page-break preview and the progress bar, then calls RefreshAllSheets or RefreshSheet directly.
 * Each sheet gets an equal share of 100 percent, which is split again per formula cell, and
 * UpdateProgress adds those shares up in instance fields, so one instance serves one run.
 */
using PostSharp.Patterns.Diagnostics;
using Microsoft.CSharp.RuntimeBinder;
using Microsoft.Office.Interop.Excel;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Office.Excel;
using Galdalin.CommonLibrary.Office.ExtensionFunctions;
using Galdalin.TrialBalance.BL.NameDateLink;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.Infrastructure.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Galdalin.TrialBalance.BL.Office.Excel
{
    public class ExcelRefresh
    {
        private readonly Func<IProgressBar> _progressBarFactory;
        private IProgressBar _progressBar;
        /// <summary>
        /// This is the last whole percent sent to the bar; the bar is updated only when the integer
        /// part of the accumulated float rises above it.
        /// </summary>
        private int _lastProgressBarPercent;

        // accumulated percentage of the progress bar
        private float _progressBarPercent;

        // indicate the percentage to increment to the progress bar per sheet
        private float _progressBarPercentPerSheet;

        /// <summary>
        /// A null factory is allowed and means no progress bar is shown; Refresh and UpdateProgress
        /// both check for it.
        /// </summary>
        public ExcelRefresh(Func<IProgressBar> progressBarFactory)
        {
            _progressBarFactory = progressBarFactory;
        }

        public static void RefreshWorkpaper(ICommandContextExcel commandContext, bool refreshAllSheet, bool showProgressBar = true)
        {
            Func<IProgressBar> progressBarFactory = null;
            if (showProgressBar)
            {
                // The lambda defers the call to DelegateInstances.ProgressBarFactory until Refresh
                // invokes it, so no bar is created when showProgressBar is false.
                progressBarFactory = () => DelegateInstances.ProgressBarFactory();
            }

            new ExcelRefresh(progressBarFactory).Refresh(commandContext, refreshAllSheet);
        }

        private void Refresh(ICommandContextExcel commandContext, bool refreshAllSheet)
        {
            commandContext.ExcelApp.Volatile(Type.Missing);
            _progressBar = _progressBarFactory?.Invoke();
            // The using blocks are disposed in reverse order on every exit path, including the
            // early return after RefreshAllSheets and an exception.
            using (new ScopeAction(() => { _progressBar?.ShowBar(); }, () => { _progressBar?.UnloadBar(); }))
            using (new ScopeExcelScreenUpdating(commandContext.ExcelApp))
            using (new ScopeExcelEnableEvents(commandContext.ExcelApp))
            using (new ScopeExcelIteration(commandContext.ExcelApp))
            using (new ScopeExcelPageBreakPreview(commandContext.ExcelApp))
            using (Context.Instance)
            {
                if (refreshAllSheet)
                {
                    RefreshAllSheets(commandContext);
                    return;
                }

                _progressBarPercentPerSheet = 100f;
                RefreshSheet(commandContext, commandContext.Sheet);
            }
        }

        private void RefreshAllSheets(ICommandContextExcel commandContext)
        {
            // Only true worksheets are kept; other sheet types in the Worksheets collection are
            // filtered out by XlSheetType.xlWorksheet.
            List<_Worksheet> worksheets = commandContext.Workbook.Worksheets.OfType<_Worksheet>().Where(s => s.Type == XlSheetType.xlWorksheet).ToList();
            // Example: four worksheets give each sheet 25 percent. With no worksheets, the loop
            // never runs.
            _progressBarPercentPerSheet = 100f / worksheets.Count;
            foreach (_Worksheet sheet in worksheets)
            {
                RefreshSheet(commandContext, sheet);
            }
        }

        private void UpdateProgress(float increment)
        {
            if (_progressBar == null)
            {
                return;
            }

            // Example: a 25 percent sheet with 200 formula cells adds 0.125 per cell, so the bar
            // moves one point every eight cells.
            _progressBarPercent = _progressBarPercent + increment;
            if ((int)_progressBarPercent > _lastProgressBarPercent)
            {
                _progressBar.UpdateBar((int)_progressBarPercent);
                _lastProgressBarPercent = (int)_progressBarPercent;
            }
        }

        private void RefreshSheet(ICommandContextExcel commandContext, _Worksheet sheet)
        {
            if (sheet == null)
            {
                return;
            }

            // Calculation is off while formulas are rewritten, so the sheet does not recalculate
            // on each assignment, and it is switched back on when the scope ends. The protection
            // scope is entered second, so it is left first.
            using (new ScopeAction(() => { sheet.EnableCalculation = false; }, () => { sheet.EnableCalculation = true; }))
            using (new ScopeExcelSheetProtection(sheet, commandContext.IsEnhancedReport, false))
            {
                // If the sheet is still content-protected after the protection scope, it is
                // skipped without touching any cell or the progress.
                if (!sheet.ProtectContents)
                {
                    // A null result leaves the sheet untouched.
                    var cellsToRefresh = sheet.Cells.GetSpecialCellsSafely(XlCellType.xlCellTypeFormulas);
                    if (cellsToRefresh != null)
                    {
                        float progressBarIncrementPerCell = _progressBarPercentPerSheet / cellsToRefresh.Cells.Count;
                        foreach (Range cell in cellsToRefresh)
                        {
                            // The number format is localized before the formula, and each is
                            // written back only when it actually changed.
                            string numberFormatLocalized = GetLocalizedNumberFormat(cell.NumberFormat);
                            if (numberFormatLocalized != cell.NumberFormat)
                            {
                                cell.NumberFormat = numberFormatLocalized;
                            }

                            string cellFormulaBefore = cell.Formula;
                            string cellFormulaAfter = GetLocalizedFormula(cell.Formula);
                            // Migration runs on the already localized text, and the comparison is
                            // against the original formula, so a change from either step causes a
                            // single write.
                            cellFormulaAfter = NameDateLinkMigration.Migrate(cellFormulaAfter);
                            if (cellFormulaAfter != cellFormulaBefore)
                            {
                                cell.Formula = cellFormulaAfter;
                            }

                            UpdateProgress(progressBarIncrementPerCell);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Swaps three red-negative number formats between a plain form and a padded accounting
        /// form that has explicit zero and text sections. Under French Canada, the plain form
        /// becomes padded; otherwise, the padded form becomes plain. Any other format comes back
        /// unchanged. Example: under French Canada, "#,##0;[Red]-#,##0" becomes "_(*
        /// #,##0_);[Red]_(* -#,##0;_(0_);@".
        /// </summary>
        private static string GetLocalizedNumberFormat(string numberFormat)
        {
            string localizedString;
            if (Localizer.IsFrenchCanada)
            {
                switch (numberFormat)
                {
                    case "#,##0.00_);[Red](#,##0.00)":
                        localizedString = "_(* #,##0.00_);[Red]_(* (#,##0.00);_(0.00_);@";
                        break;
                    case "#,##0_);[Red](#,##0)":
                        localizedString = "_(* #,##0_);[Red]_(* (#,##0);_(0_);@";
                        break;
                    case "#,##0;[Red]-#,##0":
                        localizedString = "_(* #,##0_);[Red]_(* -#,##0;_(0_);@";
                        break;
                    default:
                        localizedString = numberFormat;
                        break;
                }
            }
            else
            {
                switch (numberFormat)
                {
                    case "_(* #,##0.00_);[Red]_(* (#,##0.00);_(0.00_);@":
                        localizedString = "#,##0.00_);[Red](#,##0.00)";
                        break;
                    case "_(* #,##0_);[Red]_(* (#,##0);_(0_);@":
                        localizedString = "#,##0_);[Red](#,##0)";
                        break;
                    case "_(* #,##0_);[Red]_(* -#,##0;_(0_);@":
                        localizedString = "#,##0;[Red]-#,##0";
                        break;
                    default:
                        localizedString = numberFormat;
                        break;
                }
            }

            return localizedString;
        }

        /// <summary>
        /// Translates "and"/"et" and "yyyy"/"aaaa" in a formula and, when "mmmm" is present, the
        /// day token "dd"/"d" to "jj"/"j". The tests run on an upper-cased copy and so ignore case,
        /// but the replacements match only lowercase tokens. Nothing changes unless the joining
        /// word appears with a space on each side. Example: "mmmm d, yyyy" with " and " becomes
        /// "mmmm j, aaaa" with " et ".
        /// </summary>
        private static string GetLocalizedFormula(string formula)
        {
            string formulaToChangeFormat = formula.ToUpper();
            string resultString = formula;
            if (Localizer.IsFrenchCanada)
            {
                if (formulaToChangeFormat.Contains(" AND "))
                {
                    resultString = formula.Replace(" and ", " et ");

                    resultString = resultString.Replace("yyyy", "aaaa");

                    if (formulaToChangeFormat.Contains("MMMM"))
                    {
                        // " DD," is tested before " D,"; when both occur, only the two-letter form
                        // is rewritten.
                        if (formulaToChangeFormat.Contains(" DD,"))
                        {
                            resultString = resultString.Replace(" dd,", " jj,");
                        }
                        else if (formulaToChangeFormat.Contains(" D,"))
                        {
                            resultString = resultString.Replace(" d,", " j,");
                        }
                        else
                        {
                            // This fallback rewrites only a day placed directly before the full
                            // month name.
                            resultString = resultString.Replace("dd mmmm", "jj mmmm").Replace("d mmmm", "j mmmm");
                        }
                    }
                }
            }
            else
            {
                if (formulaToChangeFormat.Contains(" ET "))
                {
                    resultString = formula.Replace(" et ", " and ");
                    resultString = resultString.Replace("aaaa", "yyyy");
                    if (formulaToChangeFormat.Contains("MMMM"))
                    {
                        if (formulaToChangeFormat.Contains(" JJ,"))
                        {
                            resultString = resultString.Replace(" jj,", " dd,");
                        }
                        else if (formulaToChangeFormat.Contains(" J,"))
                        {
                            resultString = resultString.Replace(" j,", " d,");
                        }
                        else
                        {
                            // The two-letter pattern is replaced first, because replacing "j mmmm"
                            // first would turn "jj mmmm" into "jd mmmm".
                            resultString = resultString.Replace("jj mmmm", "dd mmmm").Replace("j mmmm", "d mmmm");
                        }
                    }
                }
            }

            return resultString;
        }
    }
}
