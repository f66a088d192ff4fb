/*
 * Presents a LegacyReportColumnsModel through an ILegacyReportColumnsView, handing the command
 * context, model and view to GenericBasePresenter. The OK handler runs RefreshModel inside a
 * FunctionTimer scope.
 */
using Galdalin.TrialBalance.UI.MVP;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Models;
using Galdalin.TrialBalance.UI.MVP.IViews;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.TrialBalance.UI.MVP.Presenters
{
	/// <summary>
	/// Handles the presentation logic for a <see cref="LegacyReportColumnsModel"/>.
	/// </summary>
	public class LegacyReportColumnsPresenter : GenericBasePresenter<LegacyReportColumnsModel, ILegacyReportColumnsView>
	{
		/// <summary>
		/// All three arguments go straight to the base presenter; this constructor adds no setup of
		/// its own.
		/// </summary>
		public LegacyReportColumnsPresenter(ICommandContext commandContext, LegacyReportColumnsModel model, ILegacyReportColumnsView view)
			: base(commandContext, model, view)
		{
		} // ctor()

		#region Public Event Handlers
		public void HandleOK()
		{
			// The using block disposes the FunctionTimer when the block exits, whether
			// RefreshModel returns normally or throws.
			using (new FunctionTimer())
			{
				this.RefreshModel();
			}
		}

		#endregion //Public Event Handlers
		#region Public Interface

		public void RefreshView()
		{
		} // RefreshView()

		public void RefreshModel()
		{

		} // RefreshModel()

		#endregion //Public Interface
	} // class LegacyReportColumnsPresenter
} // namespace Galdalin.TrialBalance.UI.MVP.Presenters
