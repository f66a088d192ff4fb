using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Models;
using Galdalin.TrialBalance.BL.Office;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.UI.MVP.IViews;
using Galdalin.Common.UpgradeHelpers.VB6;
using Microsoft.CSharp;
using Galdalin.TrialBalance.UI.MVP.Presenters;
using Galdalin.TrialBalance.UI.MVP.Views;

namespace Galdalin.TrialBalance.UI.MVP.Orchestrators
{
    /// <summary>
    /// Orchestrator for TB Link Paste.
    /// </summary>
    public class TBLinkPasteExcelOrchestrator : 
        Orchestrator<TBLinkPasteExcelModel, ITBLinkPasteExcelView,  TBLinkPasteExcelPresenter>
    {
        public TBLinkPasteExcelOrchestrator(ICommandContextExcel commandContext) 
            : base(commandContext)
        {
        }

        /// <summary>
        /// The excel command context.
        /// </summary>
        /// <value>
        /// The excel command context.
        /// </value>
        private ICommandContextExcel ExcelCommandContext => _commandContext as ICommandContextExcel;

        /// <summary>
        /// Runs the with state manager.
        /// </summary>
        /// <param name="delegateTbLinkPasteAction">The delegate tb link paste action.</param>
        public void RunWithStateMgr(TBLinkPasteExcelPresenter.DelegateTBLinkPasteAction delegateTbLinkPasteAction)
        {
            // The dialog runs inside the state manager under the paste process, so the manager's
            // state applies for the whole dialog.
            TBStateMgr.Run(_commandContext, TBProcess.paste, () => Run(delegateTbLinkPasteAction));
        }

        /// <summary>
        /// Runs the specified delegate tb link paste action.
        /// </summary>
        /// <param name="delegateTbLinkPasteAction">The delegate tb link paste action.</param>
        private void Run(TBLinkPasteExcelPresenter.DelegateTBLinkPasteAction delegateTbLinkPasteAction)
        {
            // Disposing the view when the dialog closes releases the form on every path, including
            // exceptions.
            using (var view = new TBLinkPasteExcelView()) {
                ITBLinkPasteExcelView iView = view;
                var model = new TBLinkPasteExcelModel();
                var presenter = new TBLinkPasteExcelPresenter(_commandContext, model, iView, delegateTbLinkPasteAction);
                view.AttachToPresenter(presenter);
                presenter.RefreshView();
                // The dialog result is not checked; any work is done through the presenter and its
                // delegate while the dialog is open.
                view.ShowDialog();
            }
        }
    }
}
