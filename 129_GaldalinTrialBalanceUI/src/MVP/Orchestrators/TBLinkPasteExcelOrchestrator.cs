using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Models;
using Galdalin.TrialBalance.BL.Office;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.UI.MVP.Presenters;

namespace Galdalin.TrialBalance.UI.MVP.Orchestrators
{
    /// <seealso cref="Galdalin.TrialBalance.UI.MVP.Orchestrators.Orchestrator{Galdalin.TrialBalance.BL.Models.TBLinkPasteExcelModel, Galdalin.TrialBalance.UI.MVP.IViews.ITBLinkPasteExcelView, Galdalin.TrialBalance.UI.MVP.Presenters.TBLinkPasteExcelPresenter}" />
    public class TBLinkPasteExcelOrchestrator : Orchestrator<TBLinkPasteExcelModel, IViews.ITBLinkPasteExcelView,
        TBLinkPasteExcelPresenter>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TBLinkPasteExcelOrchestrator" /> class.
        /// </summary>
        /// <param name="commandContext">The command context.</param>
        public TBLinkPasteExcelOrchestrator(ICommandContextExcel commandContext) : base(commandContext)
        {
        }

        /// <summary>
        /// The Excel-ready command context
        /// </summary>
        private ICommandContextExcel ExcelCommandContext => _commandContext as ICommandContextExcel;

        /// <summary>
        /// Runs the with state manager.
        /// </summary>
        /// <param name="delegateTbLinkPasteAction">The delegate tb link paste action.</param>
        public void RunWithStateMgr(TBLinkPasteExcelPresenter.DelegateTBLinkPasteAction delegateTbLinkPasteAction)
        {
            // The paste dialog only runs inside the state manager under the TbLinkPaste process,
            // so callers go through this method rather than Run.
            TBStateMgr.Run(_commandContext, TBProcess.TbLinkPaste, () => Run(delegateTbLinkPasteAction));
        }

        /// <summary>
        /// Runs the orchestrator.
        /// </summary>
        /// <param name="delegateTbLinkPasteAction">The delegate tb link paste action.</param>
        private void Run(TBLinkPasteExcelPresenter.DelegateTBLinkPasteAction delegateTbLinkPasteAction)
        {
            // The view is disposed when the dialog closes, whatever the result; nothing is
            // returned to the caller, and the paste work is left to the delegate.
            using (var view = new Views.TBLinkPasteExcelView())
            {
                var viewModel = new TBLinkPasteExcelModel();
                // The delegate passed to the presenter performs the actual paste, so the
                // orchestrator itself never touches the workbook.
                var presenter =
                    new TBLinkPasteExcelPresenter(_commandContext, viewModel, view, delegateTbLinkPasteAction);
                view.AttachToPresenter(presenter);
                presenter.RefreshView();
                view.ShowDialog();
            }
        }
    }
}
