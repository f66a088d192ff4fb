namespace Galdalin.TrialBalance.Import.Annotations
{
  /// <summary>
  /// Specifies the condition for contract assertions.
  /// </summary>
  public enum AssertionConditionType
  {
    /// <summary>
    /// Specifies that the assertion holds when the parameter is true.
    /// </summary>
    IS_TRUE = 0,

    /// <summary>
    /// Specifies that the assertion holds when the parameter is false.
    /// </summary>
    IS_FALSE = 1,

    /// <summary>
    /// Specifies that the assertion holds when the parameter is null.
    /// </summary>
    IS_NULL = 2,

    /// <summary>
    /// Specifies that the assertion holds when the parameter is not null.
    /// </summary>
    IS_NOT_NULL = 3,
  }
}
