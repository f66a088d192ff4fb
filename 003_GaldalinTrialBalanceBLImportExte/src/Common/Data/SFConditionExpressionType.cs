namespace Galdalin.TrialBalance.BL.ImportExternal.Common.Data
{
  /// <summary>
  /// Condition exhrpession type
  /// </summary>
  internal enum SFConditionExpressionType
  {
    /// <summary>
    /// EQ is 0, so an unset condition compares for equality.
    /// </summary>
    EQ,
    GT,
    LT,
    GE,
    LE,
    NE
  }
}
