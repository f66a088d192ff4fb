/*
 * Rebuilds a classified subgroup trial balance report inside the active Excel workbook. RefreshWB
 * stores the Excel application in a shared global and reconnects to the database. It then reads
 * the grouping list ID from a pivot table or from a cell on the first sheet and picks which group
 * collection to report on. After that it runs a fixed sequence of helpers that fill sheet 1, copy
 * it to sheet 4, and apply formulas, column settings and sheet visibility. Excel events,
 * calculation and screen updating are switched off while it works and restored in the finally
 * block, which also unloads the progress bar and re-protects the workbook.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using UpgradeHelpers.Helpers;
using UpgradeHelpers.VB6.DB;
using Microsoft.Office.Interop;
using System.Collections.Specialized;
using Microsoft.Office.Core;
using System.Windows.Forms;
using Galdalin.TrialBalance.LegacyReports.BusinessLayer;
using Galdalin.TrialBalance.LegacyReports.BusinessLayer.Office;
using UpgradeHelpers.VB6.DB.ADO;
using Galdalin.Common.Threading;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.Infrastructure.Enums;
using Galdalin.TrialBalance.BL;
using UpgradeHelpers.VB6;
using Galdalin.TrialBalance.Infrastructure.Interfaces;
using Galdalin.TrialBalance.LegacyReports.Helpers;
using Galdalin.CommonLibrary;

namespace Galdalin.TrialBalance.LegacyReports
{
    public partial class LegacyClassifiedSubgroupReport : LegacyReport
    {
        /// <summary>
        /// myApp is cast to the full Application type and put in the shared global, so every static
        /// helper called later works on the same Excel instance. When isProperty is true, the
        /// caller's groups collection is used as given; otherwise groups is ignored and the
        /// collection comes from the workbook or the database.
        /// </summary>
        public override void RefreshWB(Microsoft.Office.Interop.Excel._Application myApp, int sheetType, bool isProperty = false, OrderedDictionary groups = null)
        {
            // The whole body sits inside this using scope, so the timer is disposed on every exit
            // path, including the early returns and the catch.
            using (new FunctionTimer((Func<string>)null)) {
                bool bEventState = false;
                int lCalcState = (int)Microsoft.Office.Interop.Excel.XlCalculation.xlCalculationManual;
                bool bScreenState = true;
                // Stays false until all three Excel settings have been read, so the finally block
                // never writes the placeholder defaults above back into Excel.
                bool bStateSaved = false;
                try {
                    OrderedDictionary collGroup = null;
                    LegacyReportsGlobalVariables.oxlAPP = (Microsoft.Office.Interop.Excel.Application)myApp;

                    // Filled by SetSheet1 and later handed to ProcessLSSubGroupFromRS, which
                    // builds the subgroup rows from it.
                    UpgradeHelpers.VB6.DB.ADO.ADORecordSetHelper datBound = null;


                    // Runs before the emptiness check, so the progress bar exists when the finally
                    // block updates and unloads it, even when nothing is rebuilt.
                    CreateProBarIfNotExist();

                    // If either end-of-column or end-of-row returns zero, the whole rebuild is
                    // skipped; the finally block still runs and re-protects the workbook.
                    if (LegacyReportsStaticFunctions.EndOfCol() > 0 && LegacyReportsStaticFunctions.EndOfRow2() > 0)
                    {
                        _progressBar.ShowBar();

                        _progressBar.UpdateBar(5);
                        //turn off the events
                        bEventState = LegacyReportsGlobalVariables.oxlAPP.EnableEvents;
                        // The current settings are read before any of them are changed; reading
                        // them after the assignments below would capture the temporary values
                        // instead.
                        lCalcState = (int)LegacyReportsGlobalVariables.oxlAPP.Calculation;
                        bScreenState = LegacyReportsGlobalVariables.oxlAPP.ScreenUpdating;
                        bStateSaved = true;
                        LegacyReportsGlobalVariables.oxlAPP.EnableEvents = false;
                        LegacyReportsGlobalVariables.oxlAPP.Calculation = Microsoft.Office.Interop.Excel.XlCalculation.xlCalculationManual;
                        LegacyReportsGlobalVariables.oxlAPP.ScreenUpdating = false;

                        // Both values are stored on the instance, so the branches below and the
                        // helpers called later see the same sheet type and mode.
                        iWPType = sheetType;
                        bPropertyOrCreate = isProperty;

                        //unprotect the workbook
                        LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook.Unprotect("NoSystem");

                        _progressBar.UpdateBar(10);

                        //generate new gConnectionObject

                        AoDB.Configure(LegacyReportsGlobalVariables.binderGuid, LegacyReportsGlobalVariables.TrialBalanceKeyGuid, ref LegacyReportsGlobalVariables.gTrialBalanceIntID, ref LegacyReportsGlobalVariables.gConnectionObject);
                        // The secondary globals mirror the ID and connection that Configure has
                        // just set through its ref parameters, so code reading either pair sees
                        // the same values.
                        LegacyReportsGlobalVariables.gTrialBalanceIntID2 = LegacyReportsGlobalVariables.gTrialBalanceIntID;
                        LegacyReportsGlobalVariables.gConnectionObject2 = LegacyReportsGlobalVariables.gConnectionObject;
                        setTbValues();

                        LegacyReportsStaticFunctions.CheckNeededSheets(LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook);
                        LegacyReportsStaticFunctions.SetTBSheetsName((SheetType)sheetType, LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook);
                        LegacyReportsStaticFunctions.UnprotectTBReportSheet(LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook);

                        // Sheets 1 to 3 are made visible so they can be activated and written;
                        // sheets 1 and 2 are hidden again near the end.
                        LegacyReportsGlobalVariables.oxlAPP.Sheets[1].Visible = Microsoft.Office.Interop.Excel.XlSheetVisibility.xlSheetVisible;
                        LegacyReportsGlobalVariables.oxlAPP.Sheets[2].Visible = Microsoft.Office.Interop.Excel.XlSheetVisibility.xlSheetVisible;
                        LegacyReportsGlobalVariables.oxlAPP.Sheets[3].Visible = Microsoft.Office.Interop.Excel.XlSheetVisibility.xlSheetVisible;

                        
                        // "@" is Excel's text format, so values in this column are stored as text
                        // rather than turned into numbers; the check skips the write when the
                        // format is already set. Column 5 below gets the same treatment.
                        if (Convert.ToString(((Microsoft.Office.Interop.Excel.Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[2]).Columns[2].NumberFormat) != "@")
                        {

                            ((Microsoft.Office.Interop.Excel.Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[2]).Columns[2].NumberFormat = "@";
                        }


                        if (Convert.ToString(((Microsoft.Office.Interop.Excel.Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[2]).Columns[5].NumberFormat) != "@")
                        {

                            ((Microsoft.Office.Interop.Excel.Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[2]).Columns[5].NumberFormat = "@";
                        }



                        _progressBar.UpdateBar(20);

                        //unhide blank row ws4
                        ((Microsoft.Office.Interop.Excel.Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[4]).Rows[14 + ":" + LegacyReportsStaticFunctions.EndOfRow2().ToString(), System.Type.Missing].Hidden = false;

                        // if report is rslscsg
                        if (sheetType == 6)
                        {

                            // Only sheet type 6 consults the workbook's bShowWPRef custom
                            // property, which decides whether the WP reference columns are added
                            // or removed.
                            if (Convert.ToBoolean(LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook.CustomDocumentProperties["bShowWPRef"]))
                            {

                                AddWPRefcolumns();

                            }
                            else
                            {
                                RemoveWPRefcolumns();
                            }
                        }

                        // The header collection is read from the sheet before the Cells.Clear call
                        // further down wipes the active sheet.
                        SetHeaderCollectionFromSheet(myApp);
                        _progressBar.UpdateBar(25);
                        ((Microsoft.Office.Interop.Excel._Worksheet)LegacyReportsGlobalVariables.oxlAPP.Worksheets["Sheet1"]).Activate();
                        // The grouping ID comes from the first item of the pivot table's UID field
                        // when PivotTable1 exists; otherwise it is read from row 8, column 5 of
                        // sheet 1.
                        if (LegacyReportsStaticFunctions.IsPivotTableExist("PivotTable1"))
                        {
                            GroupingID = Galdalin.CommonLibrary.GaldalinConvert.ToInt32(((Microsoft.Office.Interop.Excel.Worksheet)LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook.Worksheets[1]).PivotTables("PivotTable1").PivotFields("UID").PivotItems(1).Value);
                            // When this returns true, the sheets are hidden and the method returns
                            // early; the finally block still restores Excel settings and
                            // re-protects the workbook.
                            if(Helpers.GroupingListHelper.WarnUserIfGroupingListIdNotExist(LegacyReportsGlobalVariables.gConnectionObject,GroupingID))
                            {
                                // close hidden sheets
                                LegacyReportsStaticFunctions.HideSheets(sheetType);
                                LegacyReportsStaticFunctions.HideTBSheets(sheetType, LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook.Sheets);
                                return;
                            }

                            if (bPropertyOrCreate)
                            {
                                collGroup = groups;
                            }
                            else
                            {



                                // Sheet types 5 to 7 and 12 to 14 both take the LS group
                                // collection; every other type builds its collection from the
                                // items of the pivot's RootID1 field.
                                if (sheetType >= 5 && sheetType <= 7)
                                {
                                    collGroup = LegacyReportsStaticFunctions.GetLSGroupCollection();
                                }
                                else if (sheetType >= 12 && sheetType <= 14)
                                {
                                    collGroup = LegacyReportsStaticFunctions.GetLSGroupCollection();
                                }
                                else
                                {
                                    collGroup = LegacyReportsStaticFunctions.PivotItemsToCollection(((Microsoft.Office.Interop.Excel.Worksheet)LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook.Worksheets[1]).PivotTables("PivotTable1").PivotFields("RootID1").PivotItems());
                                }
                            }
                        }
                        else
                        {
                            // Convert.ToInt32 throws a FormatException when the cell text is not a
                            // number. For example, an empty cell gives "", which is caught below
                            // and reported with the create-failure message.
                            GroupingID = Convert.ToInt32(((Microsoft.Office.Interop.Excel.Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[1]).Cells[8, 5].Text.ToString());
                            if (Helpers.GroupingListHelper.WarnUserIfGroupingListIdNotExist(LegacyReportsGlobalVariables.gConnectionObject, GroupingID))
                            {
                                // close hidden sheets
                                LegacyReportsStaticFunctions.HideSheets(sheetType);
                                LegacyReportsStaticFunctions.HideTBSheets(sheetType, LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook.Sheets);
                                return;
                            }

                            if (bPropertyOrCreate)
                            {
                                collGroup = groups;
                            }
                            else
                            {
                                // Without a pivot table, the selected groups are loaded from the
                                // database for this trial balance and grouping ID.
                                collGroup = LegacyReportsStaticFunctions.GetSelectedGroups(LegacyReportsGlobalVariables.gConnectionObject, LegacyReportsGlobalVariables.gTrialBalanceIntID, (int)GroupingID);
                            }

                        }
                        // Clears the sheet activated above as Sheet1 before SetSheet1 refills it.
                        LegacyReportsGlobalVariables.oxlAPP.Cells.Clear();
                        _progressBar.UpdateBar(35);

                        // SetSheet1 fills sheet 1 for the chosen groups and returns the recordset
                        // used again at the subgroup step.
                        datBound = SetSheet1(sheetType, collGroup);

                        //store dimension
                        StoreSheetDimension(sheetType);

                        ((Microsoft.Office.Interop.Excel._Worksheet)LegacyReportsGlobalVariables.oxlAPP.Worksheets[2]).Activate();
                        // ClearActiveSheet and ClearAllBorders work on whichever sheet is active,
                        // so the activations around them decide the target. Sheet 2 is emptied,
                        // sheet 1 loses its borders, and SetColumn then runs with sheet 2 active.
                        LegacyReportsStaticFunctions.ClearActiveSheet();
                        ((Microsoft.Office.Interop.Excel._Worksheet)LegacyReportsGlobalVariables.oxlAPP.Worksheets[1]).Activate();
                        LegacyReportsStaticFunctions.ClearAllBorders();
                        ((Microsoft.Office.Interop.Excel._Worksheet)LegacyReportsGlobalVariables.oxlAPP.Worksheets[2]).Activate();
                        SetColumn(sheetType, false, false);
                        ((Microsoft.Office.Interop.Excel._Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[1]).Activate();

                        // Sheet 1 is copied to sheet 4 and its column formulas are applied before
                        // the matrix dictionary is built from sheet 4.
                        CopySheet1ToSheetN(4, 2);
                        ProcessColumnFormula(4);

                        _progressBar.UpdateBar(40);
                        CreateMatrixSheet4Dictionary();

                        // Subgroup rows start at row 14, the same row from which sheet 4's rows
                        // were unhidden earlier.
                        ProcessLSSubGroupFromRS(14, datBound);

                        // SetColumn runs a second time with both flags true, now that the subgroup
                        // rows exist.
                        SetColumn(sheetType, true, true);

                        _progressBar.UpdateBar(50);

                        ((Microsoft.Office.Interop.Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[17, 7]).Select();
                        ((Microsoft.Office.Interop.Excel._Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[4]).Activate();

                        // iColumnViewID is not set in this method, so the columns hidden depend on
                        // its value on the instance.
                        HideTBColumns(sheetType, iColumnViewID);
                        LegacyReportsStaticFunctions.HideSheets(sheetType);
                        LegacyReportsStaticFunctions.HideTBSheets(sheetType, LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook.Sheets);


                        _progressBar.UpdateBar(65);


                        // Column formulas are applied again because sheet 4 has changed since the
                        // first pass: subgroup rows were added and columns were set and hidden.
                        ProcessColumnFormula(4);
                        LegacyReportsStaticFunctions.FreezePanes(4);

                        ((Microsoft.Office.Interop.Excel.Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[1]).Visible = Microsoft.Office.Interop.Excel.XlSheetVisibility.xlSheetHidden;
                        ((Microsoft.Office.Interop.Excel.Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[2]).Visible = Microsoft.Office.Interop.Excel.XlSheetVisibility.xlSheetHidden;

                        ((Microsoft.Office.Interop.Excel.Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[2]).Cells.Delete();



                        // Sheet 2 has been emptied and hidden, and sheet 1 hidden, so only the
                        // report sheets remain visible.
                        _progressBar.UpdateBar(75);



                        // Restore Calc & Enable Events
                        LegacyReportsGlobalVariables.oxlAPP.Calculation = Microsoft.Office.Interop.Excel.XlCalculation.xlCalculationAutomatic;
                        LegacyReportsGlobalVariables.oxlAPP.EnableEvents = true;
                        // Writes back the values captured at the start. Calculation is set to
                        // automatic just above first, so a workbook captured in manual mode passes
                        // through automatic before returning to manual.
                        LegacyReportsGlobalVariables.oxlAPP.Calculation = (Microsoft.Office.Interop.Excel.XlCalculation)lCalcState;
                        LegacyReportsGlobalVariables.oxlAPP.EnableEvents = bEventState;
                        //reset the progressbar
                        _progressBar.UpdateBar(100);

                    }







                }
                catch (Exception e)
                {


                    // The exception is logged, a failure message is shown and the sheets are
                    // hidden; it is not rethrown, so callers see a normal return.
                    GaldalinTrace.WriteException(e);
                    ErrorHandler.DisplayMessageBox(MessageId.MsgLSWizardCreateFailure);
                    //close hidden sheets
                    LegacyReportsStaticFunctions.HideSheets(sheetType);
                    LegacyReportsStaticFunctions.HideTBSheets(sheetType, LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook.Sheets);

                }
                finally
                {
                    // Restores the settings whenever they were captured, including when an
                    // exception was thrown after the capture.
                    if (bStateSaved)
                    {
                        LegacyReportsGlobalVariables.oxlAPP.EnableEvents = bEventState;
                        LegacyReportsGlobalVariables.oxlAPP.Calculation = (Microsoft.Office.Interop.Excel.XlCalculation)lCalcState;
                        LegacyReportsGlobalVariables.oxlAPP.ScreenUpdating = bScreenState;
                    }
                    //reset the progressbar
                    _progressBar.UpdateBar(100);
                    //unload the progress bar
                    _progressBar.UnloadBar();

                    // Unprotecting and then protecting with the same password applies protection
                    // with default options, whether or not the workbook was protected at this
                    // point, for example after an early return.
                    LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook.Unprotect("NoSystem");
                    LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook.Protect("NoSystem", Type.Missing, Type.Missing);
                    // Cleared after unloading, so this instance no longer refers to the unloaded
                    // bar.
                    _progressBar = null;
                }


            }
        }


    }
}
