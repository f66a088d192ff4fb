/*
 * Shows a trial balance properties dialog. Six boolean flags are read from workbook values through
 * InteropCDPHelper into the model. If the dialog closes with OK, the same six keys are written
 * back and the workbook is refreshed. The view is created and disposed within one Run call, and
 * nothing is saved unless the user confirms.
 */
using System.Windows.Forms;
using Galdalin.TrialBalance.BL.Models;
using Galdalin.TrialBalance.BL.Office;
using Galdalin.TrialBalance.BL.Office.Reports;
using Galdalin.TrialBalance.UI.MVP.Orchestrators;
using Galdalin.Common.UpgradeHelpers.VB6;
using Microsoft.CSharp;

namespace Galdalin.TrialBalance.UI.MVP.TrialBalanceProperties
{
public class TrialBalancePropertiesOrchestrator : Orchestrator<TrialBalancePropertiesModel, ITrialBalancePropertiesView,  TrialBalancePropertiesPresenter>
{
    public TrialBalancePropertiesOrchestrator(ICommandContextExcel commandContext) : base(commandContext)
    {
    }

    public void Run(ICommandContextExcel commandContext)
    {
        using (var view = new TrialBalancePropertiesView())
        {
        // The workbook's ReadOnly state goes to the model. The last GetCdpAsBool argument differs
        // per flag: only ShowJournalEntries passes true.
        var model = new TrialBalancePropertiesModel(commandContext, commandContext.Workbook.ReadOnly)
        {
            HideEmptyAccounts = InteropCDPHelper.GetCdpAsBool(commandContext.Workbook, "bHideEmptyAccounts", false),
            ShowJournalEntries = InteropCDPHelper.GetCdpAsBool(commandContext.Workbook, "bShowJEDetails", true),
            HideEmptyGroups = InteropCDPHelper.GetCdpAsBool(commandContext.Workbook, "bHideEmptyGroups", false),
            PrintBlackWhite = InteropCDPHelper.GetCdpAsBool(commandContext.Workbook, "bPrintASBlackWhite", false),
            HideHeader = InteropCDPHelper.GetCdpAsBool(commandContext.Workbook, "bHideHeader", false),
            HideNetIncome = InteropCDPHelper.GetCdpAsBool(commandContext.Workbook, "bHideNI", false),
        };
        
        var presenter = new TrialBalancePropertiesPresenter(commandContext, model, view);
        view.AttachToPresenter(presenter);
        presenter.RefreshView();
        // Only OK persists the flags. Any other result leaves the workbook values as they were,
        // and the edited model is discarded with the view.
        if (view.ShowDialog() == DialogResult.OK)
        {
            SaveProperties(commandContext, model);
        }
        }
    }
    /// <summary>
    /// The keys must match the ones read in Run so that each flag round-trips.
    /// </summary>
    private void SaveProperties(ICommandContextExcel commandContext, TrialBalancePropertiesModel model)
    {
        InteropCDPHelper.SetCdp(commandContext.Workbook, "bHideEmptyGroups", model.HideEmptyGroups);
        InteropCDPHelper.SetCdp(commandContext.Workbook, "bHideEmptyAccounts", model.HideEmptyAccounts);
        InteropCDPHelper.SetCdp(commandContext.Workbook, "bShowJEDetails", model.ShowJournalEntries);
        InteropCDPHelper.SetCdp(commandContext.Workbook, "bPrintASBlackWhite", model.PrintBlackWhite);
        InteropCDPHelper.SetCdp(commandContext.Workbook, "bHideHeader", model.HideHeader);
        InteropCDPHelper.SetCdp(commandContext.Workbook, "bHideNI", model.HideNetIncome);
        
        // Both calls come after all six writes, so anything they read from the workbook sees the
        // new values.
        TrialBalanceEditMode.Run(commandContext, false);
        TrialBalanceWorkbook.RunRefresh(commandContext, true);
    }
}
}
