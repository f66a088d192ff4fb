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
    FromWord = eWord,
    // Named by 103's legacy report refresh, numbered nowhere in the tree: 23000 collides with no other member.
    QVR = 23000,
    // Named by 057's legacy COM facades (the import wizard and funds called from outside Office; a workpaper as such) and
    // numbered nowhere in the tree: 5 and 6 collide with no other member.
    eExternal = 5,
    Workpaper = 6,
    // Aliases by which 057 (EnumConverter's fallback, the Excel VBA facade's TB form workbook) and 129's TB link insert
    // pane (the Excel or Word document it is hosted in) name the locations above.
    Unknown = eUnknown,
    TBFormWB = eExcel,
    ExternalDocument = eExcel,
    WordDocument = eWord,
  }
}
