/*
 * Settings for one write-up journal type, keyed by its short id. They choose how the date,
 * reference and account are set, with SpecificDate used for the Specific date choice.
 */
using Galdalin.TrialBalance.BL.Enums;
using System;

namespace Galdalin.TrialBalance.BL.Entities
{
  public interface IWriteUpJournalSettingEntity
  {
    short WriteUpJournalTypeId { get; }

    WriteupOptionsSettings.Date DateSetting { get; }

    DateTime SpecificDate { get; }

    WriteupOptionsSettings.Reference ReferenceSetting { get; }

    WriteupOptionsSettings.Account AccountSetting { get; }

    DateTime LastUpdatedDate { get; }
  }
}
