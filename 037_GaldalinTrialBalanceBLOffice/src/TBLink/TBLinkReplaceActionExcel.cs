/*
 * Rebinds trial-balance link formulas in Excel to a chosen trial balance, either in the selected
 * cells or in every formula cell of the active sheet. Replace opens a Context scope and turns off
 * screen updating. It then dispatches to Replace_Selected or Replace_All, and both pass each cell
 * to Replace_Range. Replace_Range splits the formula into links and the text between them, rebinds
 * the links and rebuilds the string. It writes the result back only when the formula changed and
 * IsFormulaTooLong allows it. SelectedTBLink separately reads the first link of the first selected
 * cell.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Office.Interop.Excel;
using Microsoft.VisualBasic;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Office.Excel;
using Galdalin.CommonLibrary.Office.ExtensionFunctions;
using Galdalin.CommonLibrary.Operations;
using Galdalin.CommonLibrary.Validation;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.BL.Models.TBLinkReplace;
using Galdalin.TrialBalance.BL.TBLink;
using Galdalin.TrialBalance.DAL.Entities;
using Galdalin.TrialBalance.Infrastructure;
using PostSharp.Aspects;
using System.Text;
using System.Windows.Forms;
using Galdalin.TrialBalance.BL.Office.Excel;

namespace Galdalin.TrialBalance.BL.Office.TBLink
{
    public class TBLinkReplaceActionExcel : ITBLinkReplaceAction
    {
        #region Fields
        /// <summary>
        /// Supplies the Excel application, workbook, workpaper path and binder that every method
        /// here reads.
        /// </summary>
        private readonly ICommandContextExcel _commandContext;
        #endregion

        #region ITBLinkReplaceAction

        // TBLinkReplaceActionExcel - ctor
        public TBLinkReplaceActionExcel(ICommandContextExcel commandContext)
        {
            this._commandContext = commandContext;
        }

        // TBLinkReplaceActionExcel.SelectedTBLink
        public ITBLink SelectedTBLink
        {
            get
            {
                // Only the first cell of the selection is inspected, so a multi-cell selection
                // yields at most one link.
                Range firstCell = ((Range)_commandContext.ExcelApp.Selection).Cells[1];

                if (firstCell != null && firstCell.HasFormula)
                {
                    List<ITBLink> tbLinks = TBLinkFactory.CreateTBLinks(firstCell.Formula, _commandContext.Binder);

                    // Returns null instead of an InvalidTBLink, so callers see null both when
                    // there is no formula and when the first link failed to parse.
                    if (tbLinks != null && tbLinks.Count > 0 && !(tbLinks[0] is InvalidTBLink))
                    {
                        return tbLinks[0];
                    }
                }

                return null;
            }
        }

        // TBLinkReplaceActionExcel.Replace
        public void Replace(IWorkpaperEntity trialBalance, LinkReplaceType replaceType)
        {
            using (var context = Context.Instance)
            using (new ScopeExcelScreenUpdating(_commandContext.ExcelApp, false))
            {
                // Any LinkReplaceType other than Selected or All matches no case, and nothing is
                // changed.
                switch (replaceType)
                {
                    case LinkReplaceType.Selected:
                        Replace_Selected(trialBalance);
                        break;

                    case LinkReplaceType.All:
                        Replace_All(trialBalance);
                        break;
                }
            }
        }
        #endregion

        #region Internal Implementation

        // TBLinkReplaceActionExcel.Replace_All
        private void Replace_All(IWorkpaperEntity trialBalance, string matchPreviousTrialBalanceName = null)
        {
            // Only formula cells are visited, and a null result is skipped, so a sheet without
            // formulas is left untouched.
            Range formulaRange = ((Range)_commandContext.Workbook.ActiveSheet.Cells).GetSpecialCellsSafely(XlCellType.xlCellTypeFormulas);

            if (formulaRange != null)
            {
                foreach (Range range in formulaRange)
                {
                    Replace_Range(range, trialBalance, matchPreviousTrialBalanceName);
                }
            }
        }

        // TBLinkReplaceActionExcel.Replace_Selected
        private void Replace_Selected(IWorkpaperEntity trialBalance)
        {
            // Unlike Replace_All, every selected cell is visited, not only formula cells. No
            // previous-name filter is passed, so every link found is rebound.
            foreach (Range range in ((Range)_commandContext.ExcelApp.Selection).Cells)
            {
                Replace_Range(range, trialBalance);
            }
        }

        // TBLinkReplaceActionExcel.Replace_Range
        private void Replace_Range(Range range, IWorkpaperEntity trialBalance, string matchPreviousTrialBalanceName = null)
        {
            string formula = range.Formula;
            IList<string> tbLinkPieces;

            // This will parse out the Excel formula into a list of formula objects (tbLinks)
            // and a string for each formula so that all the non-formula text is retained in the new formula
            var tbLinks = TBLinkFactory.CreateTBLinks(formula, _commandContext.Binder, out tbLinkPieces);

            // This is to put the beginning of formula back together
            StringBuilder formulaBuilder = new StringBuilder();

            // tbLinkPieces has one more entry than tbLinks. With two links, the rebuilt string is
            // piece0, link0, piece1, link1, piece2, and piece2 is appended after the loop.
            for (int i = 0; i < tbLinks.Count; i++)
            {
                // With no name filter every link is rebound; otherwise only links whose
                // TrialBalanceName equals the previous name change.
                if (string.IsNullOrEmpty(matchPreviousTrialBalanceName) ||
                    tbLinks[i].TrialBalanceName == matchPreviousTrialBalanceName)
                {
                    tbLinks[i].TrialBalance = trialBalance.GetAsTrialBalance();
                }

                formulaBuilder.Append(tbLinkPieces[i]);
                // Links that were not rebound are still written back through their own Formula
                // text, so they keep their place in the rebuilt string.
                formulaBuilder.Append(tbLinks[i].Formula);
            }

            formulaBuilder.Append(tbLinkPieces.Last()); // The last has the last part of the formula after last tblink done above

            // This will update formula if the new formula is different from the old. For example, if the trial balance has changed
            string newFormula = formulaBuilder.ToString();

            // Skipping unchanged formulas avoids rewriting cells and showing length messages for
            // formulas that need no change.
            if (formula != newFormula)
            {
                // This is to make sure the string isn't too long. Excel formulas have a character limit
                if (!IsFormulaTooLong(newFormula, range))
                {
                    range.Formula = newFormula;
                }
            }
        }

        // Checks to see if the integration formula will be too long to be placed on the workpaper
        private bool IsFormulaTooLong(string formula, Range range)
        {
            bool formulaIsTooLong = false;

            // Open XML workbooks and other formats have separate limits. Each format has a hard
            // maximum that blocks the write and a lower threshold that only warns.
            if (FileExtensionHelper.IsExcelOpenXml(_commandContext.WorkpaperFullPath))
            {
                if (formula.Length > TBLinkOfficeConstants.FormulaMaximumChar)
                {
                    // The message includes the cell's A1-style address so the user can find the
                    // rejected formula.
                    ErrorHandler.DisplayMessageBox(Infrastructure.MessageId.LinkLengthTooLongOpenXml, MsgBoxStyle.Critical, range.get_Address(XlReferenceStyle.xlA1, Type.Missing, XlReferenceStyle.xlA1));
                    formulaIsTooLong = true;
                }
                else if (formula.Length > TBLinkOfficeConstants.FormulaMaximumCharToFreezeLink)
                {
                    // This is a warning only: formulaIsTooLong stays false, so the formula is
                    // still written.
                    ErrorHandler.DisplayMessageBox(Infrastructure.MessageId.LengthCloseToMax, MsgBoxStyle.Information, range.get_Address(XlReferenceStyle.xlA1, Type.Missing, XlReferenceStyle.xlA1));
                }
            }
            else
            {
                if (formula.Length > TBLinkOfficeConstants.FormulaMaximumCharForXls)
                {
                    ErrorHandler.DisplayMessageBox(MessageId.LinkLengthTooLong, MsgBoxStyle.Critical, range.get_Address(XlReferenceStyle.xlA1, Type.Missing, XlReferenceStyle.xlA1));
                    formulaIsTooLong = true;
                }
                else if (formula.Length > TBLinkOfficeConstants.FormulaMaximumCharToFreezeLinkForXls)
                {
                    ErrorHandler.DisplayMessageBox(MessageId.LengthCloseToMaxWithUnknownSubaccounts, MsgBoxStyle.Information, range.get_Address(XlReferenceStyle.xlA1, Type.Missing, XlReferenceStyle.xlA1));
                }
            }

            // True only when a hard maximum was exceeded, and in that case Replace_Range keeps the
            // old formula.
            return formulaIsTooLong;
        }
        #endregion
    }
}
