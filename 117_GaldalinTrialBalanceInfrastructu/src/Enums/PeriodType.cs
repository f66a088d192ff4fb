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
    Monthly,
    // Named by 009 (the year-end adjusted periods of a GaldalinTb XML file) and numbered nowhere in the tree: it takes the
    // next number, 5, which collides with no other.
    YearEndAdjusted
  }
}
