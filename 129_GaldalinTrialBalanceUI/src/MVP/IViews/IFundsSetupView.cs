using Galdalin.TrialBalance.UI.MVP.Presenters;

namespace Galdalin.TrialBalance.UI.MVP.IViews
{
    // The funds setup dialog as its presenter sees it: it uses only what every view has.
    public interface IFundsSetupView : IGenericBaseView<FundsSetupPresenter>
    {
    }
}
