// Plays Word for the TorreZa Word document (118): Word's VSTO 2005 runtime creates the customization's entry class
// (ThisDocument) with its service provider, calls IStartup.Initialize, InitializeDataBindings and
// FinishInitialization (which raises Startup), and IStartup.OnShutdown when the document closes. Word's application
// and document objects are proxies whose properties sit in a dictionary (the document's path is the argument); each
// call the workpaper makes on them is printed. As Word hands a VSTO 2005 document, it holds the runtime storage
// control (an OLE control shape of ProgID VSTO.RuntimeStorage) and is one of Word's open documents. With
// "standalone" after the path, the document carries the custom property KTStandAloneDocument = true (a stand-alone
// TorreZa workpaper) and its own document variables. Each message box is printed and closed, as a user pressing OK.
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.VisualStudio.Tools.Applications.Runtime;
using TorreZaHosts;
using Word = Microsoft.Office.Interop.Word;

namespace TorreZaWordHost
{
    /// <summary>The document's variables (Word keeps them in the document; the stand-alone workpaper writes its client data there).</summary>
    public class DocVariables : Word.Variables
    {
        private readonly List<Word.Variable> items = new List<Word.Variable>();

        public Word.Variable Add(string Name, ref object Value)
        {
            Console.WriteLine("Word: Variables.Add " + Name + " = " + Value);
            var variable = new DocVariable { Name = Name, Value = (string)Value, Owner = items };
            items.Add(variable);
            return variable;
        }

        public System.Collections.IEnumerator GetEnumerator() { return items.GetEnumerator(); }
    }

    public class DocVariable : Word.Variable
    {
        public string Name { get; set; }
        public string Value { get; set; }
        public List<Word.Variable> Owner;
        public void Delete() { Owner.Remove(this); }
    }

    public static class Program
    {
        [STAThread]
        public static int Main(string[] args)
        {
            Fake.HostName = "Word";
            // As Word: a template attached by its path is kept as the template.
            Fake.OnSet = (name, value) => name == "AttachedTemplate" && value is string ? Fake.Make<Word.Template>("FullName", value, "Saved", true) : value;
            OfficeHostExamples.DialogCloser.Start();
            string path = Path.GetFullPath(args.Length > 0 ? args[0] : "Workpaper.doc");
            var application = Fake.Make<Word.Application>("Version", "11.0", "UserName", Environment.UserName, "ScreenUpdating", true);
            bool standAlone = args.Length > 1 && args[1] == "standalone";
            var properties = Fake.Make<Microsoft.Office.Core.DocumentProperties>();
            if (standAlone)
                properties = Fake.Make<Microsoft.Office.Core.DocumentProperties>("KTStandAloneDocument", Fake.Make<Microsoft.Office.Core.DocumentProperty>("Value", "true"));
            var runtimeStorage = Fake.Make<Word.Shape>("Type", Microsoft.Office.Core.MsoShapeType.msoOLEControlObject,
                "OLEFormat", Fake.Make<Word.OLEFormat>("ProgID", "VSTO.RuntimeStorage.1"), "Width", 1.0F);
            var document = Fake.Make<Word.Document>("FullName", path, "Shapes", Fake.Make<Word.Shapes>("Items", new object[] { runtimeStorage }), "Name", Path.GetFileName(path),
                "Path", Path.GetDirectoryName(path), "ReadOnly", false, "Saved", true, "Application", application,
                "CustomDocumentProperties", properties, "Variables", new DocVariables(),
                "AttachedTemplate", Fake.Make<Word.Template>("FullName", Path.Combine(Path.GetDirectoryName(path), "Normal.dot"), "Saved", true));
            var host = new Host();
            host.Items["Application"] = application;
            host.Items["ThisDocument"] = document;
            Fake.Set(application, "ActiveDocument", document);
            Fake.Set(application, "Documents", Fake.Make<Word.Documents>("Items", new object[] { document }));

            // As Word's VSTO runtime: create the entry class, then start it.
            var thisDocument = new Galdalin.TorreZa.Word.ThisDocument(host);
            IStartup startup = thisDocument;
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
            Console.WriteLine("started: " + thisDocument.FullName + ", TorreZa workpaper: " + thisDocument.IsThisDocumentKTDoc
                + ", stand-alone: " + thisDocument.IsThisDocumentKTStandAlone + ", startup error: " + thisDocument.ErrorDuringStartup);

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
