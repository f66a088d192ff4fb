/*
 * Checks a binder's trial balances for changes in the sources they were imported from.
 * RunWithStateMgr runs the private Run inside TBStateMgr, keyed by the command context's binder
 * GUID, the client-binder location and the check-for-source-changes process. Run takes the
 * binder's non-trashed trial balances and keeps those the diff checker reports as previously
 * imported, verifying each kept one's document-property GUIDs. It then turns them into view
 * models. With no candidates it shows a message box and stops. With exactly one it hands that
 * workpaper straight to the presenter; with more it wires a modal selection view and the presenter
 * together and shows the dialog.
 */
using System.Linq;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.ImportEngagementTb;
using Galdalin.TrialBalance.BL.Office.ImportEngagementTb;
using Galdalin.TrialBalance.Infrastructure;
using PostSharp.Patterns.Diagnostics;

namespace Galdalin.TrialBalance.UI.MVP.ImportEngagement
{
    public class ImportSourceTbChangesOrchestrator : IImportSourceTbChangesOrchestrator
    {
        private readonly IImportEngagementBLFactory _blFactory;
        private readonly IImportEngagementBLOfficeFactory _blOfficeFactory;
        private readonly ICommandContext _commandContext;
        private readonly IImportEngagementUIFactory _uifactory;

        [Log(AttributeExclude = true)]
        public ImportSourceTbChangesOrchestrator(IImportEngagementUIFactory uifactory, IImportEngagementBLFactory blFactory,
            IImportEngagementBLOfficeFactory blOfficeFactory, ICommandContext commandContext)
        {
            _uifactory = uifactory;
            _blFactory = blFactory;
            _blOfficeFactory = blOfficeFactory;
            _commandContext = commandContext;
        }

        public void RunWithStateMgr()
        {
            TBStateMgr.Run(
                _commandContext.BinderGuid,
                TBLocation.ClientBinder,
                TBProcess.CheckForSourceChanges,
                () => Run());
        }

        private void Run()
        {
            var queries = _blFactory.GetQueries();
            var customDocumentProperties = _blOfficeFactory.GetCustomDocumentProperties();
            var checker = _blFactory.GetDiffChecker();
            var uiTranslator = _uifactory.GetTranslator();
            var errorHandler = _blFactory.GetErrorHandler();
            // The presenter is created before the branch is known, because both the
            // single-candidate path and the dialog path use it.
            var presenter = _uifactory.GetSourceChangesPresenter(_commandContext.BinderGuid);

            // Trashed trial balances are dropped first, so a binder holding only trashed ones gets
            // the "no trial balances" message rather than the "not previously imported" one.
            var trialBalances = queries
                .AllTrialBalances(_commandContext.BinderGuid)
                .Where(tb => !tb.IsTrash)
                .ToList();

            // no tb's in the binder
            if (!trialBalances.Any())
            {
                errorHandler.DisplayMessageBox(MessageId.NoTrialBalancesInBinder);
                return;
            }

            // The filter has a side effect: VerifyGuids is called only for trial balances that
            // were previously imported, and only when ToList forces the query to run.
            var tBsCandidateForSourceUpdating = trialBalances
                .Where(tb =>
                {
                    var documentProperties = customDocumentProperties.GetProperties(tb.BinderGuid, tb.WorkpaperGuid);
                    var hasImported = checker.HasPreviouslyImported(tb.BinderGuid, tb.TrialBalanceGuid, documentProperties);
                    if (hasImported)
                    {
                        customDocumentProperties.VerifyGuids(documentProperties);
                    }

                    return hasImported;
                })
                .Select(tb => uiTranslator.ToViewModel(tb))
                .ToList();

            // no tb's have sources selected and import in have already previously been imported into
            if (!tBsCandidateForSourceUpdating.Any())
            {
                errorHandler.DisplayMessageBox(MessageId.NoTrialBalancesPreviouslyImported);
                return;
            }

            // if there's only 1 tb, no point in displaying the UI so hop over to the presenter directly
            if (tBsCandidateForSourceUpdating.Count == 1)
            {
                // The candidate's workpaper GUID tells the presenter which trial balance to check,
                // so the selection dialog is skipped.
                presenter.CheckForChanges(_commandContext.BinderGuid, tBsCandidateForSourceUpdating[0].WorkpaperGuid);
                return;
            }

            // The view and presenter are attached to each other before RefreshView, so the
            // presenter has a view to fill. The using block disposes the form once the modal
            // dialog returns.
            using (var view = _uifactory.GetSourceChangesView())
            {
                view.Attach(presenter);
                presenter.Attach(view);

                presenter.RefreshView();
                
                view.ShowDialog();
            }
        }
    }
}
