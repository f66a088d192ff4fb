/*
 * Declares a journal entry: guid, period type and number, entry type and number, transaction date,
 * description, workpaper reference, rollforward flags held as strings, note, last update time,
 * owning trial balance and lines. The entry and its lines change together through a
 * JournalEntryWithLinesUpdateRequest.
 */
using System;
using System.Collections.Generic;
using Galdalin.TrialBalance.BL.Requests;

namespace Galdalin.TrialBalance.BL.Entities
{
    public interface IJournalEntryEntity
    {
        Guid JournalEntryGuid { get; }
        short PeriodTypeIntId { get; }
        short PeriodIntNo { get; }
        IJournalEntryTypeEntity JournalEntryType { get; }
        int JournalEntryNo { get; }
        DateTime TranDate { get; }
        string Description { get; }
        string WorkpaperReference { get; }
        string RecurringOnRollforwardFlg { get; }
        string ReversingOnRollforwardFlg { get; }
        string EmptyRecurringOnRollForwardFlg { get; }
        string Note { get; }
        DateTime LastUpdatedDtTm { get; }
        ITrialBalanceEntity TrialBalance { get; }
        IEnumerable<IJournalEntryLineEntity> Lines { get; }
        void Handle(JournalEntryWithLinesUpdateRequest request);
    }
}
