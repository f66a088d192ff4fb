/*
 * Copies one journal entry line entity into fields for the summary view. The entry type is
 * resolved from the line's own value and the account default.
 */
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.BL.Enums;

namespace Galdalin.TrialBalance.UI.MVP.JournalEntrySummary.ViewModel
{
    public class JournalEntryLineViewModel
    {
        public readonly int Id;
        public readonly int AccountId;
        public readonly decimal Credit;
        public readonly decimal Debit;
        /// <summary>
        /// Unlike the other fields it is not readonly and can be changed after construction.
        /// </summary>
        public M3Type M3Type;
        public readonly string Link;

        public JournalEntryLineViewModel(IJournalEntryLineEntity journalEntryLine)
        {
            {
                Id = journalEntryLine.JournalEntryLineId;
                // Reads through Account, so the entity's account must be non-null.
                AccountId = journalEntryLine.Account.AccountIntId;
                Credit = journalEntryLine.Credit;
                Debit = journalEntryLine.Debit;
                M3Type = GetM3Type(journalEntryLine);
                Link = journalEntryLine.Link;
            }
        }


        /// <summary>
        /// If the account default is Unknown, the result is Unknown whatever the line holds.
        /// Otherwise a line value of Unknown falls back to the account default, and any other line
        /// value is kept. So default X with line Unknown gives X, and default Unknown with line X
        /// gives Unknown.
        /// </summary>
        private M3Type GetM3Type(IJournalEntryLineEntity journalEntryLine)
        {
            var m3Type = (M3Type)(journalEntryLine.Account.DefaultM3Type == M3Type.Unknown ? (int)M3Type.Unknown
                                        : journalEntryLine.M3Type == (int)M3Type.Unknown ?
                                                                    (int)journalEntryLine.Account.DefaultM3Type
                                                                    : journalEntryLine.M3Type);
            
            return m3Type;
        }
    }
}
