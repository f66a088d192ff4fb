using System.ComponentModel;
using Galdalin.TrialBalance.BL.Models.QuickLinkActivate;
using Galdalin.TrialBalance.UI.MVP.IViews;

namespace Galdalin.TrialBalance.UI.MVP.QuickLinkActivateUpdate
{
    /// <summary>
    /// Generic over the concrete presenter type rather than an interface.
    /// </summary>
    public interface IQuickLinkActivateUpdatesView:IGenericBaseView<QuickLinkActivateUpdatesPresenter>
    {
        /// <summary>
        /// Sets the trial balance data source.
        /// </summary>
        /// <value>
        /// The trial balance data source.
        /// </value>
        BindingList<QuickLinkActivateUpdatesViewModel>  TrialBalanceDataSource { set; }
    }
}
