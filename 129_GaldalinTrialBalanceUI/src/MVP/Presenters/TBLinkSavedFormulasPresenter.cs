/*
 * Connects the saved-link-formulas dialog's view and model and passes saves to a callback.
 * RefreshModel copies every edit field from the view into the model. HandleClick_Ok calls
 * RefreshModel first, validates the model, asks about overwriting on a duplicate name, then passes
 * a save request to the delegate given to the constructor. The HandleChange methods push single
 * edits into the model. RefreshView pushes the whole model back out to the view.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Microsoft.VisualBasic;

using PostSharp.Aspects.Advices;
using PostSharp.Aspects;
using Galdalin.CommonLibrary.Tracing;

using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.UI.MVP.IViews;
using Galdalin.TrialBalance.BL.Models;
using Galdalin.TrialBalance.BL.TBLink;

namespace Galdalin.TrialBalance.UI.MVP.Presenters
{
    public class TBLinkSavedFormulasPresenter : GenericBasePresenter<TBLinkSavedFormulasModel, ITBLinkSavedFormulasView>
    {
        /// <summary>
        /// Save callback supplied by the owner; the bool is true only when overwriteAnswer is Yes,
        /// which needs the user to have answered Yes to a prompt.
        /// </summary>
        public delegate void DelegateTbLinkSaveFormulaAction(TBLinkSaveRequest request, bool overwrite);

        private readonly DelegateTbLinkSaveFormulaAction _delegateTbLinkSaveFormulaAction;

        [OnExceptionAdvice()]
        public TBLinkSavedFormulasPresenter(ICommandContext commandContext, TBLinkSavedFormulasModel model, ITBLinkSavedFormulasView view, DelegateTbLinkSaveFormulaAction delegateTbLinkSaveFormulaAction) : base(commandContext, model, view)
        {
            _delegateTbLinkSaveFormulaAction = delegateTbLinkSaveFormulaAction;
        }

        [FunctionTimerAspect]
        [OnExceptionAdvice()]
        public void RefreshView()
        {
            RefreshView_TrialBalance();
            RefreshView_SavedFormulas();
            RefreshView_FormulaName();
            RefreshView_FormulaDescription();
            RefreshView_Formula();
            View.OkButton_EnableState();
            View.DeleteButton_EnableState();
            View.OpenView = Model.OpenView;
        }

        [FunctionTimerAspect]
        [OnExceptionAdvice()]
        public void RefreshModel()
        {
            Model.FormulaName = View.FormulaName;
            Model.FormulaDescription = View.FormulaDescription;
            Model.Formula = View.Formula;
            Model.OldFormulaName = View.OldFormulaName;
            Model.FormulaUid = View.FormulaUid;
            Model.FormulaInfoModified = View.FormulaInfoModified();
        }

        [FunctionTimerAspect]
        [OnExceptionAdvice()]
        public DialogResult HandleClick_Ok()
        {
            MessageId errrorMsgId = MessageId.Z_APP_NONE;
            MsgBoxStyle errorStyle = MsgBoxStyle.OkOnly;
            // Ignore marks that no prompt has been answered yet, so without a Yes answer the save
            // is requested with overwrite false.
            DialogResult overwriteAnswer = DialogResult.Ignore;

            // Validation, the clash check and the save request all read the model, so the view's
            // current values must be copied in first.
            RefreshModel();

            if (!Model.ValidateFormulaConditions(ref errrorMsgId, ref errorStyle))
            {
                // A YesNo style marks a condition the user may accept and continue past; any other
                // failed condition aborts by throwing.
                if (MsgBoxStyle.YesNo == errorStyle)
                {
                    overwriteAnswer = (DialogResult)ErrorHandler.DisplayMessageBox(errrorMsgId, errorStyle);

                    if (overwriteAnswer == DialogResult.No)
                        return overwriteAnswer;
                }
                else
                {
                    throw new ErrorMessageException(errrorMsgId, errorStyle);                
                }
            }

            // Case-insensitive check of the name against the first table's rows. In open-view
            // mode, a row whose UID is the edited formula's UID does not count, so saving under
            // its own name does not prompt; otherwise any name match counts. Example: name "cash"
            // against a row "CASH" with another UID prompts.
            if (Model.GetLinkFormulas().Tables[0].Rows.Cast<DataRow>().Any(row => View.FormulaName.ToUpper().CompareTo(row["Name"].ToString().ToUpper()) == 0 && (!Model.OpenView || row["UID"].ToString().CompareTo(View.FormulaUid) != 0)))
            {
                // DefaultButton2 makes No, the second button of a Yes/No box, the default answer.
                overwriteAnswer = (DialogResult)ErrorHandler.DisplayMessageBox(MessageId.Z_APP_FORMULA_NAME_ALREADY_EXISTS, MsgBoxStyle.YesNo | MsgBoxStyle.DefaultButton2);

                if (overwriteAnswer == DialogResult.No)
                    return overwriteAnswer;
            }

            // If the validation prompt got Yes and no clash was found, overwriteAnswer is still
            // Yes, so overwrite is passed as true here too.
            _delegateTbLinkSaveFormulaAction(new TBLinkSaveRequest(Model), overwriteAnswer == DialogResult.Yes);

            if (Model.OpenView)
            {
                // Only in open-view mode is the saved formula merged into the owner's formula
                // text, after the save callback has run.
                var formula = AppendFormula(View.OwnerLinkFormula);
                View.OwnerLinkFormula = formula;
            }

            return overwriteAnswer;
        }

        [FunctionTimerAspect]
        [OnExceptionAdvice()]
        public void HandleClick_Delete()
        {
            // With no selected UID there is nothing to delete, so only an information message is
            // shown.
            if (string.IsNullOrEmpty(Model.FormulaUid))
            {
                ErrorHandler.DisplayMessageBox(MessageId.Z_APP_NO_FORMULA_FOR_DELETE, MsgBoxStyle.Information);
            }
            else
            {
                if (ErrorHandler.DisplayMessageBox(MessageId.Z_APP_CONFIRM_FORMULA_DELETE, MsgBoxStyle.YesNo | MsgBoxStyle.Critical | MsgBoxStyle.Question) == (int)DialogResult.Yes)
                {
                    Model.DeleteFormula();

                    // In open-view mode the model's name, description and formula are blanked
                    // after the delete.
                    if (Model.OpenView)
                    {
                        Model.FormulaName = string.Empty;
                        Model.FormulaDescription = string.Empty;
                        Model.Formula = string.Empty;
                    }

                    View.DeleteButton_EnableState();
                    View.RemoveSelectedItem();
                }
            }
        }

        [FunctionTimerAspect]
        [OnExceptionAdvice()]
        public void RefreshView_TrialBalance()
        {
            View.TrialBalanceName = Model.TrialBalanceName;
        }

        [FunctionTimerAspect]
        [OnExceptionAdvice()]
        public void RefreshView_FormulaName()
        {
            View.FormulaName = Model.FormulaName;
        }

        [FunctionTimerAspect]
        [OnExceptionAdvice()]
        public void RefreshView_FormulaDescription()
        {
            View.FormulaDescription = Model.FormulaDescription;
        }

        [FunctionTimerAspect]
        [OnExceptionAdvice()]
        public void RefreshView_Formula()
        {
            View.Formula = Model.Formula;
        }

        [FunctionTimerAspect]
        [OnExceptionAdvice()]
        public void RefreshView_SavedFormulas()
        { 
            // Reloads the list from the model on each call; HandleClick_Ok scans the first table
            // of this same kind of result for name clashes.
            View.FormulaListDataSet = Model.GetLinkFormulas();
        }

        [FunctionTimerAspect]
        [OnExceptionAdvice()]
        public void HandleChange_FormulaText()
        {
            // Only formula text edits re-evaluate the Ok button state; name and description edits
            // do not.
            Model.Formula = View.Formula;
            View.OkButton_EnableState();
        }

        [FunctionTimerAspect]
        [OnExceptionAdvice()]
        public void HandleChange_FormulaDescription()
        {
            Model.FormulaDescription = View.FormulaDescription;
        }

        [FunctionTimerAspect]
        [OnExceptionAdvice()]
        public void HandleChange_FormulaName()
        {
            Model.FormulaName = View.FormulaName;
        }

        [FunctionTimerAspect]
        [OnExceptionAdvice()]
        public void HandleChange_SelectedFormula()
        {
            Model.FormulaUid = View.FormulaUid;
        }

        [OnExceptionAdvice()]
        private string AppendFormula(string formula)
        {
            // A non-empty owner formula gets "+", a newline and the model formula. Example: "A"
            // with model formula "B" becomes "A+", newline, "B", while "A+" gets no second plus.
            // An empty owner formula is replaced by the model formula.
            if (formula.Length > 0)
            {
                if (Strings.Right(formula, 1) != "+")
                {
                    formula += "+";
                }

                formula += Environment.NewLine + Model.Formula;
            }
            else
            {
                formula = Model.Formula;
            }
            return formula;
        }
    }
}
