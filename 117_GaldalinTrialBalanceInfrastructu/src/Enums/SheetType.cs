namespace Galdalin.TrialBalance.Infrastructure.Enums
{
  /// <summary>
  /// Sheet type code must not change!<br/>
  /// but will resolve mapping problems from table to constant
  /// </summary>
  public enum SheetType
  {
    /// <summary>
    /// Undefined is 0, so a default field reads as Undefined. Values are stored codes mapped from a
    /// table, so new sheets take the next number.
    /// </summary>
    Undefined = 0,
    TBAccountDetailSheet = 1,
    TBGroupSheet = 2,
    TBSubgroupSheet = 3,
    TBLeadSheet = 4,
    UnclassifiedSummarySheet = 5,
    UnclassifiedDetailSheet = 6,
    UnclassifiedSubgroupSheet = 7,
    JournalEntryReportSheet = 8,
    WriteupReportSheet = 9,
    WriteupCurrentSheet = 10,
    WriteupYtdSheet = 11,
    ClassifiedSummarySheet = 12,
    ClassifiedSubgroupSheet = 13,
    ClassifiedDetailSheet = 14
  }
}
