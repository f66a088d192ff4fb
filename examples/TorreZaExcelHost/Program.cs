// Plays Excel for the TorreZa Excel workbook (011): Excel's VSTO 2005 runtime creates the customization's entry class
// (ThisWorkbook) with its service provider, calls IStartup.Initialize, InitializeDataBindings and
// FinishInitialization (which raises Startup), and IStartup.OnShutdown when the workbook closes. Excel's application
// and workbook objects are proxies whose properties sit in a dictionary (the workbook's path is the argument).
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using Microsoft.VisualStudio.Tools.Applications.Runtime;
using Excel = Microsoft.Office.Interop.Excel;

namespace TorreZaExcelHost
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
            else if (call.MethodName.StartsWith("set_") && call.ArgCount == 1)
                values[call.MethodName.Substring(4)] = call.Args[0];
            else if (call.MethodName == "GetType")
                result = type;
            Type returnType = ((System.Reflection.MethodInfo)call.MethodBase).ReturnType;
            if (result == null && returnType.IsValueType && returnType != typeof(void))
                result = Activator.CreateInstance(returnType);
            Console.WriteLine("Excel: " + type.Name + "." + call.MethodName + (result == null ? "" : " -> " + result));
            return new ReturnMessage(result, call.Args, call.ArgCount, call.LogicalCallContext, call);
        }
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
