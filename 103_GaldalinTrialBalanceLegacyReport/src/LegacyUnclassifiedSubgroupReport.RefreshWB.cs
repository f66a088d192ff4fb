using System;
using Microsoft.Office.Interop.Excel;
using Microsoft.VisualBasic;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.LegacyReports {
    /// <summary>Legacy Unclassified SubGroup/SubSubGroup Report</summary>
    public partial class LegacyUnclassifiedSubgroupReport : LegacyReport {
        [Galdalin.TrialBalance.RaiseException]
        public override void RefreshWB(Microsoft.Office.Interop.Excel._Application myApp, int sheetType, bool isProperty = false, System.Collections.Specialized.OrderedDictionary groups = null) {
            using (new FunctionTimer()) {
                // This stays null if the method leaves before the grouping branch.
                System.Collections.Specialized.OrderedDictionary LSGroupCollection = null;

                // Initialize ProgressBar
                Galdalin.TrialBalance.Infrastructure.Interfaces.IProgressBar ProgressBar = ProgressBarFactory.Invoke();

                bool bEnableEvents = false;
                int oCalculation = 0;
                bool bScreenUpdating = true;
                bool bAppStateSaved = false;

                try {

                    // The cast to the Application class is stored globally because the static
                    // helpers work through this global.
                    LegacyReportsGlobalVariables.oxlAPP = (Microsoft.Office.Interop.Excel.Application)myApp;

                    // The rebuild runs only when both the last column and the last row are
                    // positive; otherwise only the finally block does any work.
                    if (LegacyReportsStaticFunctions.EndOfCol() > 0 && LegacyReportsStaticFunctions.EndOfRow2() > 0) {

                        // Show ProgressBar
                        ProgressBar.ShowBar();

                        // Save system properties
                        bEnableEvents = LegacyReportsGlobalVariables.oxlAPP.EnableEvents;
                        // The mode is kept as an int and cast back to XlCalculation when it is
                        // restored at the end.
                        oCalculation = (int)LegacyReportsGlobalVariables.oxlAPP.Calculation;
                        bScreenUpdating = LegacyReportsGlobalVariables.oxlAPP.ScreenUpdating;
                        bAppStateSaved = true;

                        // Defer calculation
                        LegacyReportsGlobalVariables.oxlAPP.EnableEvents = false;
                        LegacyReportsGlobalVariables.oxlAPP.Calculation = XlCalculation.xlCalculationManual;

                        // Disable screen updating
                        LegacyReportsGlobalVariables.oxlAPP.ScreenUpdating = false;

                        // Set global variables
                        iWPType = sheetType;
                        // Later report steps read these fields instead of the parameters.
                        bPropertyOrCreate = isProperty;

                        // Remove the protection from the workbook
                        LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook.Unprotect("NoSystem");

                        // Get trial balance ID and connection object from file.
                        TrialBalance.BL.AoDB.Configure((TrialBalance.Infrastructure.BinderGuid)LegacyReportsGlobalVariables.binderGuid, (Infrastructure.WorkpaperGuid)LegacyReportsGlobalVariables.TrialBalanceKeyGuid, ref LegacyReportsGlobalVariables.gTrialBalanceIntID, ref LegacyReportsGlobalVariables.gConnectionObject);
                        // The second trial balance ID and connection copy the values that
                        // Configure just filled in.
                        LegacyReportsGlobalVariables.gTrialBalanceIntID2 = LegacyReportsGlobalVariables.gTrialBalanceIntID;
                        LegacyReportsGlobalVariables.gConnectionObject2 = LegacyReportsGlobalVariables.gConnectionObject;

                        setTbValues();

                        // Create and hide sheets (if necessary)
                        LegacyReportsStaticFunctions.CheckNeededSheets(LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook);

                        // Set trial balance sheet names according to their type
                        LegacyReportsStaticFunctions.SetTBSheetsName((Infrastructure.Enums.SheetType)sheetType, LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook);

                        // Unprotect the TB report sheet, if it is already protected
                        LegacyReportsStaticFunctions.UnprotectTBReportSheet(LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook);

                        ((Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[1]).Visible = XlSheetVisibility.xlSheetVisible;
                        ((Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[2]).Visible = XlSheetVisibility.xlSheetVisible;
                        ((Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[3]).Visible = XlSheetVisibility.xlSheetVisible;
                        // The "@" number format is Excel's Text format, so later entries in this
                        // column are stored as text instead of being converted to numbers. The
                        // format is written only when it differs.
                        if (Convert.ToString(((Range)((Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[2]).Columns[2]).NumberFormat) != "@") {
                            ((Range)((Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[2]).Columns[2]).NumberFormat = "@";
                        }

                        // The same Text format is applied to column 5 of the second sheet.
                        if (Convert.ToString(((Range)((Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[2]).Columns[5]).NumberFormat) != "@") {
                            ((Range)((Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[2]).Columns[5]).NumberFormat = "@";
                        }

                        // Update ProgressBar
                        ProgressBar.UpdateBar(10);

                        // Show all rows of the report sheet
                        ((Range)((Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[4]).Rows[14 + ":" + LegacyReportsStaticFunctions.EndOfRow2()]).Hidden = false;

                        // If sheet is type trial balance, check the document properties
                        if (sheetType == 6) {
                            // The indexer throws if the workbook lacks the "bShowWPRef" property,
                            // and the catch block then shows the sheet-creation error.
                            if (Convert.ToBoolean(((Microsoft.Office.Core.DocumentProperties)LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook.CustomDocumentProperties)["bShowWPRef"].Value)) {
                                AddWPRefcolumns();
                            } else {
                                RemoveWPRefcolumns();
                            }
                        }

                        // Process header range
                        //Set HeaderCollectionRanges from the spreadsheet data, since AddHeader will subsequently update the spreadsheet
                        //in ColumnRoleHelper.RefreshHeaderCollection via row count adjustments 

                        SetHeaderCollectionFromSheet(myApp);

                        // Select a new-inserted sheet
                        ((_Worksheet)LegacyReportsGlobalVariables.oxlAPP.Worksheets["Sheet1"]).Activate();

                        // With the pivot table, the grouping ID is the first item of its "UID"
                        // field. Without it, the ID is read as text from cell E8 of the first
                        // sheet and must parse as an integer.
                        if (LegacyReportsStaticFunctions.IsPivotTableExist("PivotTable1")) {

                            // Get GroupingID
                            GroupingID = Galdalin.CommonLibrary.GaldalinConvert.ToInt32(((PivotItem)((PivotField)((PivotTable)((Worksheet)LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook.Worksheets[1]).PivotTables("PivotTable1")).PivotFields("UID")).PivotItems(1)).Value);

                            // If the warning fires, the helper sheets are hidden and nothing more
                            // is rebuilt.
                            if (Galdalin.TrialBalance.LegacyReports.Helpers.GroupingListHelper.WarnUserIfGroupingListIdNotExist(LegacyReportsGlobalVariables.gConnectionObject, GroupingID)) {
                                LegacyReportsStaticFunctions.HideSheets(sheetType);
                                LegacyReportsStaticFunctions.HideTBSheets(sheetType, LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook.Sheets);
                                // This return runs inside the try, so the finally block still
                                // closes the progress bar and protects the workbook again.
                                return;
                            }

                            // Check whether groups will be treated as properties
                            if (bPropertyOrCreate) {
                                // The groups passed in by the caller are used unchanged, and they
                                // may be null because that is the parameter's default.
                                LSGroupCollection = groups;
                            } else if (sheetType >= 5 && sheetType <= 7) {
                                // Sheet types 5 to 7 take their groups from the helper. Any other
                                // type uses the items of the pivot's "RootID1" field.
                                LSGroupCollection = LegacyReportsStaticFunctions.GetLSGroupCollection();
                            } else {
                                LSGroupCollection = LegacyReportsStaticFunctions.PivotItemsToCollection((PivotItems)((PivotField)((PivotTable)((Worksheet)LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook.Worksheets[1]).PivotTables("PivotTable1")).PivotFields("RootID1")).PivotItems());
                            }
                        } else {

                            // Get GroupingID
                            GroupingID = Convert.ToInt32(((Range)((Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[1]).Cells[8, 5]).Text.ToString());

                            if (Galdalin.TrialBalance.LegacyReports.Helpers.GroupingListHelper.WarnUserIfGroupingListIdNotExist(LegacyReportsGlobalVariables.gConnectionObject, GroupingID)) {
                                LegacyReportsStaticFunctions.HideSheets(sheetType);
                                LegacyReportsStaticFunctions.HideTBSheets(sheetType, LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook.Sheets);
                                // As in the pivot branch, the finally block still runs after this
                                // return.
                                return;
                            }

                            // Check whether groups were properties
                            if (bPropertyOrCreate) {
                                LSGroupCollection = groups;
                            } else {
                                LSGroupCollection = LegacyReportsStaticFunctions.GetSelectedGroups(LegacyReportsGlobalVariables.gConnectionObject, LegacyReportsGlobalVariables.gTrialBalanceIntID, GroupingID);
                            }
                        }

                        // Update ProgressBar
                        ProgressBar.UpdateBar(20);

                        // This clears the active sheet, so the grouping ID and group collection
                        // must already have been read from it.
                        LegacyReportsGlobalVariables.oxlAPP.Cells.Clear();

                        SetSheet1(sheetType, LSGroupCollection); // Prepare Sheet1, preparing worksheets for subsequent process
                        StoreSheetDimension(sheetType); // Store sheet dimension so i dont have to recompute the number of rows

                        ((_Worksheet)LegacyReportsGlobalVariables.oxlAPP.Worksheets[2]).Activate();

                        LegacyReportsStaticFunctions.ClearActiveSheet(); // Clear sheet2.rows
                        ((_Worksheet)LegacyReportsGlobalVariables.oxlAPP.Worksheets[1]).Activate();

                        LegacyReportsStaticFunctions.ClearAllBorders(); // Clear sheet1.cells.Borders
                        ((_Worksheet)LegacyReportsGlobalVariables.oxlAPP.Worksheets[2]).Activate(); // Select sheet2

                        SetColumn(sheetType, false, false);


                        ((_Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[1]).Activate(); // Show sheet1
                        ProgressBar.UpdateBar(30);

                        CopySheet1ToSheetN(4, 2); // For Gross GL and Net Financial -> or -> Prepare sheet2 and Sheet1
                        ProcessColumnFormula(4); // Insert flags

                        ProgressBar.UpdateBar(40);

                        ProgressBar.UpdateBar(50);

                        // Process LS subgroup report  -  Gross GL or Net Financial --> or --> Computed total should be deducted from the total group of USG reports sheet2
                        ProcessLSSubGroup(14, true);

                        ProgressBar.UpdateBar(60);

                        // sheet1
                        CreateMatrixSheet4Dictionary();  // fill the DisplayContextEnumDMC and SubTotalCollection for further process

                        SysLSNSheet2(sheetType); // USG reports for sheet2 /or sheet3
                        AddInfoAfterLastRow();  // Add information after last row for linking with edit form
                        ProgressBar.UpdateBar(70);

                        // Set width of columns and additional formatting options for sheet2

                        SetColumn(sheetType, true, true);

                        // Whether empty groups and empty accounts are hidden comes from custom
                        // document properties. Each one must exist, or the indexer throws.
                        PerformHideLSReportSubGroup(Convert.ToBoolean(((Microsoft.Office.Core.DocumentProperties)LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook.CustomDocumentProperties)["bHideEmptyGroups"].Value), Convert.ToBoolean(((Microsoft.Office.Core.DocumentProperties)LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook.CustomDocumentProperties)["bHideEmptyAccounts"].Value));

                        ProgressBar.UpdateBar(80);

                        // Go to cell of sheet
                        ((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[17, 7]).Select();

                        // Activate USG report sheet
                        ((_Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[4]).Activate();

                        // Hide all not-needed columns
                        HideTBColumns(sheetType, iColumnViewID);

                        // Hide temporary sheet
                        LegacyReportsStaticFunctions.HideSheets(sheetType);
                        LegacyReportsStaticFunctions.HideTBSheets(sheetType, LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook.Sheets);

                        // Process flags
                        ProcessColumnFormula(4); // Process all rows flags

                        // Freeze panes on exchange sheet
                        LegacyReportsStaticFunctions.FreezePanes(4);

                        // Hide temporary sheet
                        ((Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[1]).Visible = XlSheetVisibility.xlSheetHidden;
                        ((Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[2]).Visible = XlSheetVisibility.xlSheetHidden;

                        // The second sheet is emptied only after its data has been copied,
                        // processed and formatted into the report sheet.
                        ProgressBar.UpdateBar(90);
                        ((Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[2]).Cells.Delete();

                        // Restore system properties
                        LegacyReportsGlobalVariables.oxlAPP.Calculation = XlCalculation.xlCalculationAutomatic;
                        LegacyReportsGlobalVariables.oxlAPP.EnableEvents = true;
                        // Setting automatic calculation first makes Excel recalculate the rebuilt
                        // sheets, and only then is the mode saved at entry put back, so a workbook
                        // that was in manual mode still gets one recalculation.
                        LegacyReportsGlobalVariables.oxlAPP.Calculation = (Microsoft.Office.Interop.Excel.XlCalculation)oCalculation;
                        LegacyReportsGlobalVariables.oxlAPP.EnableEvents = bEnableEvents;
                    }
                } catch (Exception ex) {
                    // Add error information
                    GaldalinTrace.WriteException(ex);

                    // Section End Processing
                    ErrorHandler.DisplayMessageBox(MessageId.SheetCreationFailed, MsgBoxStyle.OkOnly);

                    // Hide temporary sheet
                    LegacyReportsStaticFunctions.HideSheets(sheetType);
                    LegacyReportsStaticFunctions.HideTBSheets(sheetType, LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook.Sheets);
                    // The message has already been shown; the finally block still protects the
                    // workbook after this return.
                    return;
                } finally {
                    // The saved system properties are put back on every path, including the
                    // early returns and the catch block.
                    if (bAppStateSaved) {
                        LegacyReportsGlobalVariables.oxlAPP.Calculation = (Microsoft.Office.Interop.Excel.XlCalculation)oCalculation;
                        LegacyReportsGlobalVariables.oxlAPP.EnableEvents = bEnableEvents;
                        LegacyReportsGlobalVariables.oxlAPP.ScreenUpdating = bScreenUpdating;
                    }

                    ProgressBar.UpdateBar(100);
                    ProgressBar.UnloadBar();

                    // Protect again the workbook
                    LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook.Unprotect("NoSystem");
                    LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook.Protect("NoSystem");

                    // The reference is cleared after UnloadBar, so this instance is not used
                    // again.
                    ProgressBar = null;
                }
            }
        }
    }
}
