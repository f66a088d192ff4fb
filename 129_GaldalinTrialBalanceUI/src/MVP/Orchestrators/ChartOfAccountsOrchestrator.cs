/*
 * Opens the chart of accounts dialog for the current binder and returns the trial balance
 * workpaper guid that the view reports on exit. Run wraps LoadChartofAccounts and sets Changed
 * from whether the returned guid is valid. Changed therefore reflects only the latest completed
 * call to Run.
 */
using LanteLio.RefactoringTask;
using PostSharp.Patterns.Diagnostics;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Models;
using Galdalin.TrialBalance.BL.Models.TBModels;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.UI.MVP.IViews;
using Galdalin.TrialBalance.UI.MVP.Presenters;
using Galdalin.TrialBalance.UI.MVP.Views;

namespace Galdalin.TrialBalance.UI.MVP.Orchestrators
{
    [Log]
    public class ChartOfAccountsOrchestrator : Orchestrator<ChartOfAccountsModel, IChartOfAccountsView, ChartOfAccountsPresenter>
    {
        public ChartOfAccountsOrchestrator(ICommandContext commandContext) : base(commandContext)
        {
        }

        [Log(AttributeExclude = true)]
        public bool Changed { get; private set; }

        [Log]
        [DoAsDescribed("Transition to TrialBalanceIntId")]
        public WorkpaperGuid Run(WorkpaperGuid defaultTrialBalance)
        {
            // Cleared first so that a true value from an earlier run does not survive if the
            // dialog call throws.
            Changed = false;
            WorkpaperGuid trialBalanceToLoadUpdated = LoadChartofAccounts(_commandContext.BinderGuid, defaultTrialBalance);

            Changed = trialBalanceToLoadUpdated.IsValid;

            return trialBalanceToLoadUpdated;
        }

        [Log]
        public WorkpaperGuid LoadChartofAccounts(BinderGuid binderGuid, WorkpaperGuid defaultTrialBalance)
        {
            WorkpaperGuid eventToBeReturned;

            using (ChartOfAccountsView chartOfAccounts = new ChartOfAccountsView(binderGuid, defaultTrialBalance))
            {
                chartOfAccounts.ShowDialog();
                // Captured inside the using block because the view is disposed when the block
                // ends.
                eventToBeReturned = chartOfAccounts.TrialBalanceUponExit;
            }

            return eventToBeReturned;
        }

    }
}
