using System;
using PostSharp.Patterns.Diagnostics;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Models;
using Galdalin.TrialBalance.BL.TBTaxLink;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.Infrastructure.Interfaces;
using Galdalin.TrialBalance.UI.MVP.Orchestrators;

namespace Galdalin.TrialBalance.UI.MVP.JournalEntrySummary
{
    [Log]
    public class JournalEntrySummaryOrchestrator : Orchestrator<JournalEntrySummaryModel, IJournalEntrySummaryView, JournalEntrySummaryPresenter>
    {
        [Log(AttributeExclude = true)]
        /// <summary>
        /// Since other components will need to query this property to determine
        /// what state the form was in when it exited, this is in-scope.
        /// </summary>
        public bool RefreshNeeded { get; private set; }

        public JournalEntrySummaryOrchestrator(ICommandContext commandContext) : base(commandContext)
        {
        }

        [Log]
        public void Run(int journalEntryTypeId, string baseLink)
        {
            // The shared flag is cleared so that only changes made during this dialog count toward
            // RefreshNeeded.
            InternalGlobals.NeedsRefresh = false;

            //Note the evaluation of TimeStamp both before and after this procedure.
            using (IContext trialBalanceContext = Context.Instance)
            using (var view = new JournalEntrySummaryView())
            {
                // Captured before the presenter can touch the context, so any edit made while the
                // dialog is open moves the timestamp away from this value.
                DateTime oldTimeStamp = trialBalanceContext.TimeStamp;

                var model = new JournalEntrySummaryModel(_commandContext, new TBLiveEditMgr(), new TBQuickLinkUpdate(), journalEntryTypeId, baseLink);
                var presenter = new JournalEntrySummaryPresenter(_commandContext, model, view, trialBalanceContext, new ErrorHandler());

                view.AttachToPresenter(presenter);
                presenter.RefreshView();

                view.ShowDialog();

                // A refresh is needed if the shared flag was set or the context timestamp changed.
                // Either signal alone is enough.
                RefreshNeeded = InternalGlobals.NeedsRefresh || oldTimeStamp != trialBalanceContext.TimeStamp;
            }
        }
    }
}
