using Galdalin.TrialBalance.UI.MVP.Presenters;

namespace Galdalin.TrialBalance.UI.MVP.IViews
{
    // The legacy report properties dialog as its presenter and orchestrator see it: they use only what every view has.
    public interface ILegacyReportPropertiesView : IGenericBaseView<LegacyReportPropertiesPresenter>
    {
    }
}
