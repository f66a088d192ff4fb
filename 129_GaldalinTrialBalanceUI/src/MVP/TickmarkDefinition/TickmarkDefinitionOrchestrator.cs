/*
 * Shows the tickmark definition dialog inside the state manager for the TickmarkDefinition
 * process, rebuilding its collaborators on every run. Run checks the tickmark database, then
 * shares one data object and one file-system wrapper among the query, validation, command and
 * import/export objects. It links presenter and view, refreshes, and shows the view modally. When
 * the dialog closes, Changed copies the presenter's flag.
 */
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Misc;
using Galdalin.TrialBalance.BL.Models.Integration;
using Galdalin.TrialBalance.BL.Tickmarks;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.UI.MVP.TickmarkDefinition
{
    public class TickmarkDefinitionOrchestrator : ITickmarkDefinitionOrchestrator
    {

        private readonly ICommandContext _commandContext;
        public TickmarkDefinitionOrchestrator(ICommandContext commandContext)
        {
            _commandContext = commandContext;
        }

        private bool _Changed;
        public bool Changed
        {
            get
            {
                return _Changed;
            }

            private set
            {
                _Changed = value;
            }
        }

        /// <summary>
        /// bIsExcel is never read; the whole run is passed to TBStateMgr.Run as a delegate.
        /// </summary>
        public void RunWithStateMgr(bool bIsExcel = false)
        {
            TBStateMgr.Run(_commandContext, TBProcess.TickmarkDefinition, () => Run());
        }

        private void Run()
        {
            ITickmarkData objMainData = TickmarkDataFactory.CreateTickmarkData();

            // This check comes before any collaborator or the view is created.
            TickmarkDatabaseValidator.ValidateDatabaseExists(objMainData);

            IWrapFileSystem objFileSystem = new FileSystemWrapper();

            ITickmarkFilsystem tickmarkFilesystem = new TickmarkFileSystem(objFileSystem, TBSettings.GetTickmarkPath());

            ITickmarkQueries tickmarkQueries = new TickmarkQueries(objMainData);

            IValidateTickmarks tickmarkValidator = new TickmarkValidator(tickmarkFilesystem, tickmarkQueries);

            ITickmarkCommands tickmarkCommands = new TickmarkCommands(tickmarkValidator, objMainData);

            IImportAndExportTickmarks tickmarksImportExport = new TickmarkImportAndExport(objMainData, objFileSystem, tickmarkFilesystem);

            ITickmarkDefinitionPresenter presenter = new TickmarkDefinitionPresenter(tickmarkFilesystem, tickmarkQueries, tickmarkValidator, tickmarkCommands, tickmarksImportExport);
            var view = new TickmarkDefinitionView();
            using (view)
            {
                // Both links are made before RefreshView, so the presenter has a view to fill.
                view.AttachPresenter(presenter);
                presenter.AttachView(view);

                presenter.RefreshView();
                view.ShowDialog();

                // Read after ShowDialog returns, so it reflects edits made while the dialog was
                // open.
                Changed = presenter.Changed;
            }
        }
    }
}
