namespace Galdalin.TrialBalance.BL.ImportExternal.Common.Data
{
  /// <summary>
  /// Field selection during value fetching
  /// </summary>
  internal enum SFType
  {
    /// <summary>
    /// AND is 0, so an unset selection combines conditions with AND.
    /// </summary>
    AND,
    OR
  }
}
