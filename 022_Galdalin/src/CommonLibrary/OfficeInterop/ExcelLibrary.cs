using System;
using Excel = Microsoft.Office.Interop.Excel;
using Marshal = System.Runtime.InteropServices.Marshal;
using System.Diagnostics;
using System.Threading;

using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.CommonLibrary.OfficeInterop
{
    /// <summary>
    /// Helper methods for the Excel PIAs
    /// </summary>
    /// <remarks>
    /// Each method fully qualifies the use of the Excel PIA assembly to avoid deploymint issues
    /// with PIAs that have been incorrectly GAC'd.
    /// </remarks>
    public static class ExcelLibrary
    {
        // ========================================================================================
        /// <summary>
        /// Quits a Microsoft Excel instance.
        /// </summary>
        /// <param name="appExcel">A reference to a variable that references a Microsoft Excel instance, which will be set to null.</param>
        public static void QuitExcelInstance(ref Microsoft.Office.Interop.Excel.Application appExcel)
        {
            // A null reference is a no-op, so callers may call this repeatedly or without first
            // checking whether Excel was started.
            if (appExcel != null)
            {
                FunctionTimer ft = new FunctionTimer();
                try
                {
                    try
                    {
                        // A failure in Quit is only traced, so the cleanup below still runs even
                        // if Excel has already gone away.
                        appExcel.Quit();
                    }
                    catch (Exception e)
                    {
                        GaldalinTrace.WriteException(e);
                    }
                }
                finally
                {
                    // The caller's variable is cleared before garbage collection runs, so the COM
                    // reference can be released and the Excel process can exit.
                    appExcel = null;
                    GarbageCollection.RunGC();
                    ft.Dispose();
                }
            }
        }

        // ========================================================================================
        /// <summary>
        /// Call Excel code once conditions are right.
        /// </summary>
        /// <param name="excelWorkbook">A valid Excel workbook.</param>
        /// <remarks>
        /// <para>There is a delay between opening an Excel Instance and
        /// executing Excel code. This requires 
        /// waiting and polling a little: the workbook name is read until it succeeds,
        /// sleeping a second after each failed attempt.</para>
        /// </remarks>
        public static void WaitForExcel(Excel.Workbook excelWorkbook)
        {
            // Trace function header
            using (FunctionTimer ft = new FunctionTimer())
            {
                // The number 10 is the number of attempts to mage the delay so the workbook is opened and can be saved.
                for (int i = 0; i < 10; i++)
                {
                    // Reading Name throws while Excel is still busy; success means the workbook is
                    // ready for further calls.
                    try
                    {
                        // Method of checking workbook open code from http://www.excelforum.com/excel-programming/663394-interop-application-busy.html 
                        string wbkname = excelWorkbook.Name;
                        // break when worbkook is open
                        break;
                    }
                    catch (Exception e)
                    {
                        // If all ten attempts fail, the method returns silently after about ten
                        // seconds, so callers must not assume Excel is ready.
                        GaldalinTrace.WriteException(e);
                        try
                        {
                            System.Threading.Thread.Sleep(1000);
                        }
                        catch
                        {
                            // Ignore Sleep exception
                        }
                    }
                }
            }
        }
    }
}
