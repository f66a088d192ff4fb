// LegacyReportCreateOrchestrator.Run: the report work that RunWithStateMgr (src/MVP/Orchestrators) wraps in the state
// manager, declared nowhere in the tree. Written on the pattern of the neighbouring LegacyReportPropertiesOrchestrator.Run:
// the globals of 103's legacy reports are set for the Excel application and the binder first (the dialog's load reads
// them), then the dialog is made, joined to its presenter, given the binder, the grouping list to preselect and the
// consolidate flag, loaded and shown; its OK handler builds the report.
using Microsoft.Office.Interop.Excel;
using Galdalin.TrialBalance.BL.Models;
using Galdalin.TrialBalance.LegacyReports;
using Galdalin.TrialBalance.UI.MVP.Presenters;
using Galdalin.TrialBalance.UI.MVP.Views;

namespace Galdalin.TrialBalance.UI.MVP.Orchestrators
{
    public partial class LegacyReportCreateOrchestrator
    {
        public void Run(_Application myApp, int iGroupingListID, bool bIsConsolidate)
        {
            LegacyReportsStaticFunctions.SetGlobalVariables(myApp, _commandContext.BinderGuid, _commandContext.WorkpaperGuid);

            using var view = new LegacyReportCreateView();
            var model = new LegacyReportCreateModel();
            var presenter = new LegacyReportCreatePresenter(_commandContext, model, view);
            view.AttachToPresenter(presenter);
            view.SetInputParameter((string)_commandContext.BinderGuid);
            view.SetGroupingListID(iGroupingListID);
            view.SetConOrTBReport(bIsConsolidate);
            view.Form_Load();
            view.ShowDialog();
        }
    }
}
