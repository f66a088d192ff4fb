/*
 * Shows the account groupings dialog modally and reports two results to the caller: the grouping
 * list id the view held when it closed, and whether a refresh is needed. The refresh state lives
 * in the shared InternalGlobals.NeedsRefresh flag. Run clears that flag first and sets it only
 * when the model reports a change.
 */
using PostSharp.Patterns.Diagnostics;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Models;
using Galdalin.TrialBalance.UI.MVP.IViews.AccountGroupings;
using Galdalin.TrialBalance.UI.MVP.Presenters;
using Galdalin.TrialBalance.UI.MVP.Views.AccountGroupings;

namespace Galdalin.TrialBalance.UI.MVP.Orchestrators
{
    [Log]
    public class AccountGroupingsOrchestrator : Orchestrator<AccountGroupingsModel, IAccountGroupingsView, AccountGroupingsPresenter>, IAccountGroupingsOrchestrator
    {
        public AccountGroupingsOrchestrator(ICommandContext commandContext) : base(commandContext)
        {
        }
        /// <summary>
        /// This value will be returned to the caller, most likely from a button push
        /// so that they may react as they need to. 
        /// </summary>
        public int GroupingListId { get; private set; }

        /// <summary>
        /// Reads the shared global rather than a stored copy, so any later write to
        /// InternalGlobals.NeedsRefresh by other code changes what this returns.
        /// </summary>
        [Log(AttributeExclude = true)]
        public bool NeedsRefresh => InternalGlobals.NeedsRefresh;

        [Log]
        public void Run(int groupingListId)
        {
            InternalGlobals.NeedsRefresh = false;
            using (var view = new AccountGroupingsView())
            {
                var model = new AccountGroupingsModel(_commandContext, groupingListId);
               
                var presenter = new AccountGroupingsPresenter(_commandContext, model, view);

                view.AttachToPresenter(presenter);
                presenter.RefreshView();

                view.ShowDialog();

                // Read after ShowDialog returns but before the using block disposes the view.
                GroupingListId = view.GroupingListId;

                if (model.Changed)
                    InternalGlobals.NeedsRefresh = true;
            }
        }
    }
}
