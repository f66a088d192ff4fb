/*
 * Shows the dialog modally inside the state manager for the LegacyReportsGeneralLedgerCreate
 * process and returns the presenter's result. The view, presenter, refresh, modal show and result
 * read follow a fixed order. The view is disposed once the result has been taken.
 */
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.UI.MVP.LegacyReportGeneralLedgerCreateView
{
	public class LegacyReportGeneralLedgerCreateOrchestrator : ILegacyReportGeneralLedgerCreateOrchestrator
	{
		private readonly ICommandContext _commandContext;
		private readonly ILegacyReportGeneralLedgerCreateFactory _factory;

		public LegacyReportGeneralLedgerCreateOrchestrator( ICommandContext commandContext, ILegacyReportGeneralLedgerCreateFactory factory )
		{
			_commandContext = commandContext;
			_factory = factory;
		}

		/// <summary>
		/// Runs the dialog inside the state manager, so the state manager is always called.
		/// </summary>
		public LegacyReportGeneralLedgerCreateResult RunWithStateMgr()
		{
			// If the state manager never invokes the delegate, the caller gets this default: not
			// cancelled, type -1.
			LegacyReportGeneralLedgerCreateResult result = new LegacyReportGeneralLedgerCreateResult();

			BL.TBStateMgr.Run( _commandContext, TBProcess.LegacyReportsGeneralLedgerCreate, () => { result = Run(); } );

			return result;
		}

		private LegacyReportGeneralLedgerCreateResult Run()
		{
			var result = new LegacyReportGeneralLedgerCreateResult();

			using ( var view = _factory.GetView() )
			{
				var presenter = _factory.GetPresenter( view );
				view.AttachPresenter( presenter );

				// Refreshing before ShowDialog fills the view before it opens, because ShowDialog
				// blocks until the dialog closes.
				presenter.RefreshView();

				view.ShowDialog();

				// The result is read while the view is still alive, before the using block
				// disposes it.
				result = presenter.GetResult();
			}

			return result;
		}
	}
}
