/*
 * Lets the user edit a sheet name in a modal dialog and exposes whether it changed and which name
 * to use. The incoming name seeds the model and the presenter fills the view from it. After the
 * dialog closes, the outcome is written to Changed and SheetName.
 */
using Galdalin.TrialBalance.DAL;
using Galdalin.TrialBalance.UI.MVP.IViews;
using Galdalin.TrialBalance.UI.MVP.Presenters;
using Galdalin.TrialBalance.UI.MVP.Views;
using Galdalin.TrialBalance.BL.Models;
using Galdalin.TrialBalance.BL;

namespace Galdalin.TrialBalance.UI.MVP.Orchestrators
{
    public class CustomSheetNameOrchestrator : Orchestrator<CustomSheetNameModel, ICustomSheetNameView, CustomSheetNamePresenter>
    {
        public bool Changed { get; private set; }
        public string SheetName { get; private set; }

        public CustomSheetNameOrchestrator(ICommandContext commandContext)
            : base(commandContext)
        {
        }

        public void Run(string sheetName)
        {
            using (CustomSheetNameView view = new CustomSheetNameView())
            {
                CustomSheetNameModel model = new CustomSheetNameModel { SheetName = sheetName };

                var presenter = new CustomSheetNamePresenter(_commandContext, model, view);
                view.AttachToPresenter(presenter);
                presenter.RefreshView();

                // The compare is ordinal and case-sensitive: "Sheet1" edited to "sheet1" and
                // confirmed with OK counts as a change, while Cancel never does.
                Changed = view.ShowDialog() == System.Windows.Forms.DialogResult.OK &&
                    !string.Equals(sheetName, model.SheetName);
                SheetName = Changed ? model.SheetName : sheetName;
            }
        }
    }
}
