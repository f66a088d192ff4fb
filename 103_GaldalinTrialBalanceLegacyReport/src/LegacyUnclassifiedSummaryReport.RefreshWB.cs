/*
 * Rebuilds the unclassified summary report in the open Excel workbook for one sheet type.
 * RefreshWB first switches off events, screen updating and automatic calculation, unprotects the
 * workbook and connects to the trial balance data. It then reads the grouping list ID and the set
 * of groups from the workbook, wipes the working sheets and refills them through the class's
 * sheet, column, group and property steps. Excel state is held in shared static globals, so every
 * helper works on the same application object. A finally block restores the saved Excel settings,
 * closes the progress bar and protects the workbook again on every exit path.
 */
namespace Galdalin.TrialBalance.LegacyReports
{
    using System;
    using System.Collections.Specialized;
    using Galdalin.CommonLibrary;
    using Galdalin.CommonLibrary.Tracing;
    using Galdalin.TrialBalance.BL;
    using Galdalin.TrialBalance.Data;
    using Galdalin.TrialBalance.DAL;
    using Galdalin.TrialBalance.Infrastructure;
    using Galdalin.TrialBalance.Infrastructure.Enums;
    using Galdalin.TrialBalance.Infrastructure.Interfaces;
    using Galdalin.TrialBalance.LegacyReports.Helpers;
    using UpgradeHelpers.VB6.DB.ADO;

    public partial class LegacyUnclassifiedSummaryReport : LegacyReport
    {
        public override void RefreshWB(Microsoft.Office.Interop.Excel._Application myApp, int sheetType, bool isProperty = false, OrderedDictionary groups = null)
        {
            // The timer wraps the whole refresh, so the measured time includes the early returns
            // and the error path.
            using (new FunctionTimer())
            {
                OrderedDictionary groupCollection = null;
                IProgressBar frmProgress = ProgressBarFactory();
                bool EnableEventsOldVal = false;
                int CalculationOldVal = 0;
                bool ScreenUpdatingOldVal = true;
                // This flag stays false until the three old Excel settings have really been read,
                // so the finally block never writes the defaults above back into Excel.
                bool bSettingsSaved = false;
                try
                {
                    // All later calls go through this shared global rather than myApp, so the
                    // static helpers used below act on the same Excel instance.
                    LegacyReportsGlobalVariables.oxlAPP = (Microsoft.Office.Interop.Excel.Application)myApp;
                    ADORecordSetHelper recTypeHelper = null;
                    recTypeHelper = new UpgradeHelpers.VB6.DB.ADO.ADORecordSetHelper(string.Empty);

                    // The rebuild runs only when both end-of-data helpers return a positive value;
                    // otherwise nothing changes except the finally block's progress bar calls and
                    // re-protection of the workbook.
                    if (LegacyReportsStaticFunctions.EndOfCol(null) > 0 && LegacyReportsStaticFunctions.EndOfRow2(null) > 0)
                    {
                        frmProgress.ShowBar();
                        // The old values are captured before anything is changed, and
                        // bSettingsSaved is set only after all three are read.
                        EnableEventsOldVal = LegacyReportsGlobalVariables.oxlAPP.EnableEvents;
                        CalculationOldVal = (int)LegacyReportsGlobalVariables.oxlAPP.Calculation;
                        ScreenUpdatingOldVal = LegacyReportsGlobalVariables.oxlAPP.ScreenUpdating;
                        bSettingsSaved = true;
                        LegacyReportsGlobalVariables.oxlAPP.EnableEvents = false;
                        // Manual calculation, no events and no screen updating keep Excel from
                        // reacting to every cell write during the rebuild.
                        LegacyReportsGlobalVariables.oxlAPP.Calculation = Microsoft.Office.Interop.Excel.XlCalculation.xlCalculationManual;
                        LegacyReportsGlobalVariables.oxlAPP.ScreenUpdating = false;
                        // Both values are kept in fields, and bPropertyOrCreate decides below
                        // whether the caller's groups are used.
                        iWPType = sheetType;
                        bPropertyOrCreate = isProperty;
                        LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook.Unprotect("NoSystem");
                        // Configure fills the trial balance ID and the connection through ref
                        // parameters, so it must run before setTbValues and GetTbType use them.
                        AoDB.Configure(LegacyReportsGlobalVariables.binderGuid, LegacyReportsGlobalVariables.TrialBalanceKeyGuid, ref LegacyReportsGlobalVariables.gTrialBalanceIntID, ref LegacyReportsGlobalVariables.gConnectionObject);
                        // The second global ID and connection are set to the same values that
                        // Configure just produced.
                        LegacyReportsGlobalVariables.gTrialBalanceIntID2 = LegacyReportsGlobalVariables.gTrialBalanceIntID;
                        LegacyReportsGlobalVariables.gConnectionObject2 = LegacyReportsGlobalVariables.gConnectionObject;
                        setTbValues();
                        recTypeHelper = LegacyReportsGlobalVariables.gConnectionObject.GetTbType(LegacyReportsGlobalVariables.gTrialBalanceIntID);
                        // Required sheets are checked, named for this sheet type and unprotected
                        // before any sheet is indexed by position below.
                        LegacyReportsStaticFunctions.CheckNeededSheets(LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook);
                        LegacyReportsStaticFunctions.SetTBSheetsName((Galdalin.TrialBalance.Infrastructure.Enums.SheetType)sheetType, LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook);
                        LegacyReportsStaticFunctions.UnprotectTBReportSheet(LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook);
                        ((Microsoft.Office.Interop.Excel.Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[1]).Visible = Microsoft.Office.Interop.Excel.XlSheetVisibility.xlSheetVisible;
                        ((Microsoft.Office.Interop.Excel.Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[2]).Visible = Microsoft.Office.Interop.Excel.XlSheetVisibility.xlSheetVisible;
                        ((Microsoft.Office.Interop.Excel.Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[3]).Visible = Microsoft.Office.Interop.Excel.XlSheetVisibility.xlSheetVisible;
                        // Columns 2 and 5 of the second sheet are set to the text format "@", and
                        // only when they do not have it already, so values written there later are
                        // not turned into numbers.
                        if (Convert.ToString(((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[2]).Columns[2]).NumberFormat) != "@")
                        {
                            ((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[2]).Columns[2]).NumberFormat = "@";
                        }

                        if (Convert.ToString(((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[2]).Columns[5]).NumberFormat) != "@")
                        {
                            ((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[2]).Columns[5]).NumberFormat = "@";
                        }

                        // Rows from 14 to the last data row of the fourth sheet are unhidden; if
                        // EndOfRow2 returns 120 the range text is "14:120".
                        frmProgress.UpdateBar(10);
                        ((Microsoft.Office.Interop.Excel.Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[4]).
                        Rows[14.ToString() + ":" + LegacyReportsStaticFunctions.EndOfRow2(null).ToString(), Type.Missing].Hidden = false;
                        // Only sheet type 6 adds or removes the WP reference columns, according to
                        // the workbook's bShowWPRef custom property.
                        if (sheetType == 6)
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
                        ((Microsoft.Office.Interop.Excel._Worksheet)LegacyReportsGlobalVariables.oxlAPP.Worksheets["Sheet1"]).Activate();
                        // When the pivot table exists, the grouping ID comes from the first item
                        // of its UID field; otherwise it comes from cell row 8, column 5 of the
                        // first sheet.
                        if (LegacyReportsStaticFunctions.IsPivotTableExist("PivotTable1"))
                        {
                            GroupingID = Galdalin.CommonLibrary.GaldalinConvert.ToInt32(((Microsoft.Office.Interop.Excel._Worksheet)LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook.Worksheets[1]).PivotTables(
                            "PivotTable1").PivotFields("UID").
                            PivotItems(1).Value);

                            // If the grouping list is not found, the sheets are hidden and the
                            // method returns; the finally block still restores the settings and
                            // protects the workbook again.
                            if (GroupingListHelper.WarnUserIfGroupingListIdNotExist(LegacyReportsGlobalVariables.gConnectionObject, GroupingID))
                            {
                                LegacyReportsStaticFunctions.HideSheets(sheetType);
                                LegacyReportsStaticFunctions.HideTBSheets(sheetType, LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook.Sheets);

                                return;
                            }

                            // When called for a property or create, the caller's groups are used
                            // unchanged, null included.
                            if (bPropertyOrCreate)
                            {
                                groupCollection = groups;
                            }
                            else
                            {
                                // Sheet types 5 to 7 use the LS group collection, and every other
                                // type uses all items of the RootID1 pivot field.
                                if (sheetType >= 5 && sheetType <= 7)
                                {
                                    groupCollection = LegacyReportsStaticFunctions.GetLSGroupCollection();
                                }
                                else
                                {
                                    groupCollection = LegacyReportsStaticFunctions.PivotItemsToCollection(((Microsoft.Office.Interop.Excel._Worksheet)LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook.Worksheets[1]).PivotTables("PivotTable1").PivotFields("RootID1").PivotItems(Type.Missing));
                                }
                            }
                        }
                        else
                        {
                            // Text in that cell that is not a whole number makes Convert.ToInt32
                            // throw, which ends in the catch block and its error message.
                            GroupingID = Convert.ToInt32(Convert.ToString(((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[1]).Cells[8, 5]).Text));

                            if (GroupingListHelper.WarnUserIfGroupingListIdNotExist(LegacyReportsGlobalVariables.gConnectionObject, GroupingID))
                            {
                                LegacyReportsStaticFunctions.HideSheets(sheetType);
                                LegacyReportsStaticFunctions.HideTBSheets(sheetType, LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook.Sheets);

                                return;
                            }

                            if (bPropertyOrCreate)
                            {
                                groupCollection = groups;
                            }
                            else
                            {
                                // Without a pivot table the selected groups are read from the
                                // database for this trial balance and grouping ID.
                                groupCollection = LegacyReportsStaticFunctions.GetSelectedGroups(LegacyReportsGlobalVariables.gConnectionObject, LegacyReportsGlobalVariables.gTrialBalanceIntID, GroupingID);
                            }
                        }

                        frmProgress.UpdateBar(20);
                        // This clears every cell of the active sheet, Sheet1, before SetSheet1
                        // writes it again from the group collection.
                        LegacyReportsGlobalVariables.oxlAPP.Cells.Clear();
                        SetSheet1(sheetType, groupCollection);
                        StoreSheetDimension(sheetType);

                        ((Microsoft.Office.Interop.Excel._Worksheet)LegacyReportsGlobalVariables.oxlAPP.Worksheets[2]).Activate();
                        LegacyReportsStaticFunctions.ClearActiveSheet();
                        ((Microsoft.Office.Interop.Excel._Worksheet)LegacyReportsGlobalVariables.oxlAPP.Worksheets[1]).Activate();
                        LegacyReportsStaticFunctions.ClearAllBorders();
                        ((Microsoft.Office.Interop.Excel._Worksheet)LegacyReportsGlobalVariables.oxlAPP.Worksheets[2]).Activate();
                        SetColumn(sheetType, false, false);
                        ((Microsoft.Office.Interop.Excel._Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[1]).Activate();
                        frmProgress.UpdateBar(30);
                        CopySheet1ToSheetN(4, 2);
                        ProcessColumnFormula(4);
                        frmProgress.UpdateBar(40);
                        frmProgress.UpdateBar(50);
                        ProcessLSGroup(14, true);
                        frmProgress.UpdateBar(60);
                        CreateMatrixSheet4Dictionary();
                        SysLSNSheet2(sheetType);
                        frmProgress.UpdateBar(70);
                        SetColumn(sheetType, true, true);
                        // Two custom properties are converted to bool here, while bHideEmptyGroups
                        // is passed on as the property object itself.
                        var HideEmptyAccounts = Convert.ToBoolean(LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook.CustomDocumentProperties["bHideEmptyAccounts"].Value);
                        var PrintASBlackWhite = Convert.ToBoolean(LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook.CustomDocumentProperties["bPrintASBlackWhite"].Value);
                        ProcessProperty(sheetType, LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook.CustomDocumentProperties["bHideEmptyGroups"], HideEmptyAccounts, true, PrintASBlackWhite);
                        frmProgress.UpdateBar(80);
                        // The cell at row 17, column 7 is selected before the view moves to the
                        // fourth sheet.
                        LegacyReportsGlobalVariables.oxlAPP.Cells[17, 7].Select();
                        ((Microsoft.Office.Interop.Excel._Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[4]).Activate();
                        // Columns are hidden for the column view held in iColumnViewID.
                        HideTBColumns(sheetType, iColumnViewID);
                        LegacyReportsStaticFunctions.HideSheets(sheetType);
                        LegacyReportsStaticFunctions.HideTBSheets(sheetType, LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook.Sheets);
                        // Column formulas on sheet 4 are processed again after the hiding steps,
                        // then panes are frozen and the first two sheets are hidden.
                        ProcessColumnFormula(4);
                        LegacyReportsStaticFunctions.FreezePanes(4);
                        ((Microsoft.Office.Interop.Excel.Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[1]).Visible = Microsoft.Office.Interop.Excel.XlSheetVisibility.xlSheetHidden;
                        ((Microsoft.Office.Interop.Excel.Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[2]).Visible = Microsoft.Office.Interop.Excel.XlSheetVisibility.xlSheetHidden;
                        // After the 90 percent update, all cells of the hidden second sheet are
                        // deleted.
                        frmProgress.UpdateBar(90);
                        ((Microsoft.Office.Interop.Excel.Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[2]).Cells.Delete();
                        LegacyReportsGlobalVariables.oxlAPP.Calculation = Microsoft.Office.Interop.Excel.XlCalculation.xlCalculationAutomatic;
                        LegacyReportsGlobalVariables.oxlAPP.EnableEvents = true;
                        // The saved calculation mode and event setting captured before the rebuild
                        // are put back here, so the workbook ends in the state the user had. The
                        // finally block also restores them for the early returns and the catch
                        // block.
                        LegacyReportsGlobalVariables.oxlAPP.Calculation = (Microsoft.Office.Interop.Excel.XlCalculation)CalculationOldVal;
                        LegacyReportsGlobalVariables.oxlAPP.EnableEvents = EnableEventsOldVal;
                    }
                }
                catch (Exception ex)
                {
                    // An error is traced, reported with the cannot-refresh message and followed by
                    // hiding the sheets; the finally block still runs afterwards.
                    GaldalinTrace.WriteException(ex);
                    ErrorHandler.DisplayMessageBox(MessageId.TrialBalance_E_CannotCreateRefresh);
                    LegacyReportsStaticFunctions.HideSheets(sheetType);
                    LegacyReportsStaticFunctions.HideTBSheets(sheetType, LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook.Sheets);
                }
                finally
                {
                    // Settings are restored only if they were captured, which covers the early
                    // returns, the error path and the normal end.
                    if (bSettingsSaved)
                    {
                        LegacyReportsGlobalVariables.oxlAPP.Calculation = (Microsoft.Office.Interop.Excel.XlCalculation)CalculationOldVal;
                        LegacyReportsGlobalVariables.oxlAPP.EnableEvents = EnableEventsOldVal;
                        LegacyReportsGlobalVariables.oxlAPP.ScreenUpdating = ScreenUpdatingOldVal;
                    }

                    frmProgress.UpdateBar(100);
                    frmProgress.UnloadBar();
                    // The workbook is unprotected and protected again with the same password, so
                    // it is left protected whichever path was taken.
                    LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook.Unprotect("NoSystem");
                    LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook.Protect("NoSystem");
                    frmProgress = null;
                }
            }
        }
    }
}
