/*
 * Refreshes a legacy trial balance report worksheet in Excel. RunRefreshWithStateMgr is the entry
 * point. It prepares workbook settings and stamps the trial balance's last update time. It then
 * either hands the refresh to an enhanced report engine through reflection, or runs
 * RunRefreshCenter under TBStateMgr. RunRefreshCenter suspends Excel's UI and calculation state,
 * and fills LegacyReportsGlobalVariables with the binder, the trial balance and a database
 * connection. The legacy report classes it then dispatches to are handed only the Excel
 * application and file paths, with these globals as shared state. The dispatch depends on the
 * workbook's "Workpaper Type" property, and afterwards the sheet that was active on arrival is
 * reactivated.
 */
using System;
using System.Linq;
using Microsoft.VisualBasic;
using Microsoft.Office.Interop.Excel;
using Microsoft.Office.Core;
using System.Reflection;
using System.Windows.Forms;
using System.Diagnostics;
using System.Data;
using System.Data.OleDb;

using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.Infrastructure;

using Galdalin.TrialBalance.BL.Office;
using Galdalin.TrialBalance.BL.Office.Excel;
using Galdalin.TrialBalance.BL.Office.Helpers;
using Galdalin.TrialBalance.Infrastructure.Enums;
using System.Runtime.CompilerServices;
using Galdalin.TrialBalance.LegacyReports.Helpers;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Infrastructure;
using Galdalin.CommonLibrary.Office.Excel;

namespace Galdalin.TrialBalance.LegacyReports
{
  /// <summary>
  /// Holds only static members; the refresh path keeps no instance state here and shares its state
  /// through LegacyReportsGlobalVariables instead.
  /// </summary>
  public class Report
  {
    /// <summary>
    /// refreshAllSheet is used only by the enhanced engine path; the legacy path below ignores it.
    /// </summary>
    public static void RunRefreshWithStateMgr(ICommandContextExcel commandContext, bool refreshAllSheet)
    {
      // The whole refresh runs inside this helper's scope, which is disposed even when the refresh
      // throws.
      using (new ScopeEnhancedClipboardHelper())
      {

      ExcelGlobalFunctions.SetRemovePersonallInformation(commandContext);

      ExcelGlobalFunctions.SetShapePlacementToMoveAndSize(commandContext.ExcelApp);

      AlternateWorkpaperGuid TBGUID = (AlternateWorkpaperGuid)commandContext.Workbook.GetWorkbookCDPAsString("TBGUID");     // ref the Parent GUID for Customer GUID
      ITrialBalanceEntity wpTB = commandContext.Binder.GetTrialBalance(TBGUID);

      // The stamp is keyed by sheet name, so each sheet in the workbook keeps its own value. It is
      // written before any refresh runs, so it is set even if the refresh later fails. A missing,
      // trashed or conflicted trial balance skips the stamp silently here; RunRefreshCenter raises
      // the error instead.
      if (wpTB != null && !wpTB.IsInTrashOrConflict)
        commandContext.Workbook.SetCdp("LastRefreshTimeStamp:" + commandContext.Sheet.Name, wpTB.LastUpdateDtTm.ToString());

      if (commandContext.IsEnhancedReport)
      {
        EnhancedReportHelper.CreateEnhancedReportEngineObject(commandContext);
        // If the engine object could not be created, the enhanced refresh does nothing and raises
        // no error.
        if (EnhancedReportHelper.EnhancedReportEngineObject != null)
        {
          // InvokeMember binds by position at runtime, so this order and count must match the
          // engine's RefreshWorkpaper parameters; a mismatch only shows up as a runtime exception.
          object[] Parameters = new Object[6];
          Parameters[0] = (string)commandContext.BinderGuid;
          Parameters[1] = (string)commandContext.WorkpaperGuid;
          Parameters[2] = CurrentUserEntity.LogonLfrGuid;
          Parameters[3] = ExcelCommandBarHelper.ViewId;
          Parameters[4] = ExcelCommandBarHelper.GroupingListId;
          Parameters[5] = refreshAllSheet;

          EnhancedReportHelper.EnhancedReportEngineObject.GetType().InvokeMember("RefreshWorkpaper", BindingFlags.InvokeMethod,
            null, EnhancedReportHelper.EnhancedReportEngineObject, Parameters);
        }
      }
      else
      {
        // The lambda defers RunRefreshCenter so that the state manager runs it as the refresh
        // process for this binder.
        Galdalin.TrialBalance.BL.TBStateMgr.Run((string)commandContext.BinderGuid, TBLocation.QVR, TBProcess.eRefresh,
            () => {RunRefreshCenter(commandContext);});
      }

      }
    }

    /// <summary>
    /// Reads the trial balance again from the workbook's "TBGUID" property and stops with an
    /// informational error message if it is missing, trashed or in conflict.
    /// </summary>
    private static void RunRefreshCenter(ICommandContextExcel commandContext)
    {
      AlternateWorkpaperGuid TBGUID = (AlternateWorkpaperGuid)commandContext.Workbook.GetWorkbookCDPAsString("TBGUID");
      ITrialBalanceEntity wpTB = commandContext.Binder.GetTrialBalance(TBGUID);
      if (wpTB == null || wpTB.IsInTrashOrConflict)
        throw new ErrorMessageException(MessageId.TrialBalanceNotAvailable, MsgBoxStyle.Information);

      // Declared outside the try so the finally block can return to the arriving sheet; it
      // receives its value from the active sheet below.
      int ArrivingSheetIndex = 0;
      try
      {
      // Each scope saves the current Excel setting, applies the given one, and restores the saved
      // value when disposed. Disposal runs in reverse order, so calculation and the other settings
      // come back before this method reaches the finally block.
      using (new ScopeExcelScreenUpdating(commandContext.ExcelApp, false, ScopeStateRestoreBehavior.SavedState))
      using (new ScopeExcelStatusBar(commandContext.ExcelApp, false, ScopeStateRestoreBehavior.SavedState))
      using (new ScopeExcelEnableEvents(commandContext.ExcelApp, false, ScopeStateRestoreBehavior.SavedState))
      using (new ScopeExcelDisplayAlerts(commandContext.ExcelApp, false, ScopeStateRestoreBehavior.SavedState))
      using (new ScopeExcelCalculation(commandContext.ExcelApp, XlCalculation.xlCalculationManual, ScopeStateRestoreBehavior.SavedState))
      using (new ScopeExcelPageBreakPreview(commandContext.ExcelApp, false, ScopeStateRestoreBehavior.SavedState))
      using (new ScopeExcelWorksheetDisplayPageBreaks(commandContext.Sheet, false, ScopeStateRestoreBehavior.SavedState))
      {

        // Legacy report classes read the Excel application from this global rather than taking
        // commandContext.
        LegacyReportsGlobalVariables.oxlAPP = commandContext.ExcelApp as Microsoft.Office.Interop.Excel.Application;
        var oxlSht = (Worksheet)commandContext.ExcelApp.ActiveSheet;
        ArrivingSheetIndex = oxlSht.Index;
        // The sheet type comes from the active workbook's "Workpaper Type" property, not from
        // commandContext.Workbook, and it selects the refresh branch below.
        var ArrivingSheetType = (SheetType)SheetTypeHelper.GetSheetType(
          (commandContext.ExcelApp.ActiveWorkbook as Workbook).GetWorkbookCDPAsString("Workpaper Type"));

        commandContext.ExcelApp.ActiveWindow.FreezePanes = false;
        dynamic specialCell = ((dynamic)commandContext.ExcelApp.ActiveSheet).Cells[1, 1];
        specialCell.Select();

        // AoDB.Configure reads LegacyReportsGlobalVariables.TrialBalanceKeyGuid, so the globals
        // are set first.
        LegacyReportsStaticFunctions.SetGlobalVariables(commandContext.ExcelApp,
          commandContext.BinderGuid,
          wpTB.WorkpaperGuid
        );

        // Configure fills the trial balance integer id and the connection object through ref
        // parameters.
        AoDB.Configure(commandContext.BinderGuid, (WorkpaperGuid)LegacyReportsGlobalVariables.TrialBalanceKeyGuid, ref LegacyReportsGlobalVariables.gTrialBalanceIntID, ref LegacyReportsGlobalVariables.gConnectionObject);
        // With no connection, no report is refreshed and no error is raised, though the finally
        // block still reactivates the arriving sheet.
        if (LegacyReportsGlobalVariables.gConnectionObject != null)
          switch (ArrivingSheetType)
          {
            // The unclassified and classified report cases share one pattern: RefreshWB with the
            // sheet type as an int and false, then SetDateFormat, then the binder date update.
            // Each gets a factory so it can create progress bars when it needs them.
            case SheetType.UnclassifiedSummaryReport:
              var uclsSummary = new LegacyUnclassifiedSummaryReport(() => Galdalin.TrialBalance.Infrastructure.DelegateInstances.ProgressBarFactory());
              uclsSummary.RefreshWB(commandContext.ExcelApp, (int)ArrivingSheetType, false);
              uclsSummary.SetDateFormat(commandContext.ExcelApp);
              LegacyReportsStaticFunctions.UpdateTBReportsBinderDates(commandContext.ExcelApp, (string)commandContext.BinderGuid);
              break;
            case SheetType.UnclassifiedSubgroupReport:
              var uclsSubGroup = new LegacyUnclassifiedSubgroupReport(() => Galdalin.TrialBalance.Infrastructure.DelegateInstances.ProgressBarFactory());
              uclsSubGroup.RefreshWB(commandContext.ExcelApp, (int)ArrivingSheetType, false);
              uclsSubGroup.SetDateFormat(commandContext.ExcelApp);
              LegacyReportsStaticFunctions.UpdateTBReportsBinderDates(commandContext.ExcelApp, (string)commandContext.BinderGuid);
              break;
            case SheetType.UnclassifiedDetailReport:
              var uclsDetail = new LegacyUnclassifiedDetailReport(() => Galdalin.TrialBalance.Infrastructure.DelegateInstances.ProgressBarFactory());
              uclsDetail.RefreshWB(commandContext.ExcelApp, (int)ArrivingSheetType, false);
              uclsDetail.SetDateFormat(commandContext.ExcelApp);
              LegacyReportsStaticFunctions.UpdateTBReportsBinderDates(commandContext.ExcelApp, (string)commandContext.BinderGuid);
              break;

            // The journal entry sheet takes an integer from the "JAOLS" custom document property.
            // A missing or non-numeric value fails here.
            case SheetType.JournalEntrySheet:
              Func<Galdalin.TrialBalance.Infrastructure.Interfaces.IProgressBar> progressBarFactory = () => Galdalin.TrialBalance.Infrastructure.DelegateInstances.ProgressBarFactory();
              LegacyJournalEntrySheet.UpdateJESheet(commandContext.ExcelApp, LegacyReportsGlobalVariables.TrialBalanceDbfFullName, Convert.ToInt32(((DocumentProperties)commandContext.ExcelApp.ActiveWorkbook.CustomDocumentProperties)["JAOLS"].Value), progressBarFactory);
              // Formats cell C3 of the workbook's first sheet with the localized short date
              // format.
              commandContext.ExcelApp.Sheets[1].Cells[3, 3].NumberFormat = Galdalin.TrialBalance.Infrastructure.Localizer.DateFormatShort;
              LegacyReportsStaticFunctions.UpdateTBReportsBinderDates(commandContext.ExcelApp, (string)commandContext.BinderGuid);
              break;

            // The writeup sheet reads its integer from the "WAOLS" custom document property
            // instead.
            case SheetType.WriteupSheet:
              var WUSheet = new LegacyWriteupSheet();
              WUSheet.UpdateWUSheet(commandContext.ExcelApp as Microsoft.Office.Interop.Excel.Application, LegacyReportsGlobalVariables.TrialBalanceDbfFullName, Convert.ToInt32(((DocumentProperties)commandContext.ExcelApp.ActiveWorkbook.CustomDocumentProperties)["WAOLS"].Value));
              WUSheet.SetDateFormat(commandContext.ExcelApp);
              LegacyReportsStaticFunctions.UpdateTBReportsBinderDates(commandContext.ExcelApp, (string)commandContext.BinderGuid);
              break;

            case SheetType.GeneralLedgerReport:
              LegacyGeneralLedgerReport GLRep = new LegacyGeneralLedgerReport(() => Galdalin.TrialBalance.Infrastructure.DelegateInstances.ProgressBarFactory());
              GLRep.RefreshGLReport(commandContext.ExcelApp);
              // A LegacyWriteupSheet instance is created here only to apply its date formatting
              // after the general ledger refresh.
              LegacyWriteupSheet oWUSheet1 = new LegacyWriteupSheet();
              oWUSheet1.SetDateFormat(commandContext.ExcelApp);
              LegacyReportsStaticFunctions.UpdateTBReportsBinderDates(commandContext.ExcelApp, (string)commandContext.BinderGuid);
              break;

            // Handled exactly like GeneralLedgerReport.
            case SheetType.GeneralLedger1Report:
              LegacyGeneralLedgerReport GLRep1 = new LegacyGeneralLedgerReport(() => Galdalin.TrialBalance.Infrastructure.DelegateInstances.ProgressBarFactory());
              GLRep1.RefreshGLReport(commandContext.ExcelApp);
              LegacyWriteupSheet oWUSheet2 = new LegacyWriteupSheet();
              oWUSheet2.SetDateFormat(commandContext.ExcelApp);
              LegacyReportsStaticFunctions.UpdateTBReportsBinderDates(commandContext.ExcelApp, (string)commandContext.BinderGuid);
              break;

            case SheetType.ClassifiedSummaryReport:
              var GainLoss = new LegacyClassifiedSummaryReport(() => Galdalin.TrialBalance.Infrastructure.DelegateInstances.ProgressBarFactory());
              GainLoss.RefreshWB(commandContext.ExcelApp, (int)ArrivingSheetType, false);
              GainLoss.SetDateFormat(commandContext.ExcelApp);
              LegacyReportsStaticFunctions.UpdateTBReportsBinderDates(commandContext.ExcelApp, (string)commandContext.BinderGuid);
              break;
            case SheetType.ClassifiedSubgroupReport:
              var Classsubgroup = new LegacyClassifiedSubgroupReport(() => Galdalin.TrialBalance.Infrastructure.DelegateInstances.ProgressBarFactory());
              Classsubgroup.RefreshWB(commandContext.ExcelApp, (int)ArrivingSheetType, false);
              Classsubgroup.SetDateFormat(commandContext.ExcelApp);
              LegacyReportsStaticFunctions.UpdateTBReportsBinderDates(commandContext.ExcelApp, (string)commandContext.BinderGuid);
              break;
            case SheetType.ClassifiedDetailReport:
              var classifiedDetail = new LegacyClassifiedDetailReport(() => Galdalin.TrialBalance.Infrastructure.DelegateInstances.ProgressBarFactory());
              classifiedDetail.RefreshWB(commandContext.ExcelApp, (int)ArrivingSheetType, false);
              classifiedDetail.SetDateFormat(commandContext.ExcelApp);
              LegacyReportsStaticFunctions.UpdateTBReportsBinderDates(commandContext.ExcelApp, (string)commandContext.BinderGuid);
              break;

            // Any other sheet type is left unrefreshed without an error.
            default:
              break;
          }   // End Switch - sheet type

      }
      }
      finally
      {
        // The earlier scopes have already restored events by now, so they are switched off again
        // just while the arriving sheet is activated.
        using (new ScopeExcelEnableEvents(commandContext.ExcelApp, false, ScopeStateRestoreBehavior.SavedState))
        {
          // Returns to the sheet that was active on arrival, found by index, since the refresh may
          // have activated other sheets.
          dynamic activeSheetA1 = commandContext.ExcelApp.Sheets[ArrivingSheetIndex];
          activeSheetA1.Activate();
        }
      }


    }  // END:  RunRefreshCenter

  }
} // END_Namespace
