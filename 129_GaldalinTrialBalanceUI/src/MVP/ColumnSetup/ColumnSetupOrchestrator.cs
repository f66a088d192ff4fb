/*
 * Shows the column setup dialog modally for one view list, then works out which view ends up
 * selected. Run builds a model around a new live-edit manager, hands it to a presenter along with
 * the shared context, and attaches that presenter to the view. After the dialog closes, the
 * model's own view wins; otherwise the id passed in is looked up on the default trial balance.
 */
using System.Linq;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Models;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.BL.TBTaxLink;
using Galdalin.TrialBalance.UI.MVP.Orchestrators;

namespace Galdalin.TrialBalance.UI.MVP.ColumnSetup
{
    public class ColumnSetupOrchestrator : Orchestrator<ColumnSetupModel, IColumnSetupView, ColumnSetupPresenter>
    {
        public ColumnSetupOrchestrator( ICommandContext commandContext) : base(commandContext)
        { }

        /// <summary>
        /// Holds the requested id while the dialog is open, and after Run returns holds the
        /// resolved view's id, or -1 when none was found.
        /// </summary>
        public int SelectedViewListIntId { get; private set; }

        public void Run(int viewListIntId)
        {
            SelectedViewListIntId = viewListIntId;

            using (var context = Context.Instance)
            {
                using (var columnSetupView = new ColumnSetupView())
                {
                    var liveEditManager = new TBLiveEditMgr();
                    var columSetupModel = new ColumnSetupModel(_commandContext, liveEditManager, viewListIntId);

                    var presenter = new ColumnSetupPresenter(_commandContext, context, new TBQuickLinkUpdate(), columSetupModel, columnSetupView);

                    columnSetupView.AttachToPresenter(presenter);

                    // The view is filled before ShowDialog, so the dialog opens with data;
                    // ShowDialog blocks until the user closes it.
                    presenter.RefreshView();
                    columnSetupView.ShowDialog();

                    var tb = _commandContext.Binder.GetTrialBalance(_commandContext.DefaultTrialBalanceWorkpaperGuid);
                    // For example, if the model's view is null and no view on the trial balance
                    // has id 7, active is null and the result is -1.
                    var active = columSetupModel.Tbview ?? tb.Tbviews.FirstOrDefault(v => v.Id == viewListIntId);
                    if (active == null)
                    {
                        SelectedViewListIntId = -1;
                    }
                    else
                    {
                        SelectedViewListIntId = active.Id;
                    }
                }
            }
        }
    }
}
