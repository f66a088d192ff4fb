/*
 * Shows a modal dialog for setting up the tbviews of one trial balance and records which tbview id
 * is selected when it closes. Run opens a context, then builds a new model from the trial balance
 * and a presenter that gets the command context, that context, the model, the view, the initial
 * selection and the editable flag. It then attaches the view to the presenter, initializes the
 * view and blocks on ShowDialog.
 */
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.BL.Models;
using Galdalin.TrialBalance.UI.DynamicLoading;
using Galdalin.TrialBalance.UI.MVP.Orchestrators;

namespace Galdalin.TrialBalance.UI.MVP.Tbview
{
    public class TbviewSetupOrchestrator
       : Orchestrator<ITbviewSetupModel, ITbviewSetupView, ITbviewSetupPresenter>
       , ITbviewSetupOrchestrator
    {
        private readonly ITrialBalanceEntity _trialBalance;
        private readonly ITbviewEntity _initialSelection;
        private readonly bool _isTrialBalanceEditable;

        /// <summary>
        /// Null until Run has finished, and still null after Run if no row is focused and the
        /// presenter has no saved selection.
        /// </summary>
        public short? FinalSelection
        {
            get;
            private set;
        }

        public TbviewSetupOrchestrator(
            ICommandContext commandContext
            , ITrialBalanceEntity trialBalance
            , ITbviewEntity initialSelection
            , bool isTrialBalanceEditable
            )
            : base(commandContext)
        {
            _trialBalance = trialBalance;
            _initialSelection = initialSelection;
            _isTrialBalanceEditable = isTrialBalanceEditable;
        }

        public void Run()
        {
            // The context and the view are disposed when Run leaves these blocks, which happens
            // after FinalSelection is read.
            using (var context = Context.Instance) // Open Context
            {
                using (var view = new TbviewSetupView())
                {
                    var model = new TbviewSetupModel(_trialBalance);
                    var presenter = new TbviewSetupPresenter(_commandContext, context, model, view, _initialSelection, _isTrialBalanceEditable);

                    // Attaching comes before InitializeView and ShowDialog, so the view already
                    // holds its presenter when it is initialized and shown.
                    view.AttachToPresenter(presenter);

                    presenter.InitializeView();

                    view.ShowDialog();

                    // Read before the view is disposed; with no row focused, the presenter's last
                    // saved selection is taken.
                    FinalSelection = view.SelectedTbview?.TbviewIntId ?? presenter.FinalSelection;
                }
            }
        }
    }
}
