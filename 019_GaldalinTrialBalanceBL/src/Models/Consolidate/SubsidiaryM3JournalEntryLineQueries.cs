/*
 * Collects all lines of all M3-type journal entries in a subsidiary trial balance into one flat
 * list. The list keeps entry order, and line order within each entry. An empty list comes back
 * when no entry has the M3 type.
 */
using System.Collections.Generic;
using System.Linq;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.DAL;

namespace Galdalin.TrialBalance.BL.Models.Consolidate
{
    public class SubsidiaryM3JournalEntryLineQueries : ISubsidiaryM3JournalEntryLineQueries
    {
        public List<IJournalEntryLineEntity> SubsidiaryM3JournalEntryLines(ITrialBalanceEntity subsidiaryTrialBalance)
        {
            List<IJournalEntryLineEntity> journalEntryLineEntities = new List<IJournalEntryLineEntity>();

            // Entries are matched by comparing the integer id of their type with the M3 enum
            // value.
            foreach (var journalEntryEntity in subsidiaryTrialBalance.JournalEntries.Where(
                    je => je.JournalEntryType.JournalEntryTypeIntId == (int)Galdalin.TrialBalance.Infrastructure.Enums.JournalEntryTypeIntId.M3))
            {
                journalEntryLineEntities.AddRange(journalEntryEntity.Lines);
            }

            return journalEntryLineEntities;
        }
    }
}
