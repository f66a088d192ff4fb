// The write-up report dialog's orchestrator and the factory half that builds its Excel side: their source is not in
// the tree. The orchestrator shows the dialog its factory builds, under the state manager's write-up report process;
// the factory makes one Excel report writer from its own queries, sheets, file system and error handler.
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Office;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.LegacyReports.Reports.LegacyWriteupCreate;

namespace Galdalin.TrialBalance.UI.MVP.LegacyReportWriteupCreate
{
    public class LegacyReportWriteupCreateOrchestrator : ILegacyReportWriteupCreateOrchestrator
    {
        private readonly ICommandContext _commandContext;
        private readonly ILegacyReportWriteupCreateFactory _factory;

        public LegacyReportWriteupCreateOrchestrator(ICommandContext commandContext, ILegacyReportWriteupCreateFactory factory)
        {
            _commandContext = commandContext;
            _factory = factory;
        }

        public void RunWithStateMgr()
        {
            TBStateMgr.Run(_commandContext, TBProcess.eCreateWUReport, Run);
        }

        private void Run()
        {
            using (var view = _factory.CreateView())
            {
                var presenter = _factory.CreatePresenter();
                view.Attach(presenter);
                presenter.Attach(view);
                presenter.Refresh();
                view.ShowDialog();
            }
        }
    }

    public partial class LegacyReportWriteupCreateFactory
    {
        /// <summary>The Excel side of the reports, made once and shared by the presenter and the command.</summary>
        public ILegacyReportWriteupCreateExcel CreateExcel()
        {
            return _createExcel ?? (_createExcel = new LegacyReportWriteupCreateExcel(CreateLegacyWriteupSheet, _commandContext.Binder, CreateQueries(),
                ((ICommandContextExcel)_commandContext).ExcelApp, CreateLegacyJournalEntrySheet(), CreateFileSystem(), CreateErrorHandler()));
        }
    }
}
