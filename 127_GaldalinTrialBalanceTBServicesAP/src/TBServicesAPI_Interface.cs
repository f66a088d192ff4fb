/*
 * Defines the COM contract for the trial-balance services: a status enum and the interface that
 * TBServicesAPI implements as its default COM interface. The fixed GUIDs identify both types to
 * COM clients. Almost every member returns a TBStatus and reports text through an out string.
 */
using System.Runtime.InteropServices;

namespace Galdalin.TrialBalance.TBServicesAPILib
{
    /// <summary>
    /// Backed by int with explicit values, so COM clients see these numbers; changing one changes
    /// what existing callers receive.
    /// </summary>
    [GuidAttribute("CE135CAD-58DD-464e-B77A-D4246571DAC0")]
    public enum TBStatus : int
    {
        Success = 0,
        Error = 1,
        /// <summary>
        /// Values 2 to 4 are produced only by the ExcelStatus mapping in CleanUpOpenExcelWorkbook;
        /// the other operations return only 0 or 1.
        /// </summary>
        ReturnWP = 2,
        SignoffReduceStylesCancel = 3,
        ReduceStyles = 4
    }

    /// <summary>
    /// For a COM-exposed interface the member order sets the method layout clients bind to, so
    /// adding or reordering members changes that layout.
    /// </summary>
    [GuidAttribute("2D6ED289-2040-49f4-A38C-ECC925A0641B")]
    public interface IGaldalinTBServicesAPI
    {
        TBStatus CreateTrialBalanceFromTemplateMDB(string strGlobalTBGuid, string strTemplateName, string TemplatePath, string strTargetLocation, out string strTBStatusMsg);
        TBStatus DeleteTrialBalance(string strGlobalTBGuid, string strTargetLocation,bool bLocalFileRoom, out string strTBStatusMsg);
        TBStatus SaveTrialBalanceAsTemplate(string strGlobalTBGuid, string strTemplateName, string strTemplatePath, bool bConsolidated, 
                                            bool bSaveJE, bool bClearAccountData, string strLocation, out string strTBStatusMsg);
        TBStatus CopyTBFromTB(string strSourceTBGuid, string strNewTBGuid, string strLocation, out string strTBStatusMsg);
        TBStatus CreateTrialBalanceFromTemplate(string strGlobalTBGuid, string strTemplatePathFile, string strTargetLocation, out string strTBStatusMsg);
        /// <summary>
        /// Parameter names here differ from the implementation's; COM matches arguments by
        /// position, so only the order and types must agree.
        /// </summary>
        TBStatus CreateTrialBalanceFromMDB(string strGlobalTBGuid, string strMDBName, string strMDBPath, string strTargetLocation,bool bLocalFileRoom, out string strTBStatusMsg);
        TBStatus ConvertAccountGroupingTemplateMDB(string strMDBFile, string strMDBPath, string strDBModelPath, string sqlComputerName, int iGroupingListUID, out string strTBStatusMsg);
        TBStatus ConvertTrialBalanceTemplateMDB(string strTBName, string strTBPath, string strTargetLocation, out string strTBStatusMsg);
        TBStatus ConvertFullTrialBalanceMDB(string strTBName, string strTBPath, string strTargetLocation, out string strTBStatusMsg);
        TBStatus CreateFullTrialBalanceFromFile(string strGlobalTBGuid, string strTBPathFile, string strTargetLocation, out string strTBStatusMsg);
        TBStatus SaveFullTrialBalance(string strGlobalTBGuid, string strFileName, string strFilePath, bool bClearAccounts, string strLocation, out string strTBStatusMsg);
        TBStatus RollForwardTrialBalance(string strSourceTBGuid, string strNewTBGuid, string strJESettingXML, string strLocation, out string strTBStatusMsg);
        TBStatus RollForwardWUTrialBalance(string strSourceTBGuid, string strNewTBGuid, string strJESettingXML, bool bYearEnd, int nColID,
                                           int nAccGroupID, int nRetainedEarningsID, string strLocation, out string strTBStatusMsg);
        /// <summary>
        /// The only member without a message out parameter, so its failures carry no text.
        /// </summary>
        TBStatus CleanUpOpenExcelWorkbook(string sExcelFileName, bool bWPClosing, bool bSignoffReviewer);
        TBStatus ValidateTBDatabaseVersions(string ServerLocation, bool ValidateCentralDatabases, out bool IsDatabaseVersionValide, out string strTBStatusMsg);
    }
}
