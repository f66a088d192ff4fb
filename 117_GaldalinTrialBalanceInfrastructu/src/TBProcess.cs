using System.Runtime.InteropServices;
namespace Galdalin.TrialBalance.Infrastructure
{
  /// <summary>
  /// Trial balance process.
  /// </summary>
  [ComVisible(false)]
  public enum TBProcess : int
  {
    /// <summary>
    /// Values up to 33 and from 101 upward form two separate blocks; new entries should not reuse a
    /// gap number another block may claim.
    /// </summary>
    eNoProcess = 0,
    ePasteTBLink = 1,
    eInsertTBLink = 2,
    eDrillDownTBLink = 3,
    eQuickView = 4,
    eOpenWPReference = 5,
    eDateFunction = 6,
    eReplaceTBLinkName = 7,
    ePasteTBImport = 8,
    eTBColumnSetup = 9,
    eAccountGrouping = 10,
    eImportWizard = 11,
    eChartOfAccounts = 12,
    eConsolidateTB = 13,
    eJESummary = 14,
    eAddJE = 15,
    eWriteUpJE = 16,
    eProperties = 17,
    eCreateTBReport = 18,
    eCreateConsolidateReport = 19,
    eCreateWUReport = 20,
    eCreateJEReport = 21,
    eRefresh = 22,
    eFreezeUnfreeze = 23,
    eTickmarkDefinition = 24,
    eTBEditMode = 25,
    eQuickLinkActivate = 26,
    eQuickLinkJump = 27,
    eQuickLinkUpdate = 28,
    eModifyClassification = 29,
    eImportTB = 30,
    eCheckSourceTB = 31,
    ePasteFundsImport = 32,
    eFundsSetup = 33,
    eNewExcelWPFromTemplate = 101,
    eNewExcelWPFromFile = 102,
    eNewTB = 103,
    eNewMillerExcelWP = 104,
    eNewMPExcelWP = 105,
    eOpenExcelWP = 106,
    eOpenTB = 107,
    eCloseBinder = 108,
    ePrintExcelWP = 109,
    ePrintGroup = 110,
    eExit = 111,
    eTakeOverAllWPs = 112,
    eViewInsideExcelWP = 113,
    eViewOutsideExcelWP = 114,
    eCloseExcelWP = 115,
    eCloseAllWPs = 116,
    ePublishExcelWP = 117,
    eLockUnlockExcelWP = 118,
    eDeleteExcelWP = 119,
    eSaveAsTemplateExcelWP = 120,
    eSaveAsTemplateTB = 121,
    /// <summary>
    /// Breaks the e prefix naming but continues the numbering at 122.
    /// </summary>
    BinderSync = 122,
    // Numbered nowhere in the tree: 123 collides with no other member. 019's TBStateMgr runs binder-to-binder sync under it.
    eTBSyncFromBinderToBinder = 123,
    // Alias that 019's TBStateMgr names the idle state by.
    eTBNoProcess = eNoProcess,
    // Aliases by which 129's orchestrators name the paste and source-check processes.
    TbLinkPaste = ePasteTBLink,
    CheckForSourceChanges = eCheckSourceTB,
    // Named by 037's edit mode (the binder sync that loading the engagement tools runs) and numbered nowhere in the tree:
    // 124 collides with no other member.
    EngagementToolsLoad = 124,
    // Alias by which 037's trial balance workbook names the refresh process.
    Refresh = eRefresh,
    // Aliases by which 129's orchestrators name the processes above.
    TBSetupWizard = eImportWizard,
    ActivateQuickLinkUpdates = eQuickLinkActivate,
    tbQuickView = eQuickView,
    TickmarkDefinition = eTickmarkDefinition,
    // Aliases by which 129's legacy report create orchestrator names the report creation, plain or consolidated.
    GenerateLCRSR = eCreateTBReport,
    ConsolidateLCRSR = eCreateConsolidateReport,
    // Named by 129's general ledger report dialog and numbered nowhere in the tree: 125 collides with no other member.
    LegacyReportsGeneralLedgerCreate = 125,
    // Named by 035's and 085's commands and numbered nowhere in the tree: 126 onward collide with no other member.
    EnhancedJeReport = 126,
    EnhancedReport = 127,
    EnhancedReportDetail = 128,
    JournalEntryLinksRefresh = 129,
    ProcessEditWorkpaper = 130,
    RobustDataEntry = 131,
    TBLinkUpdate = 132,
    // Aliases by which 035, 085, 057 and 129 name the processes above.
    AccountGroupings = eAccountGrouping,
    GroupsAccountWorkpaper = eAccountGrouping,
    ChartOfAccounts = eChartOfAccounts,
    Classifications = eModifyClassification,
    ColumnSetup = eTBColumnSetup,
    DrillDown = eDrillDownTBLink,
    Freeze = eFreezeUnfreeze,
    FundsSetup = eFundsSetup,
    ImportPasteFunds = ePasteFundsImport,
    JournalEntrySummary = eJESummary,
    NoProcess = eNoProcess,
    TBProcessNone = eNoProcess,
    tbNone = eNoProcess,
    OpenTbWizard = eImportWizard,
    Excel = eImportWizard,
    PasteTBWizard = ePasteTBImport,
    TBJournal = eAddJE,
    TBWriteupJournal = eWriteUpJE,
    TBLinkMacro = eReplaceTBLinkName,
    TbQuickLinkJumpToWorkpaper = eQuickLinkJump,
    WPInsert = eOpenWPReference,
    paste = ePasteTBLink,
    tbNewTBLink = eInsertTBLink,
    tbNewDateFormat = eDateFunction,
  }
}
