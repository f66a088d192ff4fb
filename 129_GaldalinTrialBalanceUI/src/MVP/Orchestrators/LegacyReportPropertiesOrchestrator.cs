/*
 * Builds the legacy report properties dialog with its own model and presenter, then feeds it the
 * binder GUID and whether the workpaper is a consolidated trial balance report. Form_Load runs
 * before the dialog is shown. If the column collection is still null after loading, the
 * MID_BADREPORTDEF message is shown and the form closes without appearing. Otherwise the dialog
 * runs modally.
 */
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Models;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.Infrastructure.Enums;
using Galdalin.TrialBalance.UI.MVP.IViews;
using Galdalin.TrialBalance.UI.MVP.Presenters;
using Galdalin.TrialBalance.UI.MVP.Views;

namespace Galdalin.TrialBalance.UI.MVP.Orchestrators;

public class LegacyReportPropertiesOrchestrator :
    Orchestrator<LegacyReportPropertiesModel, ILegacyReportPropertiesView, LegacyReportPropertiesPresenter>
{
    #region Constructors

    [Trace]
    public LegacyReportPropertiesOrchestrator(ICommandContext commandContext) : base(commandContext)
    {
    }
    #endregion
        
    #region Public Methods

    [Trace]
    public void Run(string binderGuid, WorkpaperType wpType)
    {
        using var view = new LegacyReportPropertiesView();

        var model = new LegacyReportPropertiesModel();
        var presenter = new LegacyReportPropertiesPresenter(_commandContext, model, view);
        view.AttachToPresenter(presenter);
        view.SetInputParameter(binderGuid);
        // Both calls get the same comparison: only WorkpaperType.TBConsolidateReport gives true.
        view.SetConsolidateTBReport(wpType == WorkpaperType.TBConsolidateReport);

        view.Form_Load();

        // The flag is applied again after Form_Load, so a value changed during loading is replaced
        // by the one derived from wpType.
        view.SetConsolidateTBReport(wpType == WorkpaperType.TBConsolidateReport);

        // The dialog is shown only if loading filled _oColumnCollection.
        if (view._oColumnCollection == null)
        {
            ErrorHandler.DisplayMessageBox(MessageId.MID_BADREPORTDEF);
            view.Close();
        }
        else
            view.ShowDialog();
    }
    #endregion
}
