/*
 * Ties the drill-down form to TBLinkDrillDownPresenter through GenericBaseFormView, and adds no
 * behaviour of its own.
 */
using PostSharp.Aspects;
using Galdalin.TrialBalance.UI.MVP.Aspects;
using Galdalin.TrialBalance.UI.MVP.Presenters;


namespace Galdalin.TrialBalance.UI.MVP.Views
{
    public class TBLinkDrillDownView_Base : GenericBaseFormView<TBLinkDrillDownPresenter>
    {
        [Exception]
        public TBLinkDrillDownView_Base()
        {
        }
    }
}
