// Plays Word for the TorreZa Word document (118): Word's VSTO 2005 runtime creates the customization's entry class
// (ThisDocument) with its service provider, calls IStartup.Initialize, InitializeDataBindings and
// FinishInitialization (which raises Startup), and IStartup.OnShutdown when the document closes. Word's application
// and document objects are proxies whose properties sit in a dictionary (the document's path is the argument); each
// call the workpaper makes on them is printed. With "standalone" after the path, the document carries the custom
// property KTStandAloneDocument = true (a stand-alone TorreZa workpaper) and its own document variables.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using Microsoft.VisualStudio.Tools.Applications.Runtime;
using Word = Microsoft.Office.Interop.Word;

namespace TorreZaWordHost
{
    public class Fake : RealProxy
    {
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();

        private readonly Type type;

        private Fake(Type type) : base(type) { this.type = type; }

        public static T Make<T>(params object[] namesAndValues)
        {
            var fake = new Fake(typeof(T));
            for (int i = 0; i < namesAndValues.Length; i += 2)
                fake.values[(string)namesAndValues[i]] = namesAndValues[i + 1];
            return (T)fake.GetTransparentProxy();
        }

        public override IMessage Invoke(IMessage msg)
        {
            var call = (IMethodCallMessage)msg;
            object result = null;
            if (call.MethodName.StartsWith("get_") && call.ArgCount == 0)
                values.TryGetValue(call.MethodName.Substring(4), out result);
            else if (call.MethodName == "get_Item" && call.ArgCount == 1)
                values.TryGetValue(call.Args[0].ToString(), out result);
            else if (call.MethodName.StartsWith("set_") && call.ArgCount == 1)
                values[call.MethodName.Substring(4)] = call.Args[0];
            else if (call.MethodName == "GetType")
                result = type;
            Type returnType = ((System.Reflection.MethodInfo)call.MethodBase).ReturnType;
            if (result == null && returnType.IsValueType && returnType != typeof(void))
                result = Activator.CreateInstance(returnType);
            Console.WriteLine("Word: " + type.Name + "." + call.MethodName + (result == null ? "" : " -> " + result));
            return new ReturnMessage(result, call.Args, call.ArgCount, call.LogicalCallContext, call);
        }
    }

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

    public class Host : IRuntimeServiceProvider, IHostItemProvider
    {
        public readonly Dictionary<string, object> Items = new Dictionary<string, object>();

        public object GetService(Type serviceType) { return serviceType == typeof(IHostItemProvider) ? this : null; }

        public object GetHostObject(Type primaryType, string primaryCookie)
        {
            object item;
            return Items.TryGetValue(primaryCookie, out item) ? item : null;
        }
    }

    public static class Program
    {
        [STAThread]
        public static int Main(string[] args)
        {
            string path = Path.GetFullPath(args.Length > 0 ? args[0] : "Workpaper.doc");
            var application = Fake.Make<Word.Application>("Version", "11.0", "UserName", Environment.UserName, "ScreenUpdating", true);
            bool standAlone = args.Length > 1 && args[1] == "standalone";
            var properties = Fake.Make<Microsoft.Office.Core.DocumentProperties>();
            if (standAlone)
                properties = Fake.Make<Microsoft.Office.Core.DocumentProperties>("KTStandAloneDocument", Fake.Make<Microsoft.Office.Core.DocumentProperty>("Value", "true"));
            var document = Fake.Make<Word.Document>("FullName", path, "Name", Path.GetFileName(path),
                "Path", Path.GetDirectoryName(path), "ReadOnly", false, "Saved", true, "Application", application,
                "CustomDocumentProperties", properties, "Variables", new DocVariables(),
                "AttachedTemplate", Fake.Make<Word.Template>("FullName", Path.Combine(Path.GetDirectoryName(path), "Normal.dot"), "Saved", true));
            var host = new Host();
            host.Items["Application"] = application;
            host.Items["ThisDocument"] = document;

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
