namespace Galdalin.TrialBalance.BL.Enums
{
  /// <summary>
  /// Host process the code runs under.
  /// </summary>
  public enum HostProcessType
  {
    Anonymous,
    Excel,
    Word,
    Adobe,
    WM,
    Mock,
    // Alias by which 037's Word command context names its host.
    FromWord = Word,
  }
}
