/*
 * Binds the generic base form view to the tbview setup presenter interface.
 */
using Galdalin.TrialBalance.UI.MVP.Views;

namespace Galdalin.TrialBalance.UI.MVP.Tbview
{
    public class TbviewSetupView_Base
        : GenericBaseFormView<ITbviewSetupPresenter>
    {
        public TbviewSetupView_Base() { }
    }
}
