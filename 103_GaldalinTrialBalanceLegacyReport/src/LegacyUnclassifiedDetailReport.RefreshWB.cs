/*
 * Rebuilds an Excel trial balance report workbook in place through Office interop. RefreshWB saves
 * Excel's events, calculation and screen-updating settings and switches them off, then connects to
 * the trial balance data. It reads the grouping ID either from the pivot table "PivotTable1" or
 * from cell E8 of the first sheet, then clears and refills the sheets through a fixed chain of
 * helper calls. At the end it hides working sheets 1 and 2. Errors are traced and shown to the
 * user, and the finally block restores any saved settings and reprotects the workbook.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Windows.Forms;
using PostSharp.Aspects;
using Microsoft.Office.Interop.Excel;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.CommonLibrary.Utilities;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.BMO;
using Galdalin.TrialBalance.BL.Office;
using Galdalin.TrialBalance.BL.Queries;
using Galdalin.TrialBalance.DAL;
using Galdalin.TrialBalance.Data;
using Galdalin.TrialBalance.LegacyReports.Events;
using Galdalin.TrialBalance.LegacyReports.Helpers;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.Infrastructure.Enums;
using Galdalin.TrialBalance.Infrastructure.Moad;
using Galdalin.TrialBalance.Infrastructure.Moad.Part1;
using Galdalin.TrialBalance.Infrastructure.Moad.Part2;
using Galdalin.Common.UpgradeHelpers;
using Galdalin.Common.UpgradeHelpers.VB6;
using Galdalin.Common.UpgradeHelpers.VB6.Global;
using Galdalin.Common.UpgradeHelpers.VB6.DB;
using Visibility = Microsoft.Office.Interop.Excel.XlSheetVisibility;


// ReSharper disable RedundantCast

namespace Galdalin.TrialBalance.LegacyReports
{
  public partial class LegacyUnclassifiedDetailReport : LegacyReport
  {
    /// <summary>
    /// sheetType is stored in iWPType and compared with SheetType.eClassifiedReport. When
    /// isProperty is true, the caller's groups are kept; otherwise groups is replaced by a
    /// collection read from the workbook or the database. If EndOfCol or EndOfRow2 is not positive,
    /// only logging, the progress bar calls and the finally block run.
    /// </summary>
    public override void RefreshWB(_Application myApp, int sheetType, bool isProperty = false, OrderedDictionary groups = null)
    {
      string s_Src = string.Empty;
      // Stays null until the Excel settings are captured, so the finally block restores nothing
      // when the size check fails or an exception comes earlier.
      bool? bEvents = null;
      int lCalcSave = 0;
      bool bScreenUpdating = true;

      try
      {
        LegacyReportsStaticFunctions.ReportLogHeader();
        // The catch and finally blocks and most later lines reach Excel through this global rather
        // than through myApp, so it is set before anything else.
        LegacyReportsGlobalVariables.oxlAPP = (Microsoft.Office.Interop.Excel.Application)myApp;
        CreateProBarIfNotExist();

        if ((LegacyReportsStaticFunctions.EndOfCol() > 0) && (LegacyReportsStaticFunctions.EndOfRow2() > 0))
        {
          _progressBar.ShowBar();
          // The bar's range is reset several times below; each Increment advances within the
          // current range.
          _progressBar.ResetRange(5);
          // Events, calculation mode and screen updating are saved here and restored in the
          // finally block. Calculation stays manual while the many cell writes below run.
          bEvents = LegacyReportsGlobalVariables.oxlAPP.EnableEvents;
          lCalcSave = (int)LegacyReportsGlobalVariables.oxlAPP.Calculation;
          bScreenUpdating = LegacyReportsGlobalVariables.oxlAPP.ScreenUpdating;
          LegacyReportsGlobalVariables.oxlAPP.EnableEvents = false;
          LegacyReportsGlobalVariables.oxlAPP.Calculation = Microsoft.Office.Interop.Excel.XlCalculation.xlCalculationManual;
          LegacyReportsGlobalVariables.oxlAPP.ScreenUpdating = false;
          iWPType = sheetType;
          _bPropertyOrCreate = isProperty;
          // Worksheet-level calculation is switched off too; it is switched back on with true near
          // the end and again in finally.
          LegacyReportsStaticFunctions.SetCalcModeForAllWS(LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook, false);
          _progressBar.Increment();

          g_sTBName = WorkpaperEntityQueries.GetName((BinderGuid)LegacyReportsGlobalVariables.binderGuid, (WorkpaperGuid)LegacyReportsGlobalVariables.TrialBalanceGuid);

          // The workbook must be unprotected before sheets are renamed, shown and rewritten;
          // finally protects it again.
          LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook.Unprotect("NoSystem");

          // Configure fills the integer trial balance ID and the connection by ref; both are then
          // copied into the second pair of globals so the two pairs refer to the same values.
          AoDB.Configure((BinderGuid)LegacyReportsGlobalVariables.binderGuid, (WorkpaperGuid)LegacyReportsGlobalVariables.TrialBalanceKeyGuid, ref LegacyReportsGlobalVariables.gTrialBalanceIntID, ref LegacyReportsGlobalVariables.gConnectionObject);
          LegacyReportsGlobalVariables.gConnectionObject2 = LegacyReportsGlobalVariables.gConnectionObject;
          LegacyReportsGlobalVariables.gTrialBalanceIntID2 = LegacyReportsGlobalVariables.gTrialBalanceIntID;

          setTbValues();
          _progressBar.Increment();

          LegacyReportsStaticFunctions.CheckNeededSheets(LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook);
          LegacyReportsStaticFunctions.SetTBSheetsName((SheetType)sheetType, LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook);
          LegacyReportsStaticFunctions.UnprotectTBReportSheet(LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook);
          _progressBar.Increment();

          ((Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[1]).Visible = Visibility.xlSheetVisible;
          ((Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[2]).Visible = Visibility.xlSheetVisible;
          ((Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[3]).Visible = Visibility.xlSheetVisible;
          // Columns B and E of sheet 2 get the text format "@", so a value such as 0012 written
          // there keeps its leading zeros instead of becoming 12.
          if (Convert.ToString(((Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[2]).Columns[2].NumberFormat) != "@")
          {
            ((Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[2]).Columns[2].NumberFormat = "@";
          }
          if (Convert.ToString(((Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[2]).Columns[5].NumberFormat) != "@")
          {
            ((Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[2]).Columns[5].NumberFormat = "@";
          }

          ((Range)((Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[4]).Rows[14 + ":" + LegacyReportsStaticFunctions.EndOfRow2()]).Hidden = false;

          // Only the classified report handles WP reference columns here. RemoveWPRefcolumns still
          // runs later for every sheet type after the formulas are processed.
          if (sheetType == (int)SheetType.eClassifiedReport)
          {
            if (LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook.GetWorkbookCdpAsBool("bShowWPRef"))
            {
              UpdateWPRefColumns();
              AddWPRefcolumns();
            }
            else
            {
              RemoveWPRefcolumns();
            }
          }

          _progressBar.Increment();
          // The header collection is read while the sheet still holds its old content, before the
          // cells are cleared below.
          SetHeaderCollectionFromSheet(myApp);
          ((_Worksheet)LegacyReportsGlobalVariables.oxlAPP.Worksheets["Sheet1"]).Activate();

          if (LegacyReportsStaticFunctions.IsPivotTableExist("PivotTable1"))
          {
            // The grouping ID is the value of the first item in the pivot field "UID" of
            // PivotTable1 on worksheet 1.
            GroupingID = GaldalinConvert.ToInt32(((PivotItem)((PivotField)((PivotTable)((_Worksheet)LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook.Worksheets[1]).PivotTables("PivotTable1")).PivotFields("UID")).PivotItems(1)).Value);
            // If the grouping no longer exists, the sheets are hidden and the method returns
            // without rebuilding. The finally block still restores the saved state and
            // reprotects the workbook.
            if (GroupingListHelper.WarnUserIfGroupingListIdNotExist(LegacyReportsGlobalVariables.gConnectionObject, GroupingID))
            {
              LegacyReportsStaticFunctions.HideSheets(sheetType);
              LegacyReportsStaticFunctions.HideTBSheets(sheetType, LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook.Sheets);
              return;
            }

            // In this branch, groups are read from the workbook's group collection unless a
            // property or create call supplied them.
            groups = _bPropertyOrCreate ? groups : LegacyReportsStaticFunctions.GetLSGroupCollection();
          }
          else
          {
            // Without a pivot table the ID comes from row 8, column 5 of sheet 1; an empty cell
            // gives 0, because Convert.ToInt32 returns 0 for null.
            GroupingID = Convert.ToInt32(Convert.ToInt32(((Range)((Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[1]).Cells[8, 5]).get_Value(Type.Missing)));
            if (GroupingListHelper.WarnUserIfGroupingListIdNotExist(LegacyReportsGlobalVariables.gConnectionObject, GroupingID))
            {
              LegacyReportsStaticFunctions.HideSheets(sheetType);
              LegacyReportsStaticFunctions.HideTBSheets(sheetType, LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook.Sheets);
              return;
            }
            if (!_bPropertyOrCreate)
            {
              groups = LegacyReportsStaticFunctions.GetSelectedGroups(LegacyReportsGlobalVariables.gConnectionObject, LegacyReportsGlobalVariables.gTrialBalanceIntID, GroupingID);
            }
          }

          _progressBar.Increment();
          // Application.Cells refers to the active sheet, which is Sheet1 after the activation
          // above, so this clears Sheet1 only after the grouping ID and headers were read from it.
          LegacyReportsGlobalVariables.oxlAPP.Cells.Clear();

          _progressBar.ResetRange(1);
          // Sheet 1 is rebuilt from the chosen groups before its dimensions are stored and it is
          // copied onward.
          SetSheet1(sheetType, groups);

          _progressBar.ResetRange(5);
          StoreSheetDimension(sheetType);

          ((_Worksheet)LegacyReportsGlobalVariables.oxlAPP.Worksheets[2]).Activate();
          LegacyReportsStaticFunctions.ClearActiveSheet();

          ((_Worksheet)LegacyReportsGlobalVariables.oxlAPP.Worksheets[1]).Activate();
          LegacyReportsStaticFunctions.ClearAllBorders();

          ((_Worksheet)LegacyReportsGlobalVariables.oxlAPP.Worksheets[2]).Activate();
          _progressBar.Increment();

          SetColumn(sheetType);
          _progressBar.Increment();

          ((_Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[1]).Activate();
          // Sheet 1 is active when the copy runs; ProcessColumnFormula(4) then works on the
          // result, and runs a second time after the sheets are hidden.
          CopySheet1ToSheetN(4, 2);
          _progressBar.Increment();

          ProcessColumnFormula(4);
          _progressBar.Increment();
          RemoveWPRefcolumns();

          // The tracked balance range is cleared so ProcessLSinTB starts from an empty value.
          LegacyReportsGlobalVariables.g_sTrackRangeBalance = string.Empty;
          _progressBar.ResetRange(1);
          ProcessLSinTB(sheetType, true, 1);

          CreateMatrixSheet4Dictionary();

          _progressBar.ResetRange(1);
          SysLSNSheet2(sheetType);
          _progressBar.Increment();

          LegacyReportsStaticFunctions.SetFormat(InternalEnums.enumFormatType.eFormatTypeBalance);
          // The bar is set directly to 80 here, then a new range of 11 steps is used for the
          // remaining work.
          _progressBar.UpdateBar(80);
          AddInfoAfterLastRow();

          _progressBar.ResetRange(11);
          SetColumn(sheetType, true, true);
          _progressBar.Increment();

          ProcessJEinTB(true);
          _progressBar.Increment();

          ProcessWUinTB();
          _progressBar.Increment();

          // Each option is a custom document property and counts as false when the workbook does
          // not have it.
          var bHideZeroGroups = LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook.GetCdpAsBool("bHideEmptyGroups", false);
          var bHideAccount = LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook.GetCdpAsBool("bHideEmptyAccounts", false);
          var bPrintAsBlackWhite = LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook.GetCdpAsBool("bPrintASBlackWhite", false);
          ProcessProperty(sheetType, bHideZeroGroups, bHideAccount, true, bPrintAsBlackWhite);
          _progressBar.Increment();

          ((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[17, 7]).Select();
          ((_Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[4]).Activate();
          // Sheet 4 is active here, and its columns are hidden according to the iColumnViewID
          // field.
          HideTBColumns(sheetType, iColumnViewID);
          _progressBar.Increment();

          LegacyReportsStaticFunctions.HideSheets(sheetType);

          _progressBar.Increment();
          LegacyReportsStaticFunctions.HideTBSheets(sheetType, LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook.Sheets);

          _progressBar.Increment();
          ProcessColumnFormula(4);
          LegacyReportsStaticFunctions.FreezePanes(4);
          _progressBar.Increment();

          ((Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[1]).Visible = Visibility.xlSheetHidden;
          ((Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[2]).Visible = Visibility.xlSheetHidden;
          ((Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[2]).Cells.Delete();
          // Sheet 2's cells were deleted just above after it served as working space, so the saved
          // workbook keeps only the built report.
          _progressBar.Increment();

          // Calculation and events are restored here on success; finally restores them again
          // together with screen updating.
          LegacyReportsGlobalVariables.oxlAPP.Calculation = (Microsoft.Office.Interop.Excel.XlCalculation)lCalcSave;
          LegacyReportsGlobalVariables.oxlAPP.EnableEvents = bEvents.Value;
          LegacyReportsStaticFunctions.SetCalcModeForAllWS(LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook, true);
          _progressBar.Increment();
        }
      }
      catch (Exception ex)
      {
        GaldalinTrace.WriteException(ex);
        // Errors are written to the trace and then reported to the user in a message box instead
        // of being rethrown.
        ErrorHandler.DisplayMessageBox(MessageId.CreatingClassifiedReport);

        // On failure the report sheets are hidden in the same way as when the grouping no longer
        // exists.
        LegacyReportsStaticFunctions.HideSheets(sheetType);
        LegacyReportsStaticFunctions.HideTBSheets(sheetType, LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook.Sheets);
      }
      finally
      {
        // HasValue shows that the settings were captured, so restoring them cannot put back the
        // zero and true defaults set at declaration.
        if (bEvents.HasValue)
        {
          LegacyReportsGlobalVariables.oxlAPP.Calculation = (Microsoft.Office.Interop.Excel.XlCalculation)lCalcSave;
          LegacyReportsGlobalVariables.oxlAPP.EnableEvents = bEvents.Value;
          LegacyReportsGlobalVariables.oxlAPP.ScreenUpdating = bScreenUpdating;
          LegacyReportsStaticFunctions.SetCalcModeForAllWS(LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook, true);
        }
        _progressBar.Increment();
        _progressBar.UnloadBar();

        // Unprotecting first lets Protect run the same way whether or not the workbook was
        // protected when finally began, so it ends protected after success, early return or
        // failure.
        LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook.Unprotect("NoSystem");
        LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook.Protect("NoSystem");
        // The timing entry and the log footer close the header written when the method started.
        LegacyReportsStaticFunctions.ReportTime("RefreshWB - Start: " + s_Src + " --End");
        LegacyReportsStaticFunctions.ReportLogFooter();

      }


    }

  }
}
