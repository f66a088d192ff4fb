using System.Collections.Generic;
using Galdalin.TrialBalance.BL.Models.TBLinkReplace;
using Galdalin.TrialBalance.UI.MVP.IViews;

namespace Galdalin.TrialBalance.UI.MVP.TBLinkReplace
{
    /// <summary>
    /// The selected trial balance and the link replace type are read back from the view when the
    /// replace runs.
    /// </summary>
    public interface ITBLinkReplaceView:IGenericBaseView<TBLinkReplacePresenter>
    {
        /// <summary>
        /// Gets or sets the trial balance.
        /// </summary>
        /// <value>
        /// The trial balance.
        /// </value>
        TrialBalanceLinkReplaceViewModel TrialBalance { get; set; }

        /// <summary>
        /// Sets the trial balances.
        /// </summary>
        /// <value>
        /// The trial balances.
        /// </value>
        IEnumerable<TrialBalanceLinkReplaceViewModel> TrialBalances { set; }

        /// <summary>
        /// Gets or sets the type of the link replace.
        /// </summary>
        /// <value>
        /// The type of the link replace.
        /// </value>
        LinkReplaceType LinkReplaceType { get; set; }
    }
}
