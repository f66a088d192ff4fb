/*
 * Rebuilds the classified summary report in the active Excel workbook. RefreshWB saves Excel's
 * events, calculation and screen-updating settings and turns them off. It then connects the trial
 * balance data, prepares the source sheets and reads the grouping ID, either from a pivot table or
 * from a cell. After that it clears and regenerates the source sheet, copies it to sheet 4 and
 * applies grouping, formulas, hiding options and frozen panes. A progress bar moves through fixed
 * percentages, and a finally block restores the saved Excel state, closes the bar and re-protects
 * the workbook.
 */
using System;
using Microsoft.Office.Interop.Excel;
using Galdalin.TrialBalance.LegacyReports.Helpers;

namespace Galdalin.TrialBalance.LegacyReports
{
    public partial class LegacyClassifiedSummaryReport : LegacyReport
    {
        /// <summary>
        /// sheetType is cast to the SheetType enum and also stored in iWPType. isProperty is stored
        /// in bPropertyOrCreate and decides whether the caller's groups are used or groups are
        /// looked up, so with isProperty true and groups left null, SetSheet1 receives null.
        /// </summary>
        public override void RefreshWB(_Application myApp, int sheetType, bool isProperty = false, System.Collections.Specialized.OrderedDictionary groups = null)
        {
            // Group set passed to SetSheet1; it is assigned on both grouping paths before use, or
            // the method returns first.
            System.Collections.Specialized.OrderedDictionary objNewGroupingIDs = null;
            // Holds the active sheet's DisplayPageBreaks for the finally block; if the method
            // fails before it is read, finally writes false.
            bool isCall = false;
            bool boolEventsEnabled = false;
            int excelCalculation = 0;
            bool bScreenUpdating = true;
            // Guards the restore in finally so that a refresh that skips the work, or fails before
            // the settings are read, does not write calculation mode 0 and the other defaults back
            // to Excel.
            bool bAppStateSaved = false;
            // The timer's scope covers the whole method, including the catch and finally blocks.
            using (new Galdalin.CommonLibrary.Tracing.FunctionTimer())
            {
                try
                {
                    LegacyReportsGlobalVariables.oxlAPP = (Application)myApp;

                    // The finally block sets _progressBar to null, so each call must recreate the
                    // bar here before anything uses it.
                    CreateProBarIfNotExist();

                    UpgradeHelpers.VB6.DB.ADO.ADORecordSetHelper rsAccountNames = default(UpgradeHelpers.VB6.DB.ADO.ADORecordSetHelper);

                    // The refresh runs only when both end-of-sheet helpers return a positive
                    // value; otherwise only the finally block's bar, protection and page-break
                    // steps take effect.
                    if (((LegacyReportsStaticFunctions.EndOfCol(null) > 0)) && ((LegacyReportsStaticFunctions.EndOfRow2(null) > 0)))
                    {
                        _progressBar.ShowBar();
                        _progressBar.UpdateBar(10);

                        // The three settings are read before being changed, so the values restored
                        // later are the user's own.
                        boolEventsEnabled = LegacyReportsGlobalVariables.oxlAPP.EnableEvents;
                        excelCalculation = (int)(LegacyReportsGlobalVariables.oxlAPP.Calculation);
                        bScreenUpdating = LegacyReportsGlobalVariables.oxlAPP.ScreenUpdating;
                        bAppStateSaved = true;
                        LegacyReportsGlobalVariables.oxlAPP.EnableEvents = false;
                        LegacyReportsGlobalVariables.oxlAPP.Calculation = XlCalculation.xlCalculationManual;
                        LegacyReportsGlobalVariables.oxlAPP.ScreenUpdating = false;
                        iWPType = sheetType;
                        bPropertyOrCreate = isProperty;
                        // The workbook is unprotected with its password so that sheets can be
                        // shown, hidden and rewritten; finally protects it again.
                        LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook.Unprotect("NoSystem");
                        _progressBar.UpdateBar(20);

                        // Configure fills the trial balance ID and connection by ref, and the
                        // copies go to the second pair of globals that other helpers read.
                        Galdalin.TrialBalance.BL.AoDB.Configure(LegacyReportsGlobalVariables.binderGuid, LegacyReportsGlobalVariables.TrialBalanceKeyGuid, ref LegacyReportsGlobalVariables.gTrialBalanceIntID, ref LegacyReportsGlobalVariables.gConnectionObject);
                        LegacyReportsGlobalVariables.gTrialBalanceIntID2 = LegacyReportsGlobalVariables.gTrialBalanceIntID;
                        LegacyReportsGlobalVariables.gConnectionObject2 = LegacyReportsGlobalVariables.gConnectionObject;
                        // Runs after Configure, so it sees the connection and trial balance ID
                        // just set.
                        setTbValues();
                        
                        _progressBar.UpdateBar(25);

                        LegacyReportsStaticFunctions.CheckNeededSheets(LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook);
                        LegacyReportsStaticFunctions.SetTBSheetsName(((Galdalin.TrialBalance.Infrastructure.Enums.SheetType)sheetType), LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook);
       
                        _progressBar.UpdateBar(30);
                        LegacyReportsStaticFunctions.UnprotectTBReportSheet(LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook);

                        ((Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[1]).Visible = XlSheetVisibility.xlSheetVisible;
                        ((Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[2]).Visible = XlSheetVisibility.xlSheetVisible;
                        ((Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[3]).Visible = XlSheetVisibility.xlSheetVisible;

                        // Columns B and E of sheet 2 are set to text format "@" so that values
                        // written there keep their text form; the check skips the write when the
                        // format is already text.
                        if (Convert.ToString(((Range)((Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[2]).Columns[2]).NumberFormat) != "@")
                            ((Range)((Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[2]).Columns[2]).NumberFormat = "@";

                        if (Convert.ToString(((Range)((Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[2]).Columns[5]).NumberFormat) != "@")
                            ((Range)((Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[2]).Columns[5]).NumberFormat = "@";

                        _progressBar.UpdateBar(40);

                        ((Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[4]).Rows[string.Concat(14.ToString(), ":", LegacyReportsStaticFunctions.EndOfRow2(null).ToString())].Hidden = false;

                        // Work-paper reference columns are added or removed only for the
                        // classified summary sheet type, following the bShowWPRef document
                        // property.
                        if (sheetType == (int)Galdalin.TrialBalance.Infrastructure.Enums.SheetType.ClassifiedSummarySheet)
                        {
                            if (Convert.ToBoolean(LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook.CustomDocumentProperties["bShowWPRef"].Value))
                            {
                                AddWPRefcolumns();
                            }
                            else
                            {
                                RemoveWPRefcolumns();
                            }
                        }

                        SetHeaderCollectionFromSheet(myApp);
                        
                        ((_Worksheet)LegacyReportsGlobalVariables.oxlAPP.Worksheets["Sheet1"]).Activate();
                        // The page-break display is turned off while the sheet is rebuilt, and the
                        // saved value is put back in finally.
                        isCall = ((Worksheet)LegacyReportsGlobalVariables.oxlAPP.ActiveSheet).DisplayPageBreaks;
                        ((Worksheet)LegacyReportsGlobalVariables.oxlAPP.ActiveSheet).DisplayPageBreaks = false;


                        // Grouping ID source: when PivotTable1 exists, the value of the first item
                        // of its UID field on worksheet 1 is used; otherwise the value in row 8,
                        // column 5 of sheet 1 is used.
                        if (LegacyReportsStaticFunctions.IsPivotTableExist("PivotTable1"))
                        {
                            GroupingID = Galdalin.CommonLibrary.GaldalinConvert.ToInt32(((PivotItem)((PivotField)((PivotTable)((Worksheet)LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook.Worksheets[1]).PivotTables("PivotTable1")).PivotFields("UID")).PivotItems(1)).Value);
                            // A true result means the grouping list no longer exists; the report
                            // sheets are hidden and the method returns, with finally still
                            // restoring Excel state and protection.
                            if (GroupingListHelper.WarnUserIfGroupingListIdNotExist(LegacyReportsGlobalVariables.gConnectionObject, GroupingID))
                            {
                                //User Has To Choose New Grouping List
                                LegacyReportsStaticFunctions.HideSheets(sheetType);
                                LegacyReportsStaticFunctions.HideTBSheets(sheetType, LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook.Sheets);
                                return;
                            }
                            else
                            {
                                // On the property/create path the caller's groups are used as
                                // given; otherwise the stored selection is read.
                                if (bPropertyOrCreate)
                                {
                                    objNewGroupingIDs = groups;
                                }
                                else
                                {
                                    objNewGroupingIDs = LegacyReportsStaticFunctions.GetLSGroupCollection();
                                }
                            }
                        }
                        else
                        {
                            // Convert.ToInt32 throws on a non-numeric cell, which sends control to
                            // the catch block with the summary error message.
                            GroupingID = Convert.ToInt32(((Range)((Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[1]).Cells[8, 5])[System.Type.Missing, System.Type.Missing].ToString());
                            if (GroupingListHelper.WarnUserIfGroupingListIdNotExist(LegacyReportsGlobalVariables.gConnectionObject, GroupingID))
                            {
                                //User Has To Choose New Grouping List
                                LegacyReportsStaticFunctions.HideSheets(sheetType);
                                LegacyReportsStaticFunctions.HideTBSheets(sheetType, LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook.Sheets);
                                return;
                            }
                            else
                            {
                                if (bPropertyOrCreate)
                                {
                                    objNewGroupingIDs = groups;
                                }
                                else
                                {
                                    // On the non-pivot path the selected groups are loaded from
                                    // the database for this trial balance and grouping ID.
                                    objNewGroupingIDs = LegacyReportsStaticFunctions.GetSelectedGroups(LegacyReportsGlobalVariables.gConnectionObject, LegacyReportsGlobalVariables.gTrialBalanceIntID, GroupingID);
                                }
                            }
                        }
                        _progressBar.UpdateBar(60);

                        // Clears the cells of whichever sheet is active here, after the grouping
                        // ID and groups have been read.
                        LegacyReportsGlobalVariables.oxlAPP.Cells.Clear();

                        // The returned account-name recordset is kept for ProcessLSGroup later.
                        rsAccountNames = SetSheet1(sheetType, objNewGroupingIDs);

                        StoreSheetDimension(sheetType);

                        ((_Worksheet)LegacyReportsGlobalVariables.oxlAPP.Worksheets[2]).Activate();
                        // Sheet 2 is cleared and sheet 1 has its borders removed before SetColumn
                        // writes sheet 2.
                        LegacyReportsStaticFunctions.ClearActiveSheet();

                        ((_Worksheet)LegacyReportsGlobalVariables.oxlAPP.Worksheets[1]).Activate();
                        LegacyReportsStaticFunctions.ClearAllBorders();

                        ((_Worksheet)LegacyReportsGlobalVariables.oxlAPP.Worksheets[2]).Activate();

                        SetColumn(sheetType, false, false);

                        ((_Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[1]).Activate();
                        
                        _progressBar.UpdateBar(65);

                        // Move content from Sheet1 to Sheet4 for Classified Summary
                        CopySheet1ToSheetN(4, 2);
                        // Column formulas on sheet 4 are processed here after the copy and again
                        // after the columns and hiding options are applied.
                        ProcessColumnFormula(4);

                        _progressBar.UpdateBar(70);

                        // The sheet 4 dictionary is built before ProcessLSGroup, which starts at
                        // row 14, the first row made visible on sheet 4 earlier.
                        CreateMatrixSheet4Dictionary();
                        ProcessLSGroup(14, rsAccountNames);

                        // SetColumn runs again with both flags true, after the grouping rows
                        // exist.
                        SetColumn(sheetType, true, true);

                        _progressBar.UpdateBar(80);

                        //Hide Empty Accounts
                        ProcessProperty(sheetType, LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook.CustomDocumentProperties["bHideEmptyGroups"], Convert.ToBoolean(LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook.CustomDocumentProperties["bHideEmptyAccounts"].Value), true, Convert.ToBoolean(LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook.CustomDocumentProperties["bPrintASBlackWhite"].Value));

                        _progressBar.UpdateBar(85);

                        ((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[17, 7]).Select();

                        ((_Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[4]).Activate();

                        // Columns are hidden according to the iColumnViewID field, then the report
                        // sheets that should not be visible for this sheet type are hidden.
                        HideTBColumns(sheetType, iColumnViewID);
                        LegacyReportsStaticFunctions.HideSheets(sheetType);
                        LegacyReportsStaticFunctions.HideTBSheets(sheetType, LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook.Sheets);

                        ProcessColumnFormula(4);
                        // Panes are frozen on sheet 4, the sheet activated just above.
                        LegacyReportsStaticFunctions.FreezePanes(4);

                        //---------Hide Source Sheets
                        ((Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[1]).Visible = XlSheetVisibility.xlSheetHidden;
                        ((Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[2]).Visible = XlSheetVisibility.xlSheetHidden;

                        // Sheets 1 and 2 have just been hidden, and the cells of sheet 2 are
                        // deleted next.
                        _progressBar.UpdateBar(90);

                        //--------Delete Temporary Second Sheet
                        ((Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[2]).Cells.Delete(System.Type.Missing);

                        LegacyReportsGlobalVariables.oxlAPP.Calculation = XlCalculation.xlCalculationAutomatic;
                        LegacyReportsGlobalVariables.oxlAPP.EnableEvents = true;
                        // The saved calculation mode and events flag are put back here and again
                        // in the finally block, which also covers an early return or an exception.
                        LegacyReportsGlobalVariables.oxlAPP.Calculation = (XlCalculation)excelCalculation;
                        LegacyReportsGlobalVariables.oxlAPP.EnableEvents = boolEventsEnabled;
                        _progressBar.UpdateBar(100);
                    }
                }
                catch (Exception excep)
                {
                    // Any failure is traced, shown to the user as a summary error and followed by
                    // hiding the report sheets.
                    Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(excep);
                    Galdalin.TrialBalance.Infrastructure.ErrorHandler.DisplayMessageBox(Galdalin.TrialBalance.Infrastructure.MessageId.SummaryError005, Microsoft.VisualBasic.MsgBoxStyle.OkOnly);
                    LegacyReportsStaticFunctions.HideSheets(sheetType);
                    LegacyReportsStaticFunctions.HideTBSheets(sheetType, LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook.Sheets);                    
                }
                finally
                {
                    // Calculation, events and screen updating are restored only if they were
                    // saved.
                    if (bAppStateSaved)
                    {
                        LegacyReportsGlobalVariables.oxlAPP.Calculation = (XlCalculation)excelCalculation;
                        LegacyReportsGlobalVariables.oxlAPP.EnableEvents = boolEventsEnabled;
                        LegacyReportsGlobalVariables.oxlAPP.ScreenUpdating = bScreenUpdating;
                    }
                    _progressBar.UpdateBar(100);
                    _progressBar.UnloadBar();

                    // Unprotecting first and then protecting with the same password leaves the
                    // workbook protected whether or not an earlier step already did so.
                    LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook.Unprotect("NoSystem");
                    LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook.Protect("NoSystem", System.Type.Missing, System.Type.Missing);

                    ((Worksheet)LegacyReportsGlobalVariables.oxlAPP.ActiveSheet).DisplayPageBreaks = isCall;
                    // Dropping the bar here is why CreateProBarIfNotExist runs at the start of
                    // every call.
                    _progressBar = null;
                }
            }
        }
    }
}
