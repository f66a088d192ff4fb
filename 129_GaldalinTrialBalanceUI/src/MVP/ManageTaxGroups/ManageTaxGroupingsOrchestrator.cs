/*
 * Shows the tax groupings dialog modally for one grouping list and reports whether the trial
 * balance changed while the dialog was open. Run records the trial balance's last-update time and
 * builds the presenter through BuildPresenter. It then shows the dialog and compares the time
 * again after the dialog closes. BuildPresenter resets the trial balance and wraps it, the chosen
 * grouping list and the read-only flag in a model for the presenter.
 */
using System.Linq;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.BL.Models;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.UI.MVP.ManageTaxGroups
{
    public class ManageTaxGroupingsOrchestrator
    {
        public bool ChangesHappened { get; private set; }

        public void Run(bool isReadOnly, int trialBalanceId, ICommandContext commandContext, WorkpaperGuid defaultTrialBalance, int groupingListIntId)
        {
            using (var context = Context.Instance)
            {
                var trialBalance = context.GetTrialBalance(commandContext.BinderGuid, commandContext.WorkpaperGuid);
                // This timestamp is taken before the dialog opens, so the check after it closes
                // covers every edit made in the dialog.
                var dtTmLastUpdated = trialBalance.LastUpdateDtTm;
                using (ManageTaxGroupingsView view = new ManageTaxGroupingsView())
                {
                    var presenter = BuildPresenter(commandContext, view, isReadOnly, groupingListIntId);
                    view.AttachToPresenter(presenter);
                    presenter.RefreshView();
                    view.ShowDialog();
                }
                // Any difference in the timestamp counts as a change, whichever direction it
                // moves; equal times leave ChangesHappened false.
                ChangesHappened = dtTmLastUpdated != trialBalance.LastUpdateDtTm;
            }
        }
        
        private IManageTaxGroupingsPresenter BuildPresenter(ICommandContext commandContext, ManageTaxGroupingsView view, bool isReadOnly, int groupingListIntId)
        {
            using (var context = Context.Instance)
            {
                var trialBalance = context.GetTrialBalance(commandContext.BinderGuid, commandContext.WorkpaperGuid);
                // Reset runs before the model is built, so the presenter gets the trial balance in
                // its state after the reset.
                trialBalance.Reset();
                // First throws InvalidOperationException when no grouping list has the given id,
                // so the caller must pass an id that exists.
                var model = new ManageTaxGroupingsModel()
                {
                    TrialBalance = trialBalance,
                    GroupingList = trialBalance.GroupingLists.First(id => id.Id == groupingListIntId),
                    IsReadOnly = isReadOnly
                };

                var presenter = new ManageTaxGroupingsPresenter(model, view, context);

                return presenter;
            }
        }
    }
}
