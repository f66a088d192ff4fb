/*
 * Empty form class binding GenericBaseFormView to WPRefOpenPresenter as its presenter type.
 */
using Galdalin.TrialBalance.UI.MVP.Presenters;

namespace Galdalin.TrialBalance.UI.MVP.Views
{
    public class OpenWPRefView_Base : GenericBaseFormView<WPRefOpenPresenter>
    {
    }
}
