/*
 * Immutable id, abbreviation and description for one journal entry type. It can be built from a
 * column entity or directly from the three values, which are stored as given without any checks.
 */
using Galdalin.TrialBalance.BL.Entities;
using System;

namespace Galdalin.TrialBalance.UI.MVP.JournalEntrySummary.ViewModel
{
    public class JournalEntryTypeViewModel
    {
        public readonly Int16 Id;
        public readonly string Abbreviation;
        public readonly string Description;

        public JournalEntryTypeViewModel(IColumnEntity column)
        {
            {
                Id = column.Id;
                Abbreviation = column.Abbreviation;
                Description = column.Description;
            }
        }

        public JournalEntryTypeViewModel(Int16 id, string abbreviation, string description)
        {
            {
                Id = id;
                Abbreviation = abbreviation;
                Description = description;
            }
        }
    }
}
