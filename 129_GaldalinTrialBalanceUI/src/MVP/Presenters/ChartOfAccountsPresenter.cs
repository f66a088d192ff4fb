/*
 * Chart-of-accounts presenter that passes a ChartOfAccountsModel, an IChartOfAccountsView and a
 * command context to the generic base presenter; its OK handler runs the model refresh inside a
 * timing scope.
 */
using AttributesAspects;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Models;
using Galdalin.TrialBalance.DataAccess;
using Galdalin.TrialBalance.UI.MVP.IViews;
using Galdalin.TrialBalance.UI.MVP.Views;

namespace Galdalin.TrialBalance.UI.MVP.Presenters
{
    public class ChartOfAccountsPresenter : GenericBasePresenter<Galdalin.TrialBalance.BL.Models.ChartOfAccountsModel, Galdalin.TrialBalance.UI.MVP.IViews.IChartOfAccountsView>
    {
        /// <summary>
        /// All three dependencies go straight to the base constructor, and this class keeps no
        /// state of its own.
        /// </summary>
        public ChartOfAccountsPresenter(Galdalin.TrialBalance.BL.ICommandContext commandContext, Galdalin.TrialBalance.BL.Models.ChartOfAccountsModel model, Galdalin.TrialBalance.UI.MVP.IViews.IChartOfAccountsView view)
            : base(commandContext, model, view)
        {
        }
        public void HandleOK()
        {
            // Because of the using block, the timer is disposed when RefreshModel returns or
            // throws, so the timed span covers that call.
            using (new Galdalin.CommonLibrary.Tracing.FunctionTimer())
            {
                RefreshModel();
            }
        }
        public void RefreshView()
        {
        }
        public void RefreshModel()
        {
        }
    }
}
