/*
 * Turns a journal entry entity into display values. The rollforward flags become "Y" or "N" text,
 * a "Y"/"N" marks whether any line carries a link, and each line is wrapped in a
 * JournalEntryLineViewModel.
 */
using Galdalin.TrialBalance.BL.Entities;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Galdalin.TrialBalance.UI.MVP.JournalEntrySummary.ViewModel
{
    public class JournalEntryViewModel
    {
        public readonly Guid JournalEntryGuid;
        public readonly int Number;
        public readonly string Description;
        public readonly string WorkpaperReference;
        public readonly string Recurring;
        public readonly string Reversing;
        public readonly string HasLinks;
        public readonly List<JournalEntryLineViewModel> Lines;

        public JournalEntryViewModel(IJournalEntryEntity journalEntry)
        {
            {
                JournalEntryGuid = journalEntry.JournalEntryGuid;
                Number = journalEntry.JournalEntryNo;
                Description = journalEntry.Description;
                WorkpaperReference = journalEntry.WorkpaperReference;
                // Only the exact string "T" maps to "Y"; anything else, including "t" or null,
                // gives "N".
                Recurring = journalEntry.RecurringOnRollforwardFlg == "T" ? "Y" : "N";
                Reversing = journalEntry.ReversingOnRollforwardFlg == "T" ? "Y" : "N";
                // "Y" when at least one line has a non-blank Link; an entry with no lines gives
                // "N".
                HasLinks = journalEntry.Lines.Any(l => !String.IsNullOrWhiteSpace(l.Link)) ? "Y" : "N";
                // Lines keep the entity's order.
                Lines = journalEntry.Lines.Select(l => new JournalEntryLineViewModel(l)).ToList();
            }
        }
    }
}
