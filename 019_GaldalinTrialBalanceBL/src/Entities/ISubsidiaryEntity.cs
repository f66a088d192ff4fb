/*
 * Describes one subsidiary that feeds a consolidated trial balance. It gives the subsidiary's
 * workpaper, trial balance, source column and grouping list, its consolidation level and rounding,
 * the column that receives it, how many prior periods to import, and its sequence.
 */
using Galdalin.TrialBalance.BL.Models.Consolidate;
using Galdalin.TrialBalance.Infrastructure;
using System;

namespace Galdalin.TrialBalance.BL.Entities
{
  public interface ISubsidiaryEntity
  {
    AlternateWorkpaperGuid SubsidiaryDocGuid { get; }

    string Abbreviation { get; }

    ITrialBalanceEntity SubsidiaryTrialBalance { get; }

    IColumnEntity SubsidiarySourceColumn { get; }

    IGroupingListEntity SubsidiaryGroupingList { get; }

    ConsolidationLevels ConsolidationLevel { get; }

    short NumberOfPriorPeriodsToImport { get; }

    /// <summary>
    /// This flag is held as a string, not a bool.
    /// </summary>
    string UseNameInThisTrialBalanceFlg { get; }

    short Sequence { get; }

    ConsolidationRoundingOptions RoundToNearestDigit { get; }

    IColumnEntity ConsolidatedColumn { get; }

    DateTime LastUpdatedDtTm { get; }
  }
}
