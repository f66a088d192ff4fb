/*
 * Gives the workpaper-reference insert view a non-generic base class bound to
 * WPRefInsertPresenter.
 */
using Galdalin.TrialBalance.UI.MVP.IViews;

namespace Galdalin.TrialBalance.UI.MVP.Views
{
	public class InsertWPRefView_Base : GenericBaseFormView<Galdalin.TrialBalance.UI.MVP.Presenters.WPRefInsertPresenter>
	{
		public InsertWPRefView_Base() : base()
		{
		}
	}
}
