/*
 * Declares a factory for the writeup journal parts. The orchestrator and the entry details
 * presenter are keyed by the initial trial balance workpaper guid. The options model and presenter
 * are keyed by trial balance guid and journal type id, and the presenter also takes an options
 * view that has already been created. The factory also creates views, a journal types presenter
 * and entry queries.
 */
using Galdalin.TrialBalance.BL.Models.WriteupJournal;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.UI.MVP.IViews;
using Galdalin.TrialBalance.UI.MVP.Presenters;

namespace Galdalin.TrialBalance.UI.MVP.WriteupJournalEntryDetails
{
    public interface IWriteupJournalFactory
    {
        IWriteupJournalOrchestrator GetOrchestrator(WorkpaperGuid initialTrialBalanceWorkpaperGuid);

        IWriteupJournalEntryDetailsPresenter GetJournalEntryDetailsPresenter(WorkpaperGuid initialTrialBalanceWorkpaperGuid);
        IWriteupJournalEntryDetailsView GetJournalEntryDetailsView();
        IWriteupJournalTypesPresenter GetJournalTypesPresenter(TrialBalanceGuid trialBalanceGuid, WorkpaperGuid initialTrialBalanceWorkpaperGuid);
        IWriteupJournalTypesView GetJournalTypesView();
        IWriteupOptionsView GetOptionsView();
        IWriteupOptionsPresenter GetOptionsPresenter(IWriteupOptionsView view, TrialBalanceGuid trialBalanceGuid, int journalTypeId);
        IWriteupOptionsModel GetOptionsModel(TrialBalanceGuid trialBalanceGuid, int journalTypeId);
        IWriteupJournalQueries GetEntryQueries();
    }
}
