// Plays Excel for the TorreZa Excel workbook (011): Excel's VSTO 2005 runtime creates the customization's entry class
// (ThisWorkbook) with its service provider, calls IStartup.Initialize, InitializeDataBindings and
// FinishInitialization (which raises Startup), and IStartup.OnShutdown when the workbook closes. Excel's application
// and workbook objects are proxies whose properties sit in a dictionary (the workbook's path is the argument); the
// workbook is the active one of Excel's open workbooks. With "standalone" after the path, the workbook carries the
// custom property KTStandAloneDocument = true (a stand-alone TorreZa workpaper) and its hidden StorageSheet. Each
// message box is printed and closed, as a user pressing OK.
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
            OfficeHostExamples.DialogCloser.Start();
            string path = Path.GetFullPath(args.Length > 0 ? args[0] : "Workpaper.xls");
            var application = Fake.Make<Excel.Application>("Version", "11.0", "UserName", Environment.UserName, "Visible", true, "ScreenUpdating", true, "DisplayAlerts", true);
            bool standAlone = args.Length > 1 && args[1] == "standalone";
            var properties = Fake.Make<Microsoft.Office.Core.DocumentProperties>();
            if (standAlone)
                properties = Fake.Make<Microsoft.Office.Core.DocumentProperties>("KTStandAloneDocument", Fake.Make<Microsoft.Office.Core.DocumentProperty>("Value", "true"));
            var workbook = Fake.Make<Excel.Workbook>("FullName", path, "Name", Path.GetFileName(path),
                "Path", Path.GetDirectoryName(path), "ReadOnly", false, "Saved", true, "Application", application,
                "CustomDocumentProperties", properties, "Names", Fake.Make<Excel.Names>(),
                "Sheets", Fake.Make<Excel.Sheets>("StorageSheet", Fake.Make<Excel.Worksheet>("Name", "StorageSheet")));
            Fake.Set(application, "ActiveWorkbook", workbook);
            Fake.Set(application, "Workbooks", Fake.Make<Excel.Workbooks>("Items", new object[] { workbook }));
            var host = new Host();
            host.Items["Application"] = application;
            host.Items["ThisWorkbook"] = workbook;

            // As Excel's VSTO runtime: create the entry class, then start it.
            var thisWorkbook = new Galdalin.TorreZa.Excel.ThisWorkbook(host);
            IStartup startup = thisWorkbook;
            startup.Initialize();
            startup.InitializeDataBindings();
            // The runtime reports what the customization throws on startup.
            try
            {
                startup.FinishInitialization();
            }
            catch (Exception ex)
            {
                Console.WriteLine("startup failed: " + ex.GetType().Name + ": " + ex.Message);
            }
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
