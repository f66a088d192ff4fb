// Plays Office for the product's Office add-ins and documents, one job each:
//   word-ribbon     046: Word starts the ribbon add-in, then the "View Field Codes" button
//   excel-ribbon    087: Excel starts the ribbon add-in, then the ribbon runs a workbook macro
//   kc-word-addin   052 (with 012): Word starts the knowledge-coach add-in, which loads its back end
//   excel-workbook  038: Excel opens the knowledge-coach workbook, then the ribbon's "Add Financial Risk" button
//   kc-word-document 013: Word opens the knowledge-coach workpaper document, which starts up from its properties
using System;
using System.Reflection;
using Microsoft.VisualStudio.Tools.Applications.Runtime;
using Microsoft.Win32;
using Excel = Microsoft.Office.Interop.Excel;
using Office = Microsoft.Office.Core;
using Word = Microsoft.Office.Interop.Word;

namespace OfficeHostExamples
{
    public static class Program
    {
        [STAThread]
        public static int Main(string[] args)
        {
            DialogCloser.Start();
            switch (args.Length == 0 ? "" : args[0])
            {
                case "word-ribbon": WordRibbon(); return 0;
                case "excel-ribbon": ExcelRibbon(); return 0;
                case "kc-word-addin": KnowledgeCoachWordAddIn(); return 0;
                case "excel-workbook": KnowledgeCoachWorkbook(); return 0;
                case "kc-word-document": KnowledgeCoachWordDocument(); return 0;
                default:
                    Console.Error.WriteLine("usage: OfficeHostExamples.exe word-ribbon | excel-ribbon | kc-word-addin | excel-workbook | kc-word-document");
                    return 2;
            }
        }

        private static Func<object[], object> Call(Func<object[], object> f) { return f; }

        private static void Start(IEntryPoint addIn, Host host)
        {
            addIn.Initialize(host);
            addIn.FinishInitialization();
        }

        private static void WordRibbon()
        {
            var view = FakeCom.Make<Word.View>("ShowFieldCodes", false);
            var document = FakeCom.Make<Word.Document>("FullName", @"c:\Binder\Engagement Letter.docx");
            var word = FakeCom.Make<Word.Application>("ActiveDocument", document, "ActiveWindow", FakeCom.Make<Word.Window>("View", view));
            var host = new Host();
            host.Items["Application"] = word;
            Start(new Galdalin.Ribbon.WordAddIn.ThisAddIn(null, host), host);

            var ribbon = new Galdalin.Ribbon.WordAddIn.WordRibbon();
            Console.WriteLine("active document: " + ribbon.GetDocumentName());
            Console.WriteLine("field codes shown: " + view.ShowFieldCodes);
            ribbon.ViewFieldCodes(null);
            Console.WriteLine("after View Field Codes: " + view.ShowFieldCodes);
        }

        private static void ExcelRibbon()
        {
            var workbook = FakeCom.Make<Excel.Workbook>("FullName", @"c:\Binder\Trial Balance.xlsx");
            // Excel's worksheet menu bar tells whether a cell is being edited (its control 18 is then disabled).
            var menuBar = FakeCom.Make<Office.CommandBar>("FindControl", Call(a => null));
            var excel = FakeCom.Make<Excel.Application>("ActiveWorkbook", workbook,
                "CommandBars", FakeCom.Make<Office.CommandBars>("get_Item", Call(a => menuBar)),
                "Run", Call(a => "macro " + a[0] + " ran in " + workbook.FullName));
            var host = new Host();
            host.Items["Application"] = excel;
            Start(new Galdalin.Ribbon.ExcelAddIn.ThisAddIn(null, host), host);

            var ribbon = new Galdalin.Ribbon.ExcelAddIn.ExcelRibbon();
            ribbon.CheckAddinLoaded(workbook);
            Console.WriteLine("active workbook: " + ribbon.GetDocumentName());
            Console.WriteLine("RunMacro: " + ribbon.RunMacro("GetActiveWorkSheetName"));
        }

        // The add-in finds its back end through HKLM\SOFTWARE\SelvaRenENGAGEMENT30\WM AppPath (Mono's registry, under
        // MONO_REGISTRY_PATH when set): this folder, where Galdalin.KnowledgeCoach.VstoFacade.dll is built.
        private static void KnowledgeCoachWordAddIn()
        {
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\SelvaRenENGAGEMENT30\WM"))
                key.SetValue("AppPath", AppDomain.CurrentDomain.BaseDirectory);
            var addInAssembly = typeof(Galdalin.KnowledgeCoach.WordAddIn.KCAddIn).Assembly;
            // The add-in's factory type is embedded in the add-in (Microsoft.Office.Tools.Factory); Word hands one over.
            object factory = FakeCom.Make(addInAssembly.GetType("Microsoft.Office.Tools.Factory"),
                "CreateCustomTaskPaneCollection", Call(a => null), "CreateSmartTagCollection", Call(a => null));
            var host = new Host();
            host.Items["Application"] = FakeCom.Make<Word.Application>();
            var addIn = (IEntryPoint)Activator.CreateInstance(typeof(Galdalin.KnowledgeCoach.WordAddIn.KCAddIn), factory, host);
            try
            {
                Start(addIn, host);
                Console.WriteLine("the add-in started and its back end ran InternalStartup");
                // Office then asks the add-in for its automation object (the VSTO runtime calls this protected member).
                object automation = typeof(Galdalin.KnowledgeCoach.WordAddIn.KCAddIn)
                    .GetMethod("RequestComAddInAutomationService", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(addIn, null);
                Console.WriteLine("automation object: " + (automation == null ? "none" : automation.GetType().FullName));
            }
            catch (Exception ex)
            {
                Console.WriteLine("start-up failed: " + ex.GetType().Name + ": " + ex.Message);
            }
        }

        private static void KnowledgeCoachWorkbook()
        {
            // The Excel ribbon add-in, as Excel's COM add-in list hands it out: its automation object is the ribbon's
            // CommunicateOfficeToRibbon, which keeps each registered document's ribbon handler.
            var excelRibbon = new Galdalin.Ribbon.ExcelAddIn.ExcelRibbon();
            var communicator = new Galdalin.Ribbon.Common.CommunicateOfficeToRibbon();
            communicator.SetAddInObject(excelRibbon);
            var ribbonAddIn = FakeCom.Make<Office.COMAddIn>("Connect", true, "Object", communicator);
            var properties = FakeCom.Make<Office.DocumentProperties>("get_Item", Call(a => FakeCom.Make<Office.DocumentProperty>(
                "Value", (string)a[0] == "BinderID" ? "6f1d2c3e-0000-4000-8000-000000000001" : (string)a[0] == "TitleID" ? "1" : "risk-workpaper-1")));
            var workbook = FakeCom.Make<Excel.Workbook>("FullName", @"c:\Binder\KBA-502 Risks.xlsx", "Name", "KBA-502 Risks.xlsx",
                "CustomDocumentProperties", properties, "Save", Call(a => null), "Saved", false);
            var excel = FakeCom.Make<Excel.Application>("COMAddIns", FakeCom.Make<Office.COMAddIns>("Item", Call(a => ribbonAddIn)),
                "Caption", "Microsoft Excel", "UserName", "examiner", "Version", "16.0");
            FakeCom.Of(workbook).Values["Application"] = excel;
            var host = new Host();
            host.Items["Application"] = excel;
            host.Items["ThisWorkbook"] = workbook;
            var factory = FakeCom.Make<Microsoft.Office.Tools.Excel.Factory>("CreateActionsPane",
                Call(a => FakeCom.Make<Microsoft.Office.Tools.ActionsPane>("BeginInit", Call(b => null), "EndInit", Call(b => null), "Dispose", Call(b => null))));

            Start(new Galdalin.KnowledgeCoach.Excel.ThisWorkbook(factory, host), host);

            Galdalin.CommonLibrary.ComInterfaces.ICommunicateRibbonToOffice handler;
            excelRibbon.CommunicateRibbonToOfficeList.TryGetValue(workbook.FullName.ToUpper(), out handler);
            Console.WriteLine("workbook registered with the ribbon add-in: " + (handler != null));
            if (handler != null)
            {
                // The button first asks the knowledge-coach licence check (made from KCConfig.xml in the product folder).
                string licence;
                try { licence = Galdalin.KnowledgeCoach.Interface.Factory.GetLicenceCheck().GetType().Name; }
                catch (Exception ex) { licence = "cannot be made (" + ex.GetType().Name + ": " + ex.Message + "), so the click adds nothing"; }
                handler.ExecuteMethod("AddFinancialRisk", "btnAddFinancialRisk", null, null);
                Console.WriteLine("Add Financial Risk clicked; licence check " + licence);
            }
        }

        private static void KnowledgeCoachWordDocument()
        {
            // The workpaper's custom document properties (binder, title, workpaper instance ...); any other is missing.
            var values = new System.Collections.Generic.Dictionary<string, string> {
                { "CDP_BinderID", "6f1d2c3e-0000-4000-8000-000000000001" }, { "CDP_TitleID", "1" }, { "CDP_WorkpaperInstanceID", "wp-instance-7" } };
            var properties = FakeCom.Make<Office.DocumentProperties>("get_Item", Call(a => values.ContainsKey((string)a[0])
                ? FakeCom.Make<Office.DocumentProperty>("Value", values[(string)a[0]])
                : throw new ArgumentException("no document property " + a[0])));
            var template = FakeCom.Make<Word.Template>("FullName", @"c:\Templates\Normal.dotm", "Saved", true);
            var word = FakeCom.Make<Word.Application>("Caption", "Microsoft Word", "UserName", "examiner", "Version", "16.0",
                "NormalTemplate", template, "StatusBar", "");
            var document = FakeCom.Make<Word.Document>("FullName", @"c:\Binder\KBA-302 Workpaper.docx", "Name", "KBA-302 Workpaper.docx",
                "Path", @"c:\Binder", "Application", word, "CustomDocumentProperties", properties, "AttachedTemplate", template,
                "Saved", true, "ReadOnly", false);
            var host = new Host();
            host.Items["Application"] = word;
            host.Items["WorkPaperDocument"] = document;
            // Word's factory makes the document's actions pane.
            var factory = FakeCom.Make<Microsoft.Office.Tools.Word.ApplicationFactory>("CreateActionsPane",
                Call(a => new Microsoft.Office.Tools.ActionsPaneClass(null, null, "ActionsPane", null, "ActionsPane")));

            try
            {
                OpenWorkpaperDocument(factory, host, word);
            }
            catch (TypeLoadException ex)
            {
                // The document class holds WPF windows (its progress window); Mono has no WPF, so the class cannot load.
                Console.WriteLine("the workpaper document cannot be made here: " + ex.Message);
            }
        }

        // Word creates the document class with its factory and service provider, then starts it (VSTO's IEntryPoint).
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void OpenWorkpaperDocument(Microsoft.Office.Tools.Word.ApplicationFactory factory, Host host, Word.Application word)
        {
            var workpaper = new Galdalin.KnowledgeCoach.Word.WorkPaperDocument(factory, host);
            Start(workpaper, host);
            Console.WriteLine("document: " + workpaper.FullName);
            Console.WriteLine("start-up handler finished: " + workpaper.IsStartupHandlerFinished);
            Console.WriteLine("binder " + workpaper.BinderId + ", title " + workpaper.TitleId + ", workpaper instance " + workpaper.WorkpaperInstanceId);
            Console.WriteLine("status bar: " + word.StatusBar);
        }
    }
}
