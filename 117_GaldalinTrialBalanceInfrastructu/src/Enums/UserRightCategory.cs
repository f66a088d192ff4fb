namespace Galdalin.TrialBalance.Infrastructure.Enums
{
  /// <summary>
  /// Values must not change!
  /// </summary>
  public enum UserRightCategory
  {
    /// <summary>
    /// Only the workpaper category is listed; its value is a stored code.
    /// </summary>
    Workpaper = 4,
  }
}
