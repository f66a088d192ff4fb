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
    eWord = 3,
    // Not numbered anywhere in the tree: 4 collides with no other member. The command contexts of 019 default to it.
    MDC = 4,
    // Aliases that 019's TBStateMgr names the state-file locations by; the COM facade's locations reach it by the
    // names eBinder/eExcel/eWord (EnumConverter converts by name), so they share those numbers.
    eTBBinder = eBinder,
    eTBExcel = eExcel,
    eTBWord = eWord,
    // Alias by which 129's source-check orchestrator names the binder location.
    ClientBinder = eBinder,
    // Aliases by which 037's command contexts and trial balance workbook name the Office locations.
    Excel = eExcel,
    ExcelUS = eExcel,
    FromWord = eWord
  }
}
