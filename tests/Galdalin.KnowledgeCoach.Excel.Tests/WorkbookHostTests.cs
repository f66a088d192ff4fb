using System;
using System.Collections.Generic;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Windows.Forms;
using Galdalin.CommonLibrary.ComInterfaces;
using Galdalin.KnowledgeCoach.Excel;
using Galdalin.Ribbon.Common;
using Microsoft.VisualStudio.Tools.Applications.Runtime;
using Xunit;
using Excel = Microsoft.Office.Interop.Excel;
using Office = Microsoft.Office.Core;

// Plays Excel opening the knowledge-coach workbook (one workbook a process, as VSTO gives each its own domain).
public class WorkbookHostTests
{
    /// <summary>
    /// Stands in for any COM interface through a transparent proxy. A property get with no
    /// arguments reads Values under the name without "get_", and a one-argument set stores into it.
    /// Any other call must be registered under its method name as a Func&lt;object[], object&gt;.
    /// Anything unregistered returns null.
    /// </summary>
    private class Fake : RealProxy
    {
        public readonly Dictionary<string, object> Values = new Dictionary<string, object>();
        public Fake(Type type) : base(type) { }
        public override IMessage Invoke(IMessage msg)
        {
            var call = (IMethodCallMessage)msg;
            object result = null;
            // An indexer such as get_Item takes an argument, so it misses this branch and must be
            // registered as a Func under "get_Item".
            if (call.MethodName.StartsWith("get_") && call.ArgCount == 0) Values.TryGetValue(call.MethodName.Substring(4), out result);
            else if (call.MethodName.StartsWith("set_") && call.ArgCount == 1) Values[call.MethodName.Substring(4)] = call.Args[0];
            else if (Values.TryGetValue(call.MethodName, out object f)) result = ((Func<object[], object>)f)(call.Args);
            // call.Args goes back as the out arguments, so a by-ref argument returns with whatever
            // the Func left in the array.
            return new ReturnMessage(result, call.Args, call.ArgCount, call.LogicalCallContext, call);
        }
    }

    /// <summary>
    /// Supplies the host items the workbook asks for by cookie. Only IHostItemProvider is served,
    /// and an unknown cookie throws KeyNotFoundException.
    /// </summary>
    private class Host : IServiceProvider, IHostItemProvider
    {
        public readonly Dictionary<string, object> Items = new Dictionary<string, object>();
        public object GetService(Type serviceType) { return serviceType == typeof(IHostItemProvider) ? this : null; }
        public object GetHostObject(Type primaryType, string primaryCookie) { return Items[primaryCookie]; }
    }

    /// <summary>
    /// Takes alternating name and value pairs. An odd count throws IndexOutOfRangeException on the
    /// missing value.
    /// </summary>
    private static T Make<T>(params object[] namesAndValues)
    {
        var fake = new Fake(typeof(T));
        for (int i = 0; i < namesAndValues.Length; i += 2) fake.Values[(string)namesAndValues[i]] = namesAndValues[i + 1];
        return (T)fake.GetTransparentProxy();
    }

    // Start-up finds the Excel ribbon add-in among Excel's COM add-ins, connects it when it is installed but not
    // connected, and registers the workbook's ribbon handler with it. The services are not here: their message boxes
    // are closed as a user would.
    [Fact]
    public void Start_up_connects_the_ribbon_add_in_and_registers_the_workbook_with_it()
    {
        var excelRibbon = new Galdalin.Ribbon.ExcelAddIn.ExcelRibbon();
        var communicator = new CommunicateOfficeToRibbon();
        communicator.SetAddInObject(excelRibbon);
        var ribbonAddIn = Make<Office.COMAddIn>("Connect", false, "Object", communicator);
        // Any custom document property asked for, under any name, reads as "1".
        var properties = Make<Office.DocumentProperties>("get_Item", (Func<object[], object>)(a => Make<Office.DocumentProperty>("Value", "1")));
        var workbook = Make<Excel.Workbook>("FullName", @"c:\Binder\Risks.xlsx", "CustomDocumentProperties", properties, "Saved", false);
        // Only the ribbon add-in's ProgID finds the add-in; every other key gets null.
        var excel = Make<Excel.Application>("COMAddIns", Make<Office.COMAddIns>("Item", (Func<object[], object>)(a => "Galdalin.Ribbon.ExcelAddIn".Equals(a[0]) ? ribbonAddIn : null)));
        ((Fake)System.Runtime.Remoting.RemotingServices.GetRealProxy(workbook)).Values["Application"] = excel;
        var host = new Host();
        host.Items["Application"] = excel;
        host.Items["ThisWorkbook"] = workbook;
        var pane = Make<Microsoft.Office.Tools.ActionsPane>("BeginInit", (Func<object[], object>)(a => null), "EndInit", (Func<object[], object>)(a => null));
        var factory = Make<Microsoft.Office.Tools.Excel.Factory>("CreateActionsPane", (Func<object[], object>)(a => pane));
        // A Windows Forms timer ticks only while the UI thread pumps messages, which is while a
        // modal message box is up. Each tick closes the first visible form.
        var closer = new Timer { Interval = 200 };
        closer.Tick += (s, e) => { foreach (Form form in Application.OpenForms) if (form.Visible) { form.Close(); break; } };
        closer.Start();

        IEntryPoint document = new ThisWorkbook(factory, host);
        document.Initialize(host);
        document.FinishInitialization();
        closer.Stop();

        // Connect was false when made, so true here shows start-up connected the add-in.
        Assert.True(ribbonAddIn.Connect);
        // Handlers are keyed by the workbook's FullName in upper case: c:\Binder\Risks.xlsx
        // becomes C:\BINDER\RISKS.XLSX.
        Assert.True(excelRibbon.CommunicateRibbonToOfficeList.TryGetValue(@"C:\BINDER\RISKS.XLSX", out ICommunicateRibbonToOffice handler));
        Assert.IsType<KCRibbon>(handler);
    }

    // The user answers Yes to saving on close, and the save fails: the close is cancelled so the changes stay open.
    [Fact]
    public void Close_with_a_failed_save_is_cancelled()
    {
        var properties = Make<Office.DocumentProperties>("get_Item", (Func<object[], object>)(a => Make<Office.DocumentProperty>("Value", "1")));
        // Every window index gives a window captioned with the file name.
        var windows = Make<Excel.Windows>("get_Item", (Func<object[], object>)(a => Make<Excel.Window>("Caption", "Risks.xlsx")));
        // Save throws, so answering Yes leads to a failed save.
        var workbook = Make<Excel.Workbook>("FullName", @"c:\Binder\Risks.xlsx", "CustomDocumentProperties", properties, "Saved", false, "ReadOnly", false,
            "Windows", windows, "Save", (Func<object[], object>)(a => throw new System.IO.IOException("disk full")));
        var host = new Host();
        // An Application with nothing registered, so every property on it reads null.
        host.Items["Application"] = Make<Excel.Application>();
        host.Items["ThisWorkbook"] = workbook;
        var factory = Make<Microsoft.Office.Tools.Excel.Factory>("CreateActionsPane", (Func<object[], object>)(a => Make<Microsoft.Office.Tools.ActionsPane>()));
        // Answers Yes to the save question and closes the other message boxes.
        var answer = new Timer { Interval = 200 };
        answer.Tick += (s, e) =>
        {
            foreach (Form form in Application.OpenForms)
            {
                if (!form.Visible) continue;
                // The mnemonic "&" is dropped before comparing, so "&Yes" matches. Only one form
                // is handled each tick.
                foreach (Control c in form.Controls) if (c is Button && c.Text.Replace("&", "") == "Yes") { ((Button)c).PerformClick(); return; }
                form.Close();
                return;
            }
        };
        answer.Start();

        // The workbook globals take one workbook a process: cleared before and after for this second one.
        Action clear = () => { foreach (var name in new[] { "_factory", "_ThisWorkbook" }) typeof(ThisWorkbook).Assembly.GetType("Galdalin.KnowledgeCoach.Excel.Globals").GetField(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null); };
        // args[0] is the by-ref Cancel argument. Reflection writes the handler's value back into
        // this array, which is read after the call.
        var args = new object[] { false };
        // Without this, the statics would still hold the workbook from the other test.
        clear();
        try
        {
            IEntryPoint document = new ThisWorkbook(factory, host);
            document.Initialize(host);
            // The handler is private, so it is invoked by reflection the way Excel raises
            // BeforeClose.
            typeof(ThisWorkbook).GetMethod("ThisWorkbook_BeforeClose", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(document, args);
        }
        finally
        {
            answer.Stop();
            clear();
        }

        // Cancel set to true means the close was stopped.
        Assert.True((bool)args[0]);
    }
}
