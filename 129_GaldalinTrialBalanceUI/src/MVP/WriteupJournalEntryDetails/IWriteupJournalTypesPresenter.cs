/*
 * Declares the journal types presenter. It validates a type, its abbreviation and its description,
 * reacts to edits, saves or deletes the type, tracks a nullable selected id and handles closing.
 */
using Galdalin.TrialBalance.BL.Models;

namespace Galdalin.TrialBalance.UI.MVP.WriteupJournalEntryDetails
{
    public interface IWriteupJournalTypesPresenter
    {
        void RefreshView();

        ValidationResult ValidateJournalType();

        ValidationResult ValidateAbbreviation(string value);

        ValidationResult ValidateDescription(string value);

        void CurrentAbbreviationChanged();

        void CurrentNameChanged();

        void DeleteWriteupJournalType();

        int? SelectedJournalTypeId { get; set; }

        void AttachView(IWriteupJournalTypesView view);
        void SaveWriteupJournalType();
        bool IsRowEmpty();
        void Closing();
    }
}
