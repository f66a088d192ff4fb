/*
 * Declares the journal entry details window bound to a JournalEntryDetailsViewModel. Besides
 * RefreshView, it has a Refresh_ method for each part, such as type, number, accounts and lines.
 * Focus methods move the caret to the number, the description or the lines.
 */
namespace Galdalin.TrialBalance.UI.MVP.JournalEntryDetail
{
    using IViews;
    using ViewModel;

    public interface IJournalEntryDetailsView : IGenericBaseView<JournalEntryDetailsPresenter>
    {
        JournalEntryDetailsViewModel ViewModel { get; set; }

        void RefreshView();
  
        void Refresh_JournalEntryType();
        void Refresh_M3Types();
        void Refresh_JournalEntryNumber();
        void Refresh_Description();
        void Refresh_WorkpaperReference();
        void Refresh_Accounts();
        void Refresh_Lines();

        void FocusJeNumberTextBox();
        void FocusJeDescriptionTextBox();
        void FocusJeLines();
    }
}
