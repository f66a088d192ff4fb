/*
 * Builds the parts of the general-ledger-create dialog: the view, a presenter wired to a new
 * model, and an orchestrator. The orchestrator gets this factory back so it can build the view and
 * presenter when it runs. Models are scoped to the binder and workpaper guids of the command
 * context passed at construction.
 */
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.BL.Office;

namespace Galdalin.TrialBalance.UI.MVP.LegacyReportGeneralLedgerCreateView
{
	public class LegacyReportGeneralLedgerCreateFactory : ILegacyReportGeneralLedgerCreateFactory
	{
		private readonly ICommandContext _commandContext;

		public LegacyReportGeneralLedgerCreateFactory(ICommandContext commandContext)
		{
			_commandContext = commandContext;
		}

		public ILegacyReportGeneralLedgerCreateView GetView()
		{
			return LegacyReportGeneralLedgerCreateView.CreateInstance();
		}


		public ILegacyReportGeneralLedgerCreatePresenter GetPresenter( ILegacyReportGeneralLedgerCreateView view )
		{
			// Each presenter gets its own new model; no model is shared between calls.
			var model = GetModel();

			var result = new LegacyReportGeneralLedgerCreatePresenter( view, model );

			return result;
		}

		public ILegacyReportGeneralLedgerCreateOrchestrator GetOrchestrator()
		{
			var result = new LegacyReportGeneralLedgerCreateOrchestrator( _commandContext, this );

			return result;
		}

		public ILegacyReportGeneralLedgerCreateModel GetModel()
		{
			var result = new LegacyReportGeneralLedgerCreateModel( _commandContext.BinderGuid, _commandContext.WorkpaperGuid );

			return result;
		}
	}
}
