/*
 * Runs a paste-to-Excel options dialog. As the user edits, the change handlers copy single view
 * values into the shared model. RefreshView pushes every model value into the view, and
 * RefreshModel pulls all of them back from the view. On OK the model is resynchronised from the
 * view, its rounding precision is stored through TBSettings, and a TBLinkPasteRequest built from
 * the model goes to the caller-supplied delegate, which performs the paste.
 */
using Galdalin.CommonLibrary.Tracing;

using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Models;
using Galdalin.TrialBalance.BL.TBLink;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.UI.MVP.IViews;

namespace Galdalin.TrialBalance.UI.MVP.Presenters
{
    public class TBLinkPasteExcelPresenter : GenericBasePresenter<TBLinkPasteExcelModel, ITBLinkPasteExcelView>
    {
        /// <summary>
        /// HandleOk passes this delegate a TBLinkPasteRequest, so that type must be usable as a
        /// TBLinkInsertRequest.
        /// </summary>
        public delegate void DelegateTBLinkPasteAction(TBLinkInsertRequest request);
        // ==============================================================
        // 允許使用者指定Paste時要執行的功能 (在Window申明)
        // ==============================================================
        private readonly DelegateTBLinkPasteAction _delegateTbLinkPasteAction;

        /// <summary>
        /// The delegate may be null; in that case OK only updates the model and the stored decimal
        /// places.
        /// </summary>
        public TBLinkPasteExcelPresenter(ICommandContext commandContext, TBLinkPasteExcelModel model, ITBLinkPasteExcelView view, DelegateTBLinkPasteAction delegateTbLinkPasteAction) : base(commandContext, model, view)
        {
            _delegateTbLinkPasteAction = delegateTbLinkPasteAction;
            
            return;
        }

        #region Presenter Handle Functions
        public void HandleOk()
        {
            using( new FunctionTimer())
            {
                // Pulls every view value first, so the request reflects the dialog even if some
                // change handler did not run.
                RefreshModel();
                // The precision is saved even when Rounding is off.
                TBSettings.SetiTBLinkDecimalPlaces(base.Model.RoundingPrecision);
                // ==============================================================
                if(_delegateTbLinkPasteAction != null)
                {
                    // Built after the refresh above, so it carries the final dialog values.
                    var request = new TBLinkPasteRequest(Model);
                    _delegateTbLinkPasteAction(request);
                }     
            }   
            
            return;   
        }

        public void HandlePasteOption_Changed()
        {
            using(new FunctionTimer())
            {
                // No separate handler updates UseRange, so it is copied here alongside
                // PasteOption.
                Model.PasteOption = View.PasteOption;
                Model.UseRange = View.UseRange;
            }

            return;
        }

        public void HandleSignOption_Changed()
        {
            using(new FunctionTimer())
            {
                Model.SignOption = View.SignOption;
            }

            return;
        }

        public void HandleOperatorOption_Changed()
        {
            using( new FunctionTimer())
            {
                Model.OperatorOption = View.OperatorOption;
            }

            return;
        }

        public void HandleRounding_Changed()
        {
            using( new FunctionTimer())
            {
                Model.Rounding = View.Rounding;
                // ====================
                View.RoundingPrecisionEnabled = Model.Rounding;
            }

            return;
        }

        public void HandleRoundingPrecision_Changed()
        {
            using( new FunctionTimer())
            {
                Model.RoundingPrecision = View.RoundingPrecision;
            }

            return;
        }

        #endregion

        #region View Refresh Functions
        /// <summary>
        /// Pushes every model value into the view through one helper per field, the reverse of
        /// RefreshModel.
        /// </summary>
        public void RefreshView()
        {
            using( new FunctionTimer())
            {
                RefreshView_PasteOption();
                RefreshView_SignOption();
                RefreshView_OperatorOption();
                // =========================
                RefreshView_Rounding();
                RefreshView_RoundingPrecision();
                RefreshView_UseRange();
            }

            return;
        }
        #endregion

        #region Model Refresh Functions
        /// <summary>
        /// Copies all six option values from the view into the model; HandleOk calls it before
        /// building the request.
        /// </summary>
        public void RefreshModel()
        {
            using( new FunctionTimer())
            {   
                base.Model.PasteOption = View.PasteOption;
                base.Model.SignOption = View.SignOption;
                base.Model.OperatorOption = View.OperatorOption;
                // Rounding
                base.Model.Rounding = View.Rounding;
                base.Model.RoundingPrecision = View.RoundingPrecision;
                // UserRange
                base.Model.UseRange = View.UseRange;
            }
            
            return;
        }
        #endregion

        #region View Refresh Functions
        /// <summary>
        /// Each RefreshView_ helper copies one model field to the matching view property, without
        /// its own FunctionTimer.
        /// </summary>
        public void RefreshView_PasteOption()
        {
            View.PasteOption = Model.PasteOption;
            return;
        }       

        public void RefreshView_SignOption()
        {
            View.SignOption = Model.SignOption;
            return;
        }

        public void RefreshView_OperatorOption()
        {
            View.OperatorOption = Model.OperatorOption;
            return;
        }

        public void RefreshView_Rounding()
        {
            View.Rounding = Model.Rounding;
            return;
        }

        public void RefreshView_RoundingPrecision()
        {
            View.RoundingPrecision = Model.RoundingPrecision;
            return;
        }

        public void RefreshView_UseRange()
        {
            View.UseRange = Model.UseRange;
            return;
        }

        #endregion

    }
}
