namespace Galdalin.TrialBalance.UI.MVP.PasteTBLink
{
    using System;
    using BL;
    using BL.Models;
    using IViews;
    using Orchestrators;

    /// <summary>
    /// Orchestrator en charge de l'affichage de la View contenant la requete a coller dans wordpad
    /// </summary>
    /// <seealso cref="Galdalin.TrialBalance.UI.MVP.Orchestrators.Orchestrator" />
    public class TBLinkPasteWordOrchestrator : Orchestrator<TBLinkPasteWordModel, ITBLinkPasteWordView, TBLinkPasteWordPresenter>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TBLinkPasteWordOrchestrator"/> class.
        /// </summary>
        /// <param name="commandContext">The command context.</param>
        public TBLinkPasteWordOrchestrator(ICommandContext commandContext) : base(commandContext) { }

        /// <summary>
        /// Runs the specified delegate tb link paste action.
        /// </summary>
        /// <param name="delegateTbLinkPasteAction">The delegate tb link paste action.</param>
        public void Run(TBLinkPasteWordPresenter.DelegateTBLinkPasteAction delegateTbLinkPasteAction)
        {
            try
            {
                using (var view = new TBLinkPasteWordView())
                {
                    var iView = view as ITBLinkPasteWordView;
                    // A fresh model per run, so nothing carries over between pastes.
                    var model = new TBLinkPasteWordModel();
                    var presenter = new TBLinkPasteWordPresenter(_commandContext, model, iView, delegateTbLinkPasteAction);
                    view.AttachToPresenter(presenter);
                    // Attach and refresh before ShowDialog so the dialog opens already filled with
                    // the presenter's data.
                    presenter.RefreshView();

                    // ShowDialog blocks until the dialog closes, and a form shown modally is not
                    // disposed on close, so the using block is what releases it.
                    view.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                // Failures are handled here and never rethrown, so the caller cannot tell a failed
                // run from a closed dialog.
                ExceptionTools.ManageException(_commandContext, ex);
            }
        }
    }
}
