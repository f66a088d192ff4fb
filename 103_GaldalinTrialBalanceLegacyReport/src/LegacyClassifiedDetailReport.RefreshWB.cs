/*
 * Rebuilds the classified detail report in the active Excel workbook from the trial balance data,
 * advancing a progress bar as it goes. Refresh runs only when both end-of-column and end-of-row
 * lookups are positive. Events, calculation and screen updating are off while it unprotects the
 * workbook, sets up the data connection, prepares helper sheets 1 and 2, fills Sheet1 from the
 * selected groups and moves the results onto sheet 4. Later steps depend on whichever sheet is
 * active. Any exception is traced, reported to the user and the report sheets are hidden. The
 * workbook is reprotected on every exit path.
 */
using Microsoft.Office.Interop.Excel;
using Microsoft.VisualBasic;
using Galdalin.CommonLibrary.Office.Excel;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Office;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.Infrastructure.Enums;
using System;
using System.Collections.Specialized;

namespace Galdalin.TrialBalance.LegacyReports
{
    public partial class LegacyClassifiedDetailReport : LegacyReport
    {

        /// <summary>
        /// The groups parameter is reassigned from GetSelectedGroups before use, so a null argument
        /// is passed to that method rather than used directly.
        /// </summary>
        public override void RefreshWB(_Application myApp, int sheetType, bool isProperty = false, OrderedDictionary groups = null)
        {
            using (new FunctionTimer(null))
            {
                // Set to true only after per-sheet calc mode is switched off and back to false
                // once it is switched on again, so the finally block restores it only when a
                // return or exception left it off.
                bool sheetCalcOff = false;
                try
                {
                    //UPGRADE_INFO (#0590): Chaque module standard contient une variable myApp dont l'étendue globale peut bloquer l'utilisation d'application dans les autres projets.
                    LegacyReportsGlobalVariables.oxlAPP = (Microsoft.Office.Interop.Excel.Application)myApp;

                    _progressBar = ProgressBarFactory();

                    //we want at least on account in the list to refresh the wb
                    if ((LegacyReportsStaticFunctions.EndOfCol()) > 0 && (LegacyReportsStaticFunctions.EndOfRow2()) > 0)
                    {
                        _progressBar.ShowBar();
                        // 10
                        _progressBar.ResetRange(10);

                        // Events, calculation and screen updating are switched off only for this
                        // block and restored when it ends, even on an exception. The per-sheet
                        // calc mode is restored after the block, or in the finally block when
                        // the block is left early or by an exception.
                        using (new ScopeExcelEnableEvents(myApp, false))
                        using (new ScopeExcelCalculation(myApp, Microsoft.Office.Interop.Excel.XlCalculation.xlCalculationManual))
                        using (new ScopeExcelScreenUpdating(myApp, false))
                        {

                            //tag the report type

                            IsPropertyOrCreate = isProperty;

                            LegacyReportsStaticFunctions.SetCalcModeForAllWS(myApp.ActiveWorkbook, false);
                            sheetCalcOff = true;

                            myApp.ActiveWorkbook.Unprotect("NoSystem");

                            // 20
                            _progressBar.Increment();

                            // The two global variables are passed by ref, so Configure can replace
                            // the trial balance id and connection object that later steps read
                            // from those globals.
                            AoDB.Configure((BinderGuid)LegacyReportsGlobalVariables.binderGuid, (WorkpaperGuid)LegacyReportsGlobalVariables.TrialBalanceKeyGuid, ref LegacyReportsGlobalVariables.gTrialBalanceIntID2, ref LegacyReportsGlobalVariables.gConnectionObject2);

                            setTbValues();
                            LegacyReportsStaticFunctions.CheckNeededSheets(myApp.ActiveWorkbook);  //make sure the needed sheets are there

                            LegacyReportsStaticFunctions.SetTBSheetsName(SheetType.CLASSIFIEDDETAIL, myApp.ActiveWorkbook); //renames the active workbook
                            LegacyReportsStaticFunctions.UnprotectTBReportSheet(myApp.ActiveWorkbook);
                            // 30
                            _progressBar.Increment();

                            ((dynamic)myApp.Sheets[1]).Visible = XlSheetVisibility.xlSheetVisible;
                            ((dynamic)myApp.Sheets[2]).Visible = XlSheetVisibility.xlSheetVisible;
                            ((dynamic)myApp.Sheets[3]).Visible = XlSheetVisibility.xlSheetVisible;

                            // The "@" format makes Excel treat columns 2 and 5 of sheet 2 as text,
                            // so values written there later are not turned into numbers or dates.
                            myApp.Sheets[2].Columns[2].NumberFormat = "@";
                            myApp.Sheets[2].Columns[5].NumberFormat = "@";

                            // Unhides sheet 4 from row 14 to the last row; for example, an
                            // EndOfRow2 of 120 gives the range "14:120".
                            myApp.Sheets[4].Rows[14.ToString() + ":" + (LegacyReportsStaticFunctions.EndOfRow2()).ToString()].Hidden = false;

                            // The workbook custom property bShowWPRef picks between updating and
                            // adding the WP reference columns and removing them.
                            // RemoveWPRefcolumns is called again later in either case.
                            if (InteropCDPHelper.GetWorkbookCdpAsBool(LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook, "bShowWPRef") == true)
                            {
                                UpdateWPRefColumns();
                                AddWPRefcolumns();
                            }
                            else
                            {
                                RemoveWPRefcolumns();
                            }

                            // 40
                            _progressBar.Increment();

                            SetHeaderCollectionFromSheet(myApp); //9917

                            // ======================================================
                            myApp.Worksheets["Sheet1"].Activate();
                            // 50
                            _progressBar.Increment();

                            // add the grouping column
                            GroupingID = GetGroupingListId(myApp);

                            // A result of -1 means no grouping list, so the report is not built.
                            // The sheets are hidden and the method returns. The finally block
                            // still turns per-sheet calc mode back on and reprotects the workbook.
                            if (GroupingID == -1)
                            {
                                LegacyReportsStaticFunctions.HideSheets((int)SheetType.CLASSIFIEDDETAIL);
                                LegacyReportsStaticFunctions.HideTBSheets((int)SheetType.CLASSIFIEDDETAIL, myApp.ActiveWorkbook.Sheets);
                                return;
                            }

                            // GetSelectedGroups runs only after the -1 check, so no groups are
                            // selected when the report is abandoned.
                            groups = GetSelectedGroups(groups);

                            // myApp.Cells refers to the active sheet, which is Sheet1 after the
                            // activation above, so only that sheet is cleared before SetSheet1
                            // fills it.
                            myApp.Cells.Clear();

                            // rs may be null. The progress range below then falls back to 0
                            // instead of reading rs.Tables[0].
                            var rs = SetSheet1(groups);

                            // 60
                            _progressBar.Increment();

                            StoreSheetDimension();
                            // ========================================
                            myApp.Worksheets[2].Activate();
                            // The Activate calls around these helpers decide which worksheet is
                            // active during each call, so reordering them changes the sheet each
                            // one runs against.
                            LegacyReportsStaticFunctions.ClearActiveSheet();  // this sheet

                            myApp.Worksheets[1].Activate();

                            LegacyReportsStaticFunctions.ClearAllBorders();

                            myApp.Worksheets[2].Activate();
                            // 70
                            _progressBar.Increment();

                            // The first SetColumn call runs with sheet 2 active. The second call,
                            // later, runs with sheet 4 selected and two true flags.
                            SetColumn(false);

                            // sheet1 column
                            // =========================================

                            myApp.Sheets[1].Activate();
                            // 80
                            _progressBar.Increment();

                            //sheet1 -> 4
                            CopySheet1ToSheetN(2);

                            // 85
                            _progressBar.Increment();

                            //format columns that reference other columns
                            ProcessColumnFormula(4);

                            // cleanup after ref columns to make sure they are hidden
                            RemoveWPRefcolumns();

                            //create the dictionary to link classified code and BS/LS
                            CreateMatrixSheet4Dictionary();

                            // 90
                            _progressBar.Increment();

                            // The first data row of sheet 4 is read once and shared by both
                            // ProcessLSDetailFromRS passes.
                            int first_data_row = GetFirstDataRow(myApp.Sheets[4]);

                            // The bar range is sized to the first table's row count, for example
                            // 250 rows gives a range of 250.
                            _progressBar.ResetRange(rs != null ? rs.Tables[0].Rows.Count : 0);

                            ProcessLSDetailFromRS(first_data_row, rs);
                            // 91
                            _progressBar.ResetRange(1);
                            // The second pass over the same record set uses the false flag and a
                            // progress range of 1. From here the bar is set to fixed values
                            // instead of incremented.
                            ProcessLSDetailFromRS(first_data_row, rs, false);
                            _progressBar.UpdateBar(80);

                            myApp.Sheets[4].Select(Type.Missing);

                            SetColumn(true, true);
                            // 92
                            _progressBar.UpdateBar(82);

                            //comments, resize activecell
                            ProcessJEinTB();

                            // add 'WU' to TB view when WorkUp events are on sheet 5
                            // 93
                            _progressBar.UpdateBar(84);
                            ProcessWUinTB();

                            // 94
                            _progressBar.UpdateBar(86);


                            // unhide any empty accounts
                            // 95
                            _progressBar.UpdateBar(88);

                            // Passes false as the last argument to the lookup of
                            // bHideEmptyAccounts; the result becomes the first argument to
                            // ProcessProperty.
                            bool hideEmpty = InteropCDPHelper.GetCdpAsBool(myApp.ActiveWorkbook, "bHideEmptyAccounts", false);
                            ProcessProperty(hideEmpty, true);

                            // ------------------------------------
                            // if we have gone this far we can assume
                            // that the report was created sucessfully

                            // 96
                            _progressBar.UpdateBar(90);

                            // Selects row 17, column 7 (G17) of the active sheet, which is sheet 4
                            // after the Select call above.
                            myApp.Cells[17, 7].Select();

                            // leave sheet 4 as the activesheet
                            myApp.Sheets[4].Activate();
                            // iColumnViewID is a field set outside this method, so the column view
                            // applied here depends on earlier state.
                            HideTBColumns(iColumnViewID);
                            LegacyReportsStaticFunctions.HideSheets((int)SheetType.CLASSIFIEDDETAIL);

                            // 97
                            _progressBar.UpdateBar(92);
                            LegacyReportsStaticFunctions.HideTBSheets((int)SheetType.CLASSIFIEDDETAIL, myApp.ActiveWorkbook.Sheets);

                            // ProcessColumnFormula(4) runs a second time, after columns are hidden
                            // and the report sheets are hidden.
                            ProcessColumnFormula(4);
                            // 98
                            _progressBar.UpdateBar(94);

                            // Sheets 1 and 2 were made visible at the start because Excel cannot
                            // activate a hidden sheet; they are hidden again once no more
                            // activation is needed.
                            LegacyReportsStaticFunctions.FreezePanes(4);
                            myApp.Sheets[1].Visible = XlSheetVisibility.xlSheetHidden;
                            myApp.Sheets[2].Visible = XlSheetVisibility.xlSheetHidden;

                            // 99
                            _progressBar.UpdateBar(96);

                            // Deleting sheet 2's cells is the last step in the block, so it still
                            // runs with events and screen updating off.
                            myApp.Sheets[2].Cells.Delete(Type.Missing);
                        }

                        // Runs after the scope objects are disposed, so application-level
                        // calculation is already restored when per-sheet calc mode is turned back
                        // on.
                        LegacyReportsStaticFunctions.SetCalcModeForAllWS(myApp.ActiveWorkbook, true);
                        sheetCalcOff = false;

                        // 100
                        _progressBar.UpdateBar(97);
                    }

                    // When the row or column check fails, control reaches this return without
                    // touching calc mode, and the finally block still reprotects the workbook.
                    return;
                }
                catch (Exception excep)
                {
                    // Errors are traced and shown to the user, not rethrown, so callers see a
                    // normal return after a failed refresh.
                    GaldalinTrace.WriteException(excep);
                    ErrorHandler.DisplayMessageBox(MessageId.GRID_CREATION_ERROR, MsgBoxStyle.OkOnly);

                    LegacyReportsStaticFunctions.HideSheets((int)SheetType.CLASSIFIEDDETAIL);
                    // Uses the global application reference assigned at the top of the try block
                    // instead of myApp.
                    LegacyReportsStaticFunctions.HideTBSheets((int)SheetType.CLASSIFIEDDETAIL, LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook.Sheets);
                }
                finally
                {
                    if (sheetCalcOff)
                    {
                        LegacyReportsStaticFunctions.SetCalcModeForAllWS(myApp.ActiveWorkbook, true);
                    }
                    // Runs on every path out of the try block: the skipped refresh, the -1
                    // grouping return, normal completion and an exception.
                    ProtectWBSheet();
                }
            }
        }

    }
}
