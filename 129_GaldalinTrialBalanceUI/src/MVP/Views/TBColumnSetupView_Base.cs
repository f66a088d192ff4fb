/*
 * A parameterless form view typed to ColumnSetupPresenter, adding nothing to its generic base.
 */
using Galdalin.TrialBalance.UI.MVP.ColumnSetup;

namespace Galdalin.TrialBalance.UI.MVP.Views
{
    public class TBColumnSetupView_Base : GenericBaseFormView<ColumnSetupPresenter>
    {
        public TBColumnSetupView_Base()
        {
        }
    }
}
