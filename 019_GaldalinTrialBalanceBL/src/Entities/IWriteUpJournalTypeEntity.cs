/*
 * A write-up journal type: its short id, abbreviation and name, its default transaction date, a
 * reference number, and flags for reusing the previous date, account number and account
 * description.
 */
using System;

namespace Galdalin.TrialBalance.BL.Entities
{
  public interface IWriteUpJournalTypeEntity
  {
    short Id { get; }

    string Abbreviation { get; }

    string Name { get; }

    bool UsedPreviousDateAsDefaultFlag { get; }

    DateTime DefaultTransactionDate { get; }

    int ReferenceNumber { get; }

    bool RepeatPreviousAccountNumberFlag { get; }

    bool RepeatPreviousAccountDescriptionFlag { get; }
  }
}
