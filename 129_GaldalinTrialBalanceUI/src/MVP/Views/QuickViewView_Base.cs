/*
 * Provides a concrete form view base bound to QuickViewPresenter, adding no members of its own.
 */
using Galdalin.TrialBalance.BL.Models;
using Galdalin.TrialBalance.UI.MVP.Presenters;

namespace Galdalin.TrialBalance.UI.MVP.Views
{
    public class QuickViewView_Base : GenericBaseFormView<QuickViewPresenter>
    {
        public QuickViewView_Base()
        {
        }
    }
}
