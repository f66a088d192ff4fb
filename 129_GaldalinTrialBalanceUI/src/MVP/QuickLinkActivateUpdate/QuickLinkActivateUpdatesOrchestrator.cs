/*
 * Opens the QuickLink activate-updates dialog, but only when the trial balance workpapers include
 * at least one that is DynaLinked. RunWithStateMgr hands Run to TBStateMgr.Run as a callback. Run
 * builds the model, presenter and view, attaches the view to its presenter and then shows it
 * modally.
 */
using System.Linq;
using Microsoft.VisualBasic;
using PostSharp.Patterns.Contracts;
using PostSharp.Patterns.Diagnostics;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.BL.Models.QuickLinkActivate;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.UI.MVP.Orchestrators;

namespace Galdalin.TrialBalance.UI.MVP.QuickLinkActivateUpdate
{
    public class QuickLinkActivateUpdatesOrchestrator : Orchestrator<QuickLinkActivateUpdatesModel, IQuickLinkActivateUpdatesView, QuickLinkActivateUpdatesPresenter>
    {
        public QuickLinkActivateUpdatesOrchestrator(ICommandContext commandContext) : base(commandContext)
        {

        }

        public void RunWithStateMgr()
        {
            // Run is passed as a delegate, so whether and when it runs depends on TBStateMgr.Run.
            TBStateMgr.Run(_commandContext, TBProcess.ActivateQuickLinkUpdates, Run);
        }

        private void Run()
        {

            // verify trial balanace has Dynalinked workpapers
            bool dynalinkedTBs = _commandContext.Binder.GetTrialBalanceWorkpapers()
                .Select(tb => tb.GetAsTrialBalance()).Any(tb => tb.TaxSoftwareInterface.IsDynaLinked);

            // With no DynaLinked workpaper no dialog is built; an error message is shown instead.
            if (dynalinkedTBs)
            {
                // The using blocks dispose the view and the context once the modal dialog closes.
                using (IContext ctx = Context.Instance)
                using (var view = new QuickLinkActivateUpdatesView())
                {
                    var model = new QuickLinkActivateUpdatesModel(_commandContext);
                    var presenter = new QuickLinkActivateUpdatesPresenter(_commandContext, model, view, ctx);
                    // The view is attached before ShowDialog so the presenter is in place when the
                    // dialog first appears.
                    view.AttachToPresenter(presenter);

                    view.ShowDialog();
                }
            }
            else
            {
                // display error message
                ErrorHandler.HandleError(_commandContext.Workpaper.IsReadOnly ? MessageId.QuickLink_ReadOnly_Display : MessageId.QuickLink_No_Dynalink_In_TrialBalance, 
                    MsgBoxStyle.Critical, "", "");
            }
        }
    }
}
