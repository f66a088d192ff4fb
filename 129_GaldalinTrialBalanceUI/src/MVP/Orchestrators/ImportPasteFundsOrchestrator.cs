/*
 * Runs the import-or-paste funds dialog for the current binder and returns the trial balance
 * identifier the view reports on success, or an empty one otherwise.
 */
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Models;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.UI.MVP.IViews;
using Galdalin.TrialBalance.UI.MVP.Presenters;
using Galdalin.TrialBalance.UI.MVP.Views;

namespace Galdalin.TrialBalance.UI.MVP.Orchestrators
{
    public class ImportPasteFundsOrchestrator : Orchestrator<ImportPasteFundsModel, IImportPasteFundsView, ImportPasteFundsPresenter>
    {
        public ImportPasteFundsOrchestrator(ICommandContext commandContext)
            : base(commandContext)
        {
        }

        public WorkpaperGuid Run()
        {
            WorkpaperGuid newTBGuid;
            // This empty value is returned unchanged when the binder check fails, so callers can
            // test for it.
            newTBGuid = (WorkpaperGuid)string.Empty;

            InternalGlobals.NeedsRefresh = false;
            using (ImportPasteFundsView view = new ImportPasteFundsView())
            {
                IImportPasteFundsView theView = view;
                var model = new ImportPasteFundsModel();
                var presenter = new ImportPasteFundsPresenter(_commandContext, model, theView);
                view.AttachToPresenter(presenter);

                // The dialog is shown only when the view accepts the binder id; a false return
                // skips it entirely.
                if (view.SetRequiredBinderGuid(_commandContext.BinderGuid))
                {
                    view.ShowDialog();
                    newTBGuid = view.SuccessTrialBalanceGuid;
                } 
            }

            return(newTBGuid);
        }
    }
}
