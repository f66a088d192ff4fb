/*
 * Presenter for a funds setup form that hands its command context, model and view to the generic
 * base presenter. Confirming with OK runs the model refresh inside a timed scope.
 */
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Models;
using Galdalin.TrialBalance.UI.MVP.IViews;

namespace Galdalin.TrialBalance.UI.MVP.Presenters
{
    public class FundsSetupPresenter : GenericBasePresenter<FundsSetupModel, IFundsSetupView>
    {
        public FundsSetupPresenter( ICommandContext commandContext, FundsSetupModel model, IFundsSetupView view )
            : base( commandContext, model, view )
        {
        }

        public void HandleOK()
        {
            // The timer is disposed when RefreshModel returns or throws, so its scope covers
            // exactly the refresh.
            using( var fnTimer = new FunctionTimer() )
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
