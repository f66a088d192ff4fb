/*
 * Lists the M3 journal entry lines recorded on one subsidiary trial balance.
 */
using System.Collections.Generic;
using Galdalin.TrialBalance.BL.Entities;

namespace Galdalin.TrialBalance.BL.Models.Consolidate
{
    public interface ISubsidiaryM3JournalEntryLineQueries
    {
        List<IJournalEntryLineEntity> SubsidiaryM3JournalEntryLines(ITrialBalanceEntity subsidiaryTrialBalance);
    }
}
