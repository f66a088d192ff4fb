/*
 * Gives the view a concrete base class binding the generic form view to TBLinkInsertPresenter.
 */
using Galdalin.TrialBalance.UI.MVP.Presenters;
using Galdalin.TrialBalance.UI.MVP.IViews;


namespace Galdalin.TrialBalance.UI.MVP.Views
{
    public class TBLinkInsertView_Base : GenericBaseFormView<TBLinkInsertPresenter>
    {
        public TBLinkInsertView_Base()
        {
        }
    }

}
