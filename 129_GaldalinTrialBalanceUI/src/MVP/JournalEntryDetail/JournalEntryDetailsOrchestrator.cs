/*
 * Opens the journal entry details dialog. Run builds the model, view and presenter, attaches the
 * view to the presenter, has the presenter fill the view, and then shows it modally.
 * Context.Instance and the view sit in using blocks, so both are disposed once the dialog closes.
 * NeedsRefresh only reports a shared global flag.
 */
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Models;
using Galdalin.TrialBalance.BL.Office.JournalEntries;
using Galdalin.TrialBalance.Data;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.UI.MVP.Orchestrators;

namespace Galdalin.TrialBalance.UI.MVP.JournalEntryDetail
{
    public class JournalEntryDetailsOrchestrator : Orchestrator<JournalEntryDetailsModel, IJournalEntryDetailsView, JournalEntryDetailsPresenter>
    {
        public bool NeedsRefresh()
        {
            return InternalGlobals.NeedsRefresh;
        }

        public JournalEntryDetailsOrchestrator(ICommandContext commandContext) : base(commandContext)
        {

        }

        public void Run(int journalEntryNumber, int journalEntryTypeId, bool launchedFromSummary, string baseLink)
        {
            using (var context = Context.Instance)
            {
                using (var view = new JournalEntryDetailsView())
                {
                    var model = new JournalEntryDetailsModel(_commandContext, new TBLiveEditMgr(), journalEntryNumber, journalEntryTypeId, baseLink);
                    var presenter = new JournalEntryDetailsPresenter(_commandContext, model, view, context, new ErrorHandler(), new JournalEntryLinks(), launchedFromSummary);
                    // The view is attached and filled before ShowDialog. ShowDialog blocks until
                    // the user closes the dialog, so the using blocks release the view and context
                    // only after that.
                    view.AttachToPresenter(presenter);
                    presenter.RefreshView();
                    view.ShowDialog();
                }
            }
        }
    }
}
