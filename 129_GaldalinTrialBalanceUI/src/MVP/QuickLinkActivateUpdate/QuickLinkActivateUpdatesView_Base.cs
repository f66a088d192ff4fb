/*
 * Gives the quick link activate-updates view a non-generic base class that binds
 * GenericBaseFormView to QuickLinkActivateUpdatesPresenter. It adds no members of its own.
 */
using System.Windows.Forms;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TrialBalance.UI.MVP.Presenters;
using Galdalin.TrialBalance.UI.MVP.Views;

namespace Galdalin.TrialBalance.UI.MVP.QuickLinkActivateUpdate;

public class QuickLinkActivateUpdatesView_Base :
    GenericBaseFormView<QuickLinkActivateUpdatesPresenter>
{
    [Trace]
    public QuickLinkActivateUpdatesView_Base()
    {
    }
}
