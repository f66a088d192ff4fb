using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Office.Interop.Word;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Office;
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
using Galdalin.TrialBalance.BL.Office.Word;
using Galdalin.CommonLibrary.Office.Word;

namespace Galdalin.TrialBalance.BL.Office.TBLink
{
    public class TBLinkReplaceActionWord : ITBLinkReplaceAction
    {
        #region Fields
        private readonly ICommandContextWord _commandContext;
        #endregion

        #region ITBLinkReplaceAction

        // TBLinkReplaceActionWord - ctor
        public TBLinkReplaceActionWord(ICommandContextWord commandContext)
        {
            this._commandContext = commandContext;
        }

        // TBLinkReplaceActionWord.SelectedTBLink
        public ITBLink SelectedTBLink
        {
            get
            {
                // Word field collections are 1-based, so index 1 is the first field in the
                // selection.
                Field @field = _commandContext.WordApp.Selection.Fields.Count > 0 ?
                    _commandContext.WordApp.Selection.Fields[1] : null;

                if (@field != null)
                {
                    var tbLinks = TBLinkFactory.CreateTBLinks(@field.Code.Text, _commandContext.Binder);

                    // As in Excel, only the first parsed link counts, and an invalid one means no
                    // selected link.
                    if (tbLinks != null && tbLinks.Count > 0 && !(tbLinks[0] is InvalidTBLink))
                    {
                        return tbLinks[0];
                    }
                }

                return null;
            }
        }

        // TBLinkReplaceActionWord.Replace
        public void Replace(IWorkpaperEntity trialBalance, LinkReplaceType replaceType)
        {
            // Screen updating and the wait cursor are scoped so they are restored even if a field
            // update throws.
            using (var context = Context.Instance)
            using (new ScopeWordScreenUpdating(_commandContext.WordApp))
            using (new ScopeWordWaitCursor(_commandContext.WordApp))
            {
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

        // TBLinkReplaceActionWord.Replace_All
        private void Replace_All(IWorkpaperEntity trialBalance, string matchPreviousTrialBalanceName = null)
        {
            Document doc = _commandContext.WordApp.GetActiveDocumentSafely();

            // Only fields in the main document collection are visited.
            foreach (Field field in doc.Fields)
            {
                Replace_Field(field, trialBalance, matchPreviousTrialBalanceName);
            }
        }

        // TBLinkReplaceActionWord.Replace_Selected
        private void Replace_Selected(IWorkpaperEntity trialBalance)
        {
            // If this selection is a column of a table, a different method is required to get the fields of the column 
            // (cell.Range.Fields).  Specifically, iterating through the Selection.Fields collection does not return any 
            // fields in a column selection.
            if (_commandContext.WordApp.Selection.Type == WdSelectionType.wdSelectionColumn)
            {
                foreach (Cell cell in _commandContext.WordApp.Selection.Cells)
                {
                    // Column selections need per-cell enumeration because Selection.Fields returns
                    // nothing for them, as noted above.
                    foreach (Field field in cell.Range.Fields)
                        Replace_Field(field, trialBalance);
                }
            }
            else
            {
                foreach (Field field in _commandContext.WordApp.Selection.Fields)
                {
                    Replace_Field(field, trialBalance);
                }
            }
        }

        // TBLinkReplaceActionWord.Replace_Field
        private void Replace_Field(Field field, IWorkpaperEntity trialBalance, string matchPreviousTrialBalanceName = null)
        {
            string formula = field.Code.Text;
            IList<string> tbLinkPieces;

            // This will parse out the field code into a list of formula objects (tbLinks)
            // and a string for each formula so that all the non-formula text is retained in the new formula
            var tbLinks = TBLinkFactory.CreateTBLinks(formula, _commandContext.Binder, out tbLinkPieces);

            // This is to put the beginning of formula back together
            StringBuilder formulaBuilder = new StringBuilder();

            for (int i = 0; i < tbLinks.Count; i++)
            {
                // With no previous name every link is re-pointed; otherwise only links already on
                // that trial balance change.
                if (string.IsNullOrEmpty(matchPreviousTrialBalanceName) ||
                    tbLinks[i].TrialBalanceName == matchPreviousTrialBalanceName)
                {
                    tbLinks[i].TrialBalance = trialBalance.GetAsTrialBalance();
                }

                // Piece i precedes link i and the extra final piece is appended after the loop, so
                // all non-link text in the field code survives.
                formulaBuilder.Append(tbLinkPieces[i]);
                formulaBuilder.Append(tbLinks[i].Formula);
            }

            formulaBuilder.Append(tbLinkPieces.Last()); // The last has the last part of the formula after last tblink done above

            // This will update formula if the new formula is different from the old. For example, if the trial balance has changed
            string newFormula = formulaBuilder.ToString();

            if (newFormula != formula)
            {
                // Word fields get no length check, unlike Excel cells.
                field.Code.Text = newFormula;
                // Setting the code text does not update the displayed result, so the field is
                // refreshed right after to show values from the new trial balance.
                WordRefresh.RefreshField(_commandContext, field, false);
            }
        }
        #endregion
    }
}
