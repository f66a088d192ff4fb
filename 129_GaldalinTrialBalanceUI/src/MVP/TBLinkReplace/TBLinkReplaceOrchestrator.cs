/*
 * Runs the link-replace dialog modally. It builds a model whose replace type defaults to replacing
 * the selected link when the action has one, and otherwise to replacing all links with the same
 * section link text. It wires a presenter to that model, the view and the action, fills the view,
 * and shows it. The view is disposed when the dialog closes.
 */
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Models.TBLinkReplace;
using Galdalin.TrialBalance.BL.Office.TBLink;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.UI.MVP.Orchestrators;

namespace Galdalin.TrialBalance.UI.MVP.TBLinkReplace
{
    public class TBLinkReplaceOrchestrator :
        Orchestrator<TBLinkReplaceModel, ITBLinkReplaceView, TBLinkReplacePresenter>
    {
        private readonly ITBLinkReplaceAction _linkReplaceAction;

        public TBLinkReplaceOrchestrator(
            ICommandContext commandContext,
            ITBLinkReplaceAction linkReplaceAction) : base(commandContext)
        {
            _linkReplaceAction = linkReplaceAction;
        }

        public void Run()
        {
            using (var view = new TBLinkReplaceView())
            {
                var model = new TBLinkReplaceModel(_commandContext)
                {
                    LinkReplaceType = _linkReplaceAction.SelectedTBLink != null
                        ? LinkReplaceType.ReplaceSelectedTBLink
                        : LinkReplaceType.ReplaceAllWithSameSectionLinkText
                };
                var presenter = new TBLinkReplacePresenter(_commandContext, model, view,
                    new ErrorHandler(), _linkReplaceAction);
                // Attaching and refreshing both happen before ShowDialog, so the dialog opens
                // already filled with the model's state.
                view.AttachToPresenter(presenter);
                presenter.RefreshView();
                view.ShowDialog();
            }
        }
    }
}
