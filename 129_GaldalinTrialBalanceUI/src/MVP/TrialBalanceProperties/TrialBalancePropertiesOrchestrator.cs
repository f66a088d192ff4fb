/*
 * Shows the trial balance properties dialog modally and saves its choices as six boolean workbook
 * custom document properties. Run loads those keys into a model, passing true as the second
 * argument only for the journal entry details key and false for the rest. It then wires the
 * presenter and view around that model. Only an OK dialog result calls SaveProperties, which
 * writes the model back, runs edit mode with false and refreshes the workbook.
 */
using System.Windows.Forms;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Models;
using Galdalin.TrialBalance.BL.Office;
using Galdalin.TrialBalance.BL.Office.Reports;
using Galdalin.TrialBalance.UI.MVP.Orchestrators;

namespace Galdalin.TrialBalance.UI.MVP.TrialBalanceProperties
{
    /// <summary>
    /// TB Properties Orchestrator (UI)
    /// </summary>
    public class TrialBalancePropertiesOrchestrator : Orchestrator<TrialBalancePropertiesModel, ITrialBalancePropertiesView, TrialBalancePropertiesPresenter>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TrialBalancePropertiesOrchestrator" /> class.
        /// </summary>
        /// <param name="commandContext">The command context.</param>
        public TrialBalancePropertiesOrchestrator(ICommandContextExcel commandContext)
            : base(commandContext)
        {
        }

        /// <summary>
        /// Runs the orchestrator.
        /// </summary>
        /// <param name="commandContext">The command context.</param>
        public void Run(ICommandContextExcel commandContext)
        {
            // The using block disposes the view after ShowDialog returns, whether the user chose
            // OK, cancelled, or an exception was thrown.
            using (TrialBalancePropertiesView view = new TrialBalancePropertiesView())
            {
                // These key strings must match the ones in SaveProperties; renaming a key in only
                // one place would read one key and write another.
                var model = new TrialBalancePropertiesModel(commandContext, commandContext.Workbook.ReadOnly)
                {
                    HideEmptyAccounts = commandContext.Workbook.GetCdpAsBool("bHideEmptyAccounts", false),
                    ShowJournalEntries = commandContext.Workbook.GetCdpAsBool("bShowJEDetails", true),
                    HideEmptyGroups = commandContext.Workbook.GetCdpAsBool("bHideEmptyGroups", false),
                    PrintBlackWhite = commandContext.Workbook.GetCdpAsBool("bPrintASBlackWhite", false),
                    HideHeader = commandContext.Workbook.GetCdpAsBool("bHideHeader", false),
                    HideNetIncome = commandContext.Workbook.GetCdpAsBool("bHideNI", false)
                };

                TrialBalancePropertiesPresenter presenter = new TrialBalancePropertiesPresenter(commandContext, model, view);
                view.AttachToPresenter(presenter);
                presenter.RefreshView();
                // The presenter and SaveProperties share the same model instance, so edits made
                // through the dialog reach the workbook through that model.
                if (view.ShowDialog() == DialogResult.OK)
                {
                    SaveProperties(commandContext, model);
                }
            }
        }

        private void SaveProperties(ICommandContextExcel commandContext, TrialBalancePropertiesModel model)
        {
            commandContext.Workbook.SetCdp("bHideEmptyGroups", model.HideEmptyGroups);
            commandContext.Workbook.SetCdp("bHideEmptyAccounts", model.HideEmptyAccounts);
            commandContext.Workbook.SetCdp("bShowJEDetails", model.ShowJournalEntries);
            commandContext.Workbook.SetCdp("bPrintASBlackWhite", model.PrintBlackWhite);
            commandContext.Workbook.SetCdp("bHideHeader", model.HideHeader);
            commandContext.Workbook.SetCdp("bHideNI", model.HideNetIncome);

            // The properties are written before the refresh call, so the refresh runs after the
            // workbook already holds the new values.
            TrialBalanceEditMode.Run(commandContext, false);
            TrialBalanceWorkbook.RunRefresh(commandContext, true);
        }

    }
}
