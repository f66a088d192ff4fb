using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Models;
using Galdalin.TrialBalance.UI.MVP.IViews;

namespace Galdalin.TrialBalance.UI.MVP.Presenters
{
    // The legacy report properties dialog's presenter: the view asks it only for the command context (to open the
    // columns dialog), as the sibling legacy report presenters do.
    public class LegacyReportPropertiesPresenter : GenericBasePresenter<LegacyReportPropertiesModel, ILegacyReportPropertiesView>
    {
        public LegacyReportPropertiesPresenter(ICommandContext commandContext, LegacyReportPropertiesModel model, ILegacyReportPropertiesView view)
            : base(commandContext, model, view)
        {
        }
    }
}
