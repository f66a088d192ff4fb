/*
 * Copies the six display options between model and view: RefreshView pushes model values into the
 * dialog's controls, and HandleOk, reached from the view's OK click, pulls them back through
 * RefreshModel.
 */
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Models;
using Galdalin.TrialBalance.UI.MVP.Presenters;

namespace Galdalin.TrialBalance.UI.MVP.TrialBalanceProperties
{
    public class TrialBalancePropertiesPresenter : GenericBasePresenter<TrialBalancePropertiesModel,ITrialBalancePropertiesView>
    {
        public TrialBalancePropertiesPresenter(ICommandContext commandContext, TrialBalancePropertiesModel model, ITrialBalancePropertiesView view) :
            base(commandContext, model, view)
        {
        }

        /// <summary>
        /// Field order matters here: setting HideEmptyAccounts can clear ShowJournalEntries through
        /// the view's handler, so that flag is set after it, and EnableControls runs last.
        /// </summary>
        public void RefreshView()
        {
            View.HideEmptyGroups = Model.HideEmptyGroups;
            View.HideEmptyAccounts = Model.HideEmptyAccounts;
            View.ShowJournalEntries = Model.ShowJournalEntries;
            View.HideHeader = Model.HideHeader;
            View.HideNetIncome = Model.HideNetIncome;
            View.PrintBlackWhite = Model.PrintBlackWhite;
            View.EnableControls(!Model.IsReadOnly);
        }

        /// <summary>
        /// IsReadOnly is never written back; a read-only model disables every option, so the values
        /// copied are the ones RefreshView set.
        /// </summary>
        public void RefreshModel()
        {
            Model.HideEmptyGroups = View.HideEmptyGroups;
            Model.HideEmptyAccounts = View.HideEmptyAccounts;
            Model.ShowJournalEntries = View.ShowJournalEntries;
            Model.HideHeader = View.HideHeader;
            Model.HideNetIncome = View.HideNetIncome;
            Model.PrintBlackWhite = View.PrintBlackWhite;
        }

        public void HandleOk()
        {
            RefreshModel();
        }
    }
}
