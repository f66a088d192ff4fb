namespace Galdalin.TrialBalance.Infrastructure.Enums
{
  /// <summary>
  /// Used by Import Balance.
  /// </summary>
  public enum AppendOrOverwrite
  {
    /// <summary>
    /// The Append
    /// </summary>
        Append,
        /// <summary>
        /// The Overwrite
        /// </summary>
        Overwrite
  }
}
