namespace Galdalin.TrialBalance.Infrastructure.Enums
{
  /// <summary>
  /// Data Period Index correspondence to TB_TABLE field PEYEDATE
  /// </summary>
  public enum PeriodType
  {
    /// <summary>
    /// Values are implicit, 0 to 4, so inserting a member renumbers all that follow.
    /// </summary>
    Unknown,
    Annual,
    Semiannual,
    Quarterly,
    Monthly
  }
}
