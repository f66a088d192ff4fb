/*
 * Holds a short id and a description for a journal entry type. They are taken either from a column
 * entity or given directly, and only the constructors assign them.
 */
using Galdalin.TrialBalance.BL.Entities;

namespace Galdalin.TrialBalance.UI.MVP.JournalEntryDetail.ViewModel
{
    public class JournalEntryTypeViewModel
    {
        public JournalEntryTypeViewModel(IColumnEntity column)
        {
            Id = column.Id;
            Description = column.Description;
        }

        public JournalEntryTypeViewModel(short id, string description)
        {
            Id = id;
            Description = description;
        }

        public short Id { get; private set; }

        public string Description { get; private set; }
    }
}
