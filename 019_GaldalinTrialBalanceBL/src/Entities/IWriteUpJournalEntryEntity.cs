/*
 * One write-up journal entry: its journal type, id and character entry number, period type and
 * number, account, description, transaction date, amount, reference, note and entry GUID.
 */
using System;

namespace Galdalin.TrialBalance.BL.Entities
{
  public interface IWriteUpJournalEntryEntity
  {
    IWriteUpJournalTypeEntity JournalType { get; }

    int Id { get; }

    string JournalEntryCharNo { get; }

    short PeriodTypeId { get; }

    short PeriodNumber { get; }

    IAccountEntity Account { get; }

    string Description { get; }

    DateTime TransactionDate { get; }

    /// <summary>
    /// A decimal, so amounts stay exact in base ten.
    /// </summary>
    Decimal Amount { get; }

    string WorkpaperReference { get; }

    string Note { get; }

    Guid JournalEntryGuid { get; }
  }
}
