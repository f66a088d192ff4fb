/*
 * Non-generic form class that fixes the presenter type of GenericBaseFormView for
 * TrialBalancePropertiesView to inherit.
 */
using Galdalin.TrialBalance.UI.MVP.Views;

namespace Galdalin.TrialBalance.UI.MVP.TrialBalanceProperties
{
    public class TrialBalancePropertiesViewBase : GenericBaseFormView<TrialBalancePropertiesPresenter>
    {
        public TrialBalancePropertiesViewBase()
        {
        }
    }
}
