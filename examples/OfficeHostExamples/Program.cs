// Plays Office for the product's Office add-ins and documents, one job each:
//   word-ribbon     046: Word starts the ribbon add-in and loads its ribbon, a document change, the "View Field Codes" button
//   excel-ribbon    087: Excel starts the ribbon add-in and loads its ribbon, a workbook activation, the "Refresh TB" button
//   kc-word-addin   052 (with 012): Word starts the knowledge-coach add-in, which loads its back end
//   excel-workbook  038: Excel starts the ribbon add-in and opens the knowledge-coach workbook, which registers with the
//                   add-in's automation object; then the ribbon's "Add Financial Risk" button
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

        // Office asks a started add-in for its ribbon and its automation object (VSTO's runtime calls these protected
        // members of the add-in's entry class), then loads the ribbon's XML.
        private static object AskAddIn(object addIn, string member)
        {
            return addIn.GetType().GetMethod(member, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(addIn, null);
        }

        // Office calls a ribbon callback by the name the ribbon XML gives it (through IDispatch), handing it the control
        // (its id as the XML has it) or, for onLoad, the ribbon UI.
        private static object Callback(object ribbon, string name, string controlId, params object[] more)
        {
            MethodInfo method = ribbon.GetType().GetMethod(name);
            object[] args = new object[1 + more.Length];
            args[0] = FakeCom.Make(method.GetParameters()[0].ParameterType, "Id", controlId);
            more.CopyTo(args, 1);
            return method.Invoke(ribbon, args);
        }

        // The id a control of the ribbon XML (given by its id in the add-in's XML) has in the XML Office was handed.
        private static string IdOf(string customUI, string id)
        {
            return System.Text.RegularExpressions.Regex.Match(customUI, "id=\"((?:[^\"]*_)?AX" + id + "AX)\"").Groups[1].Value;
        }

        private static object LoadRibbon(object addIn, out string customUI)
        {
            object ribbon = AskAddIn(addIn, "CreateRibbonExtensibilityObject");
            customUI = (string)ribbon.GetType().GetMethod("GetCustomUI").Invoke(ribbon, new object[] { "Microsoft.Office.Document" });
            Console.WriteLine("ribbon: " + ribbon.GetType().FullName + ", XML of " + customUI.Length + " characters, tabs "
                + string.Join(", ", System.Linq.Enumerable.Select(System.Xml.Linq.XDocument.Parse(customUI).Descendants(
                    System.Xml.Linq.XName.Get("tab", "http://schemas.microsoft.com/office/2009/07/customui")), t => (string)t.Attribute("label"))));
            Callback(ribbon, "OnLoad", null);
            return ribbon;
        }

        private static void WordRibbon()
        {
            var view = FakeCom.Make<Word.View>("ShowFieldCodes", false);
            // A knowledge-coach document: the ribbon reads its CDP_IsKCDocument property through the property
            // collection type the add-in embeds.
            Assembly ribbonAssembly = typeof(Galdalin.Ribbon.WordAddIn.ThisAddIn).Assembly;
            object kcProperty = FakeCom.Make(ribbonAssembly.GetType("Microsoft.Office.Core.DocumentProperty"), "Name", "CDP_IsKCDocument", "Value", true);
            object properties = FakeCom.Make(ribbonAssembly.GetType("Microsoft.Office.Core.DocumentProperties"),
                "GetEnumerator", Call(a => new object[] { kcProperty }.GetEnumerator()));
            var document = FakeCom.Make<Word.Document>("FullName", @"c:\Binder\Engagement Letter.docx", "CustomDocumentProperties", properties);
            Word.ApplicationEvents4_DocumentChangeEventHandler documentChange = null;
            var word = FakeCom.Make<Word.Application>("ActiveDocument", document, "ActiveWindow", FakeCom.Make<Word.Window>("View", view),
                "add_DocumentChange", Call(a => { documentChange += (Word.ApplicationEvents4_DocumentChangeEventHandler)a[0]; return null; }));
            var host = new Host();
            host.Items["Application"] = word;
            var addIn = new Galdalin.Ribbon.WordAddIn.ThisAddIn(null, host);
            Start(addIn, host);

            string customUI;
            object ribbon = LoadRibbon(addIn, out customUI);
            Console.WriteLine("automation object: " + AskAddIn(addIn, "RequestComAddInAutomationService").GetType().FullName);
            Console.WriteLine("active document: " + ((Galdalin.Ribbon.Common.RibbonManager)ribbon).GetDocumentName());

            Console.WriteLine("Knowledge Coach tab visible: " + Callback(ribbon, "GetVisible", IdOf(customUI, "tabKC")));
            documentChange();
            Console.WriteLine("after the document change: " + Callback(ribbon, "GetVisible", IdOf(customUI, "tabKC")));

            Console.WriteLine("field codes shown: " + view.ShowFieldCodes);
            Callback(ribbon, "HandleButtonEvent", IdOf(customUI, "EGViewFieldCodes"));
            Console.WriteLine("after the View Field Codes button: " + view.ShowFieldCodes);
        }

        private static void ExcelRibbon()
        {
            var workbook = FakeCom.Make<Excel.Workbook>("FullName", @"c:\Binder\Trial Balance.xlsx");
            // Excel's worksheet menu bar tells whether a cell is being edited (its control 18 is then disabled).
            var menuBar = FakeCom.Make<Office.CommandBar>("FindControl", Call(a => null));
            // The workbook's macros: it belongs to no engagement; the ribbon's tickmark path is not set.
            var macrosRun = new System.Collections.Generic.List<string>();
            Excel.AppEvents_WorkbookActivateEventHandler workbookActivate = null;
            var excel = FakeCom.Make<Excel.Application>("ActiveWorkbook", workbook,
                "CommandBars", FakeCom.Make<Office.CommandBars>("get_Item", Call(a => menuBar)),
                "Run", Call(a => { macrosRun.Add((string)a[0]); return (string)a[0] == "HasValidProjWBGuild" ? "False" : null; }),
                "add_WorkbookActivate", Call(a => { workbookActivate += (Excel.AppEvents_WorkbookActivateEventHandler)a[0]; return null; }),
                "add_SheetActivate", Call(a => null));
            var host = new Host();
            host.Items["Application"] = excel;
            var addIn = new Galdalin.Ribbon.ExcelAddIn.ThisAddIn(null, host);
            Start(addIn, host);

            string customUI;
            object ribbon = LoadRibbon(addIn, out customUI);
            Console.WriteLine("automation object: " + AskAddIn(addIn, "RequestComAddInAutomationService").GetType().FullName);

            Console.WriteLine("outside-engagement tab visible: " + Callback(ribbon, "GetVisible", IdOf(customUI, "tabOutsideEngagement")));
            workbookActivate(workbook);
            Console.WriteLine("after the workbook's activation: " + Callback(ribbon, "GetVisible", IdOf(customUI, "tabOutsideEngagement")));

            macrosRun.Clear();
            Callback(ribbon, "HandleButtonEvent", IdOf(customUI, "TBEVRefresh"));
            Console.WriteLine("the Refresh TB button ran the macros " + string.Join(", ", macrosRun));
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
            // The Excel ribbon add-in, started by Excel; Excel's COM add-in list hands out its automation object.
            var ribbonHost = new Host();
            var ribbonAddIn = FakeCom.Make<Office.COMAddIn>("Connect", true);
            var ribbonAddInEntry = new Galdalin.Ribbon.ExcelAddIn.ThisAddIn(null, ribbonHost);
            var properties = FakeCom.Make<Office.DocumentProperties>("get_Item", Call(a => FakeCom.Make<Office.DocumentProperty>(
                "Value", (string)a[0] == "BinderID" ? "6f1d2c3e-0000-4000-8000-000000000001" : (string)a[0] == "TitleID" ? "1" : "risk-workpaper-1")));
            var workbook = FakeCom.Make<Excel.Workbook>("FullName", @"c:\Binder\KBA-502 Risks.xlsx", "Name", "KBA-502 Risks.xlsx",
                "CustomDocumentProperties", properties, "Save", Call(a => null), "Saved", false);
            var excel = FakeCom.Make<Excel.Application>("COMAddIns", FakeCom.Make<Office.COMAddIns>("Item", Call(a => ribbonAddIn)),
                "Caption", "Microsoft Excel", "UserName", "examiner", "Version", "16.0", "ActiveWorkbook", workbook,
                "add_WorkbookActivate", Call(a => null), "add_SheetActivate", Call(a => null));
            FakeCom.Of(workbook).Values["Application"] = excel;
            ribbonHost.Items["Application"] = excel;
            Start(ribbonAddInEntry, ribbonHost);
            string customUI;
            object excelRibbon = LoadRibbon(ribbonAddInEntry, out customUI);
            FakeCom.Of(ribbonAddIn).Values["Object"] = AskAddIn(ribbonAddInEntry, "RequestComAddInAutomationService");
            var host = new Host();
            host.Items["Application"] = excel;
            host.Items["ThisWorkbook"] = workbook;
            var factory = FakeCom.Make<Microsoft.Office.Tools.Excel.Factory>("CreateActionsPane",
                Call(a => FakeCom.Make<Microsoft.Office.Tools.ActionsPane>("BeginInit", Call(b => null), "EndInit", Call(b => null), "Dispose", Call(b => null))));

            Start(new Galdalin.KnowledgeCoach.Excel.ThisWorkbook(factory, host), host);

            Galdalin.CommonLibrary.ComInterfaces.ICommunicateRibbonToOffice handler;
            ((Galdalin.Ribbon.Common.RibbonManager)excelRibbon).CommunicateRibbonToOfficeList.TryGetValue(workbook.FullName.ToUpper(), out handler);
            Console.WriteLine("workbook registered with the ribbon add-in: " + (handler != null));
            if (handler != null)
            {
                // The button first asks the knowledge-coach licence check (made from KCConfig.xml in the product folder).
                string licence;
                try { licence = Galdalin.KnowledgeCoach.Interface.Factory.GetLicenceCheck().GetType().Name; }
                catch (Exception ex) { licence = "cannot be made (" + ex.GetType().Name + ": " + ex.Message + "), so the click adds nothing"; }
                Callback(excelRibbon, "HandleButtonEvent", IdOf(customUI, "btnAddFinancialRisk"));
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
