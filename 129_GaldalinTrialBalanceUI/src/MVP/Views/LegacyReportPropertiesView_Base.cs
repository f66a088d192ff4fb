using Galdalin.TrialBalance.UI.MVP.Presenters;

namespace Galdalin.TrialBalance.UI.MVP.Views
{
    // The legacy report properties dialog's base form, like its siblings' (LegacyReportCreateView_Base ...): it binds
    // the generic form view to the dialog's presenter; the designer half (LegacyReportPropertiesView.InitializeComponent.cs) fills the view.
    public class LegacyReportPropertiesView_Base : GenericBaseFormView<LegacyReportPropertiesPresenter>
    {
    }
}
