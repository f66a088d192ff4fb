// Plays Excel for the TorreZa Excel workbook (011): Excel's VSTO 2005 runtime creates the customization's entry class
// (ThisWorkbook) with its service provider, calls IStartup.Initialize, InitializeDataBindings and
// FinishInitialization (which raises Startup), and IStartup.OnShutdown when the workbook closes. Excel's application
// and workbook objects are proxies whose properties sit in a dictionary (the workbook's path is the argument).
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.VisualStudio.Tools.Applications.Runtime;
using TorreZaHosts;
using Excel = Microsoft.Office.Interop.Excel;

namespace TorreZaExcelHost
{
    public static class Program
    {
        [STAThread]
        public static int Main(string[] args)
        {
            Fake.HostName = "Excel";
            string path = Path.GetFullPath(args.Length > 0 ? args[0] : "Workpaper.xls");
            var application = Fake.Make<Excel.Application>("Version", "11.0", "UserName", Environment.UserName, "Visible", true, "ScreenUpdating", true, "DisplayAlerts", true);
            var workbook = Fake.Make<Excel.Workbook>("FullName", path, "Name", Path.GetFileName(path),
                "Path", Path.GetDirectoryName(path), "ReadOnly", false, "Saved", true, "Application", application);
            var host = new Host();
            host.Items["Application"] = application;
            host.Items["ThisWorkbook"] = workbook;

            // As Excel's VSTO runtime: create the entry class, then start it.
            var thisWorkbook = new Galdalin.TorreZa.Excel.ThisWorkbook(host);
            IStartup startup = thisWorkbook;
            startup.Initialize();
            startup.InitializeDataBindings();
            startup.FinishInitialization();
            Console.WriteLine("started: " + thisWorkbook.FullName + ", TorreZa workpaper: " + thisWorkbook.IsThisWorkbookKTDoc
                + ", stand-alone: " + thisWorkbook.IsThisWorkbookKTStandAlone + ", startup error: " + thisWorkbook.ErrorDuringStartup);

            // The runtime reports what the customization throws on shutdown.
            try
            {
                startup.OnShutdown();
                Console.WriteLine("shut down");
            }
            catch (Exception ex)
            {
                Console.WriteLine("shutdown failed: " + ex.GetType().Name + ": " + ex.Message);
            }
            return 0;
        }
    }
}
