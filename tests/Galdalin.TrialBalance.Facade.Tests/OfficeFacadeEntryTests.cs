using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Threading;
using System.Windows.Forms;
using Galdalin.TrialBalance.BL.Enums;
using Galdalin.TrialBalance.Facade;
using Galdalin.TrialBalance.Facade.Commands;
using Galdalin.TrialBalance.Facade.Reports;
using Galdalin.TrialBalance.Facade.WordVbaFacade;
using Excel = Microsoft.Office.Interop.Excel;
using Word = Microsoft.Office.Interop.Word;
using Xunit;

// An Office object that answers what it is given, hands out a further stand-in for any other object it is asked for,
// and writes every call made on it (member name and arguments) to one shared log.
internal class Host : RealProxy
{
    readonly Dictionary<string, object> _values;
    readonly List<string> _log;
    Host(Type type, Dictionary<string, object> values, List<string> log) : base(type) { _values = values; _log = log; }
    public static T Of<T>(List<string> log, Dictionary<string, object> values = null) { return (T)Of(typeof(T), log, values); }
    static object Of(Type type, List<string> log, Dictionary<string, object> values) { return new Host(type, values ?? new Dictionary<string, object>(), log).GetTransparentProxy(); }
    public override IMessage Invoke(IMessage msg)
    {
        var call = (IMethodCallMessage)msg;
        var returnType = ((MethodInfo)call.MethodBase).ReturnType;
        string name = call.MethodName.StartsWith("get_") ? call.MethodName.Substring(4) : call.MethodName;
        lock (_log) _log.Add(call.MethodName + "(" + string.Join(",", call.Args) + ")");
        object value = null;
        if (call.MethodName.StartsWith("set_")) _values[call.MethodName.Substring(4)] = call.Args[call.Args.Length - 1];
        else if (name == "GetEnumerator") value = new object[0].GetEnumerator();
        else if (!_values.TryGetValue(name, out value) && returnType.IsInterface) _values[name] = value = Of(returnType, _log, null);
        if (value == null && returnType.IsValueType && returnType != typeof(void)) value = Activator.CreateInstance(returnType);
        return new ReturnMessage(value, null, 0, call.LogicalCallContext, call);
    }
}

// The COM entry points of the Word and Excel add-ins' facades, created as COM creates them and called as their macros
// and legacy clients call them, up to the Word or Excel they run in.
public class OfficeFacadeEntryTests
{
    // An install folder, so that the trial balance context the calls run in can be made (its AOPTX database path).
    public OfficeFacadeEntryTests() { SetInstallFolder(); }

    internal static void SetInstallFolder()
    {
        typeof(Galdalin.Engagement.Common.WmRegistryLocalMachine).GetProperty("ApplicationPath").SetValue(null, System.IO.Path.GetTempPath());
    }

    // Runs a call as a COM client on Office's thread would, closing (and noting) each dialog it opens.
    internal static List<string> Closing(Action call)
    {
        var dialogs = new List<string>();
        bool done = false;
        var closer = new Thread(() =>
        {
            while (!Volatile.Read(ref done))
            {
                Thread.Sleep(500);
                foreach (Form form in new ArrayList(Application.OpenForms))
                {
                    var text = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                    lock (dialogs) dialogs.Add(form.GetType().Name + ": " + (text == null ? form.Text : text.GetValue(form)));
                    form.Invoke((Action)form.Close);
                }
            }
        }) { IsBackground = true };
        closer.Start();
        try { call(); }
        finally { Volatile.Write(ref done, true); closer.Join(); }
        return dialogs;
    }

    // Excel with a workbook open outside any binder.
    static Excel.Application Excel(List<string> log)
    {
        var workbook = Host.Of<Excel.Workbook>(log, new Dictionary<string, object> { { "FullName", System.IO.Path.Combine(System.IO.Path.GetTempPath(), "TB.xlsx") } });
        return Host.Of<Excel.Application>(log, new Dictionary<string, object> { { "ActiveWorkbook", workbook } });
    }

    // Word's print hook: the Word add-in's macro runs BeforePrint by name through CallSub; 085's Word events turn
    // "update fields at print" off, run Word's own FilePrintDefault and set the option back.
    [Fact]
    public void The_Word_macro_s_BeforePrint_prints_through_Word_with_fields_not_updated()
    {
        var log = new List<string>();
        var options = new Dictionary<string, object> { { "UpdateFieldsAtPrint", true } };
        var word = Host.Of<Word.Application>(log, new Dictionary<string, object> { { "Options", Host.Of<Word.Options>(log, options) } });
        var facade = new WordVbaFacade { WordApplication = word };

        var dialogs = Closing(() => facade.CallSub("BeforePrint"));

        Assert.Empty(dialogs);
        Assert.Equal(new[] { "set_UpdateFieldsAtPrint(False)", "Run(FilePrintDefault", "set_UpdateFieldsAtPrint(True)" },
            log.Where(c => c.StartsWith("set_UpdateFieldsAtPrint") || c.StartsWith("Run(")).Select(c => c.Split(',')[0]).ToArray());
    }

    // A legacy client runs a command by its number: Command39 is the TB link replace that the Excel add-in's facade
    // runs (Replace_Links): with no binder behind Excel's workbook the call ends in the error the facade shows (not
    // thrown across COM to the client).
    [Fact]
    public void A_legacy_client_runs_the_TB_link_replace_by_its_command_number()
    {
        var byNumber = new List<string>();
        new ExcelVbaFacade { ExcelApplication = Excel(byNumber) };

        var dialogs = Closing(() => new CommandRunner().Run((int)CommandId.Command39));

        Assert.NotEmpty(dialogs);
    }

    // The enhanced TB report that Excel asks for through COM (TrialBalance.Enhanced.Reports): 057's Excel facade runs
    // 085's report command under the trial balance state manager on the workbook Excel has active.
    [Fact]
    public void The_COM_TB_report_runs_the_report_command_on_the_active_workbook()
    {
        var log = new List<string>();
        new ExcelVbaFacade { ExcelApplication = Excel(log) };

        var dialogs = Closing(() => new CreateReportsCom().CreateTbReport());

        Assert.Contains("get_ActiveWorkbook()", log);
        Assert.NotEmpty(dialogs);
    }
}
