/*
 * Shows the funds setup dialog for the current binder and default trial balance and returns
 * whether the view reports a change.
 */
using Galdalin.TrialBalance.Data.Model;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Models;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.UI.MVP.IViews;
using Galdalin.TrialBalance.UI.MVP.Presenters;
using Galdalin.TrialBalance.UI.MVP.Views;

namespace Galdalin.TrialBalance.UI.MVP.Orchestrators
{
    public class FundsSetupOrchestrator : Orchestrator<FundsSetupModel, IFundsSetupView, FundsSetupPresenter>
    {
        public FundsSetupOrchestrator(ICommandContext commandContext)
            : base(commandContext)
        {
        }

        public bool Run()
        {
            InternalGlobals.NeedsRefresh = false;
            // No model or presenter is built here; the view receives both identifiers directly,
            // and its Changed flag is read after ShowDialog returns.
            using (FundsSetupView view = new FundsSetupView(_commandContext.BinderGuid, _commandContext.DefaultTrialBalanceWorkpaperGuid))
            {
                view.ShowDialog();
                return view.Changed;
            }
        }

    }
}
