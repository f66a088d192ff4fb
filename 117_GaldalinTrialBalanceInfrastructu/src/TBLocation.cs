namespace Galdalin.TrialBalance.Infrastructure
{
  /// <summary>
  /// Location where a trial balance action takes place.
  /// </summary>
  public enum TBLocation : int
  {
    /// <summary>
    /// Zero is the default for an uninitialised field, so eUnknown is what an unset location reads
    /// as.
    /// </summary>
    eUnknown = 0,
    eBinder = 1,
    eExcel = 2,
    eWord = 3
  }
}
