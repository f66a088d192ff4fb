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
  }
}
