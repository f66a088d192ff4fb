/*
 * Declares the journal entry summary window bound to its view model, with refresh methods for the
 * entry type, the entry list and the buttons.
 */
namespace Galdalin.TrialBalance.UI.MVP.JournalEntrySummary
{
    using IViews;
    using ViewModel;

    public interface IJournalEntrySummaryView : IGenericBaseView<JournalEntrySummaryPresenter>
    {
        JournalEntrySummaryViewModel ViewModel { get; set; }

        void RefreshView();
        void Refresh_JournalEntryType();
        void Refresh_JournalEntries();
        void Refresh_Buttons();
    }
}
