namespace Galdalin.TrialBalance.BL.Enums
{
  /// <summary>
  /// Where a command came from.
  /// </summary>
  public enum CommandOrigin
  {
    Undetermined,
    VbaFacade,
    LegacyComFacade,
    Internal,
    Mock,
  }
}
