using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.UI.MVP.WriteupJournalEntryDetails
{
    public class WriteupJournalOrchestrator : IWriteupJournalOrchestrator
    {
        private readonly ICommandContext _commandContext;
        private readonly IWriteupJournalFactory _factory;
        private readonly WorkpaperGuid _initialTrialBalanceWorkpaperGuid;

        public WriteupJournalOrchestrator(
            ICommandContext commandContext,
            IWriteupJournalFactory factory,
            WorkpaperGuid initialTrialBalanceWorkpaperGuid)
        {
            _commandContext = commandContext;
            _factory = factory;
            _initialTrialBalanceWorkpaperGuid = initialTrialBalanceWorkpaperGuid;
        }

        /// <summary>
        /// This is true if we need to refresh the views without saving or canceling any edits.  It should not 
        /// be true when we need to reload on save, for example.
        /// </summary>
        public bool NeedsRefresh
        {
            // Backed by a shared global, so every orchestrator and presenter sees the same flag.
            get { return InternalGlobals.NeedsRefresh; }
            set { InternalGlobals.NeedsRefresh = value; }
        }

        /// <summary>
        /// Show the edit journal type list dialog
        /// </summary>
        public void EditJournalTypes(TrialBalanceGuid trialBalanceGuid)
        {
            using (IWriteupJournalTypesView view = _factory.GetJournalTypesView())
            {
                IWriteupJournalTypesPresenter presenter = _factory.GetJournalTypesPresenter(trialBalanceGuid, _initialTrialBalanceWorkpaperGuid);
                view.AttachPresenter(presenter);
                presenter.AttachView(view);
                presenter.RefreshView();
                view.ShowDialog();

                // Read after the dialog closes, so this holds whatever was selected when the user
                // dismissed it, including null.
                DefaultJournalType = presenter.SelectedJournalTypeId;
            }
        }

        /// <summary>
        /// This is the last selected journal type id on the Journal Type list dialog
        /// </summary>
        public int? DefaultJournalType { get; set; }

        /// <summary>
        /// Show the edit journal type options dialog
        /// </summary>
        public void EditJournalTypeOptions(TrialBalanceGuid trialBalanceGuid, int journalTypeId)
        {
            // The options view is built directly rather than from the factory, and the view is
            // handed to the factory for the presenter.
            using (IViews.IWriteupOptionsView view = new Views.WriteupOptionsView())
            {
                Presenters.IWriteupOptionsPresenter presenter =
                    _factory.GetOptionsPresenter(view, trialBalanceGuid, journalTypeId);
                view.AttachPresenter(presenter);
                presenter.RefreshView();
                view.ShowDialog();
            }
        }

        /// <summary>
        /// Run the main window
        /// </summary>
        public void Run()
        {
            // Disposing the shared context here ends it when the main window closes, so dialogs
            // must not outlive Run.
            using (var context = BL.Context.Instance)
            using (var view = new WriteupJournalEntryDetailsView())
            {
                // Cleared before the presenter is created so a flag left from an earlier run
                // cannot trigger a refresh.
                InternalGlobals.NeedsRefresh = false;
                IWriteupJournalEntryDetailsPresenter presenter = _factory.GetJournalEntryDetailsPresenter(_initialTrialBalanceWorkpaperGuid);

                // Both sides are attached before RefreshView so the presenter has a view to fill.
                presenter.AttachView(view);
                view.AttachToPresenter(presenter);
                // Kept off the taskbar because the window is shown modally.
                view.ShowInTaskbar = false;
                presenter.RefreshView();
                view.ShowDialog();
            }
        }
    }
}
