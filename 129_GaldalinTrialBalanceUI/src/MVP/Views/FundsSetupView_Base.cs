/*
 * Binds the generic base form view to FundsSetupPresenter, giving funds setup views a
 * presenter-typed base; it adds no members of its own.
 */
using System.Windows.Forms;
using Galdalin.TrialBalance.UI.TBHelpers;
using Galdalin.TrialBalance.UI.MVP.Presenters;
using Galdalin.TrialBalance.Infrastructure;
using HRESULT = Galdalin.TrialBalance.BL.HRESULT;
using Galdalin.TrialBalance.UI.MVP.IViews;
using Galdalin.CommonLibrary.CommonUI;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.TrialBalance.UI.MVP.Views
{
	public class FundsSetupView_Base : GenericBaseFormView<FundsSetupPresenter>
    {
	}
}
