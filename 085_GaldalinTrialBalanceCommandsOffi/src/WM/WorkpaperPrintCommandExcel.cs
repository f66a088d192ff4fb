/*
 * Prints an Excel workpaper, optionally on a named printer, with Excel events disabled throughout.
 * It sets the print area for the workpaper and for the tickmark sheet. It then prints the whole
 * workbook, or, for LS reports with a sheet type excluded, the visible sheets one by one.
 */
using System;
using System.Linq;
using Microsoft.Office.Interop.Excel;
using Galdalin.CommonLibrary.Office.Excel;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TrialBalance.BL.Office;
using Galdalin.TrialBalance.BL.Office.Excel;
using Galdalin.TrialBalance.LegacyReports;
using Microsoft.CSharp.RuntimeBinder;


namespace Galdalin.TrialBalance.Commands.Office.WM
{

    public static class WorkpaperPrintCommandExcel
    {
        public static void InvokeFromWM(ICommandContextExcel commandContext, string printerName, string portName, bool printTickMarkSheet = true, bool printCustomSheet = true)
        {

            using (ScopeExcelEnableEvents scopeEnableEvents = new ScopeExcelEnableEvents(commandContext.ExcelApp, false))
            {

                // An empty printer name keeps the current printer.
                if (!string.IsNullOrEmpty(printerName))
                {
                    ExcelGlobalFunctions.SetPrinter(commandContext.ExcelApp, printerName, portName);
                }

                // Print-area failures are logged and swallowed so that printing still happens.
                // Screen updating is off only while the area is set.
                try
                {
                    using (ScopeExcelScreenUpdating scopedScreenUpdate = new ScopeExcelScreenUpdating(commandContext.ExcelApp, false))
                    {
                        Printing.SetPrintArea(commandContext);
                    }
                }
                catch (Exception ex)
                {
                    //Catch all exceptions in setting the print area we don't want to stop the print command
                    GaldalinTrace.WriteException(ex);
                }

                ExcelTickmarkHelper.SetPrintArea4TickmarkSheet(commandContext.ExcelApp);

                if (!commandContext.Workpaper.IsLSReport || (printTickMarkSheet && printCustomSheet))
                {
                    // Prints one collated copy of the whole workbook, because the third argument
                    // is Copies and the seventh is Collate.
                    commandContext.Workbook.PrintOut(Type.Missing, Type.Missing, 1, Type.Missing, Type.Missing, Type.Missing, true, Type.Missing);
                }
                else
                {
                    bool printCoverSheet = true;

                    // Walks the active workbook's visible worksheets in order, so hidden sheets
                    // never print.
                    foreach (_Worksheet sheet in commandContext.ExcelApp.ActiveWorkbook.Worksheets.Cast<_Worksheet>().Where(sheet => sheet.Visible == XlSheetVisibility.xlSheetVisible))
                    {
                        //print out normal
                        if (printCoverSheet)
                        {
                            // The first visible sheet is always printed as the cover, whatever its
                            // name or the flags.
                            sheet.PrintOut(Type.Missing, Type.Missing, 1, Type.Missing, Type.Missing, Type.Missing, true, Type.Missing);

                            printCoverSheet = false;
                            continue;
                        }

                        // ToUpper makes the name match case-insensitive. For example, with
                        // printTickMarkSheet false and printCustomSheet true, visible sheets
                        // Cover, Data and Tickmarks print only Cover and Data.
                        if (sheet.Name.ToUpper() == "TICKMARKS")
                        {
                            if (printTickMarkSheet)
                            {
                                sheet.PrintOut(Type.Missing, Type.Missing, 1, Type.Missing, Type.Missing, Type.Missing, true, Type.Missing);
                            }
                        }
                        else
                        {
                            if (printCustomSheet)
                            {
                                sheet.PrintOut(Type.Missing, Type.Missing, 1, Type.Missing, Type.Missing, Type.Missing, true, Type.Missing);
                            }
                        }
                    }
                }

            }

        }
    }
}
