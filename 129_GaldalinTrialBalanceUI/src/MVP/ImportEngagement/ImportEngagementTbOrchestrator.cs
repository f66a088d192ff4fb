using Microsoft.VisualBasic;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.BL.Office;
using Galdalin.TrialBalance.Infrastructure;
using PostSharp.Patterns.Diagnostics;
using PostSharp.Extensibility;

namespace Galdalin.TrialBalance.UI.MVP.ImportEngagement
{
	/// <summary>
	/// Orchestrates the flow
	/// </summary>
	public partial class ImportEngagementTbOrchestrator : IImportEngagementTbOrchestrator
	{
		/// <summary>
		/// The factory
		/// </summary>
		readonly IImportEngagementUIFactory _factory;
		/// <summary>
		/// Initializes a new instance of the <see cref="ImportEngagementTbOrchestrator"/> class.
		/// </summary>
		/// <param name="commandContext">The command context.</param>
		/// <param name="factory">The factory.</param>
		[Log(AttributeTargetMemberAttributes = MulticastAttributes.Public)]
		public ImportEngagementTbOrchestrator(ICommandContextExcel commandContext, IImportEngagementUIFactory factory)
		{
			_commandContext = commandContext;
			_factory = factory;
		}

		/// <summary>
		/// Runs with state mgr.
		/// </summary>
		public void RunWithStateMgr()
		{
			// Run is passed as the step so the whole import executes under the TBSetupWizard
			// process state.
			TBStateMgr.Run(_commandContext, TBProcess.TBSetupWizard, Run);
		}

		[Log(AttributeExclude = true)]
		bool _importOk;

		/// <summary>
		/// Gets a value indicating whether [import ok].
		/// </summary>
		/// <value>
		/// <c>true</c> if [import ok]; otherwise, <c>false</c>.
		/// </value>
		public bool ImportOk
		{
			get { return _importOk; }
			private set { _importOk = value; }
		}

		/// <summary>
		/// Runs this instance.
		/// </summary>
		void Run()
		{
			// Reset first so a run that stops at the trial-balance check, or throws, never leaves
			// the result of an earlier run in ImportOk.
			ImportOk = false;

			// Only a non-consolidated trial balance outside the trash and not in conflict counts;
			// without one the dialog is never shown.
			if (!_commandContext.Binder.HasNonConsolidatedTrialBalanceNotInTrashOrConflict())
			{
				ErrorHandler.DisplayMessageBox(MessageId.NoTrialBalanceImported, MsgBoxStyle.Critical, string.Empty, string.Empty);
				return;
			}

			using (var view = _factory.GetImportView())
			using (var presenter = _factory.GetImportEngagementPresenter())
			{
				// View and presenter are wired to each other before Refresh so the presenter can
				// fill the view it will show.
				view.Attach(presenter);
				presenter.Attach(view);
				presenter.Refresh(_commandContext.BinderGuid, _commandContext.WorkpaperGuid, _commandContext.ExcelApp);
				view.ShowDialog();
				// Read after the modal dialog closes and before the using blocks dispose the
				// presenter.
				ImportOk = presenter.ImportOk;
			}
		}
	}
}
