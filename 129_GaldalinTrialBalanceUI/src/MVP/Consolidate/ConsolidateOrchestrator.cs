using System.Windows.Forms;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.UI.MVP.Orchestrators;

namespace Galdalin.TrialBalance.UI.MVP.Consolidate
{
    /// <summary>
    /// Builds and shows the modal consolidate dialog inside the state manager, wiring model, view and
    /// presenter by hand (035's ConsolidateCommand runs it; the class was not in the tree).
    /// </summary>
    public class ConsolidateOrchestrator : Orchestrator<ConsolidateModel, IConsolidateView, ConsolidatePresenter>
    {
        public ConsolidateOrchestrator(ICommandContext commandContext) : base(commandContext)
        {
        }

        /// <summary>
        /// True when a consolidation ran (the dialog closed on OK, which it does only after a successful
        /// consolidation); false when cancelled or when the state manager did not run the dialog.
        /// </summary>
        public bool RunWithStateMgr()
        {
            var consolidated = false;
            TBStateMgr.Run(_commandContext, TBProcess.eConsolidateTB, () => { consolidated = Run(); });
            return consolidated;
        }

        private bool Run()
        {
            using (var context = Context.Instance)
            using (var view = new ConsolidateView())
            {
                // The translator and the model share the binder's grouping lists and columns, which the
                // model's Initialize fills.
                var allGroupingLists = new SubsidiaryGroupingListViewModelList();
                var allColumns = new SubsidiaryColumnViewModelList();
                var modelTranslator = new ConsolidateModelTranslator(allGroupingLists, allColumns);
                var model = new ConsolidateModel(new TBLiveEditMgr(), _commandContext.Binder, modelTranslator, allGroupingLists, allColumns);
                // The presenter attaches itself to the view.
                var presenter = new ConsolidatePresenter(model, view, new ErrorHandler(), context, _commandContext.Binder,
                    _commandContext.DefaultTrialBalanceWorkpaperGuid, new ConsolidateUIRequestBuilder(modelTranslator, _commandContext.BinderGuid));
                presenter.RefreshView();
                return view.ShowDialog() == DialogResult.OK;
            }
        }
    }
}
