/*
 * Declares a form view base bound to LegacyReportColumnsPresenter through GenericBaseFormView;
 * beyond an empty parameterless constructor it adds no members.
 */
using System.Windows.Forms;
using Galdalin.TrialBalance.UI.MVP.IViews;
using Galdalin.CommonLibrary.Helpers;
using Galdalin.TrialBalance.UI.Controls;
using Galdalin.TrialBalance.BL.Models;
using Galdalin.TrialBalance.UI.MVP.Views;
using Galdalin.TrialBalance.UI.MVP.Presenters;

namespace Galdalin.TrialBalance.UI.MVP.Views
{
	public class LegacyReportFormatView_Base : GenericBaseFormView<LegacyReportColumnsPresenter>
	{
		#region Constructor
		public LegacyReportFormatView_Base()
		{
		}
		#endregion //Constructor
	} // class LegacyReportFormatView_Base
} // namespace Galdalin.TrialBalance.UI.MVP.Views
