/*
 * Declares two COM-visible enumerations that give fixed integer codes to trial-balance locations
 * and processes, so COM clients and .NET code can pass them as plain numbers. Each enum carries
 * its own fixed Guid for a stable COM identity.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;

namespace Galdalin.TrialBalance.Facade.LegacyCom.fensaTiaBase {
  /// <summary>
  /// The fixed Guid keeps this enum's COM type identity stable across builds, so registered COM
  /// clients keep resolving it.
  /// </summary>
  [global::System.Runtime.InteropServices.Guid("FB426DFF-7D07-4181-91D4-B8EEB0C280AD")]
  [global::System.Runtime.InteropServices.ComVisible(true)]
  public enum EnumTBLocation {
    /// <summary>
    /// Numbering starts at 1, so default(EnumTBLocation), which is 0, matches no named member.
    /// </summary>
    eBinder = 1,
    eExcel = 2,
    eWord = 3
  }
  [global::System.Runtime.InteropServices.Guid("6FF89BB5-9A8A-49B5-9041-12E4DC8DB2AB")]
  [global::System.Runtime.InteropServices.ComVisible(true)]
  public enum EnumTBProcess {
    /// <summary>
    /// Because eNoProcess is 0, an unset EnumTBProcess field or default(EnumTBProcess) reads as
    /// eNoProcess.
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
    /// <summary>
    /// Codes jump from 33 to 101 here, splitting the workpaper and binder commands (101–122) from
    /// the trial-balance commands (0–33). Existing numbers should stay as they are, since callers
    /// exchange the raw integers.
    /// </summary>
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
    BinderSync = 122
  }
}
