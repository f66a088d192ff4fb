namespace Galdalin.TrialBalance.Infrastructure.Enums
{
  /// <summary>
  /// Values must not change!
  /// <remarks> Freeze/Unfreeze is not TB right in User Right setup, but it is in Workpaper or Master Workpaper</remarks>
  /// </summary>
  public enum UserRightWorkpaper
  {
    /// <summary>
    /// Each value is a single bit, 2^20 and 2^21, so rights can be combined and tested with bitwise
    /// masks.
    /// </summary>
    Freeze = 1048576,
    Unfreeze = 2097152,
    // Aliases by which 019 names the two rights.
    FreezeWorkpaper = Freeze,
    UnfreezeWorkpaper = Unfreeze,
  }
}
