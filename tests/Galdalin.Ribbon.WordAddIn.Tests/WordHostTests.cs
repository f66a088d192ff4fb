using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Text.RegularExpressions;
using Galdalin.Ribbon.WordAddIn;
using Microsoft.VisualStudio.Tools.Applications.Runtime;
using Microsoft.Win32;
using Xunit;
using Word = Microsoft.Office.Interop.Word;

// Plays Word: starts the ribbon add-in the way the Office host does (once a process, as Word does), then calls the
// ribbon's callbacks against Word's objects.
public class WordHostTests
{
    private class Fake : RealProxy
    {
        public readonly Dictionary<string, object> Values = new Dictionary<string, object>();
        public Fake(Type type) : base(type) { }
        public override IMessage Invoke(IMessage msg)
        {
            var call = (IMethodCallMessage)msg;
            object result = null;
            if (call.MethodName.StartsWith("get_")) Values.TryGetValue(call.MethodName.Substring(4), out result);
            else if (call.MethodName.StartsWith("set_")) Values[call.MethodName.Substring(4)] = call.Args[0];
            else if (Values.TryGetValue(call.MethodName, out object f)) result = ((Func<object[], object>)f)(call.Args);
            return new ReturnMessage(result, call.Args, call.ArgCount, call.LogicalCallContext, call);
        }
    }

    private class Host : IServiceProvider, IHostItemProvider
    {
        public object GetService(Type serviceType) { return serviceType == typeof(IHostItemProvider) ? this : null; }
        public object GetHostObject(Type primaryType, string primaryCookie) { return primaryCookie == "Application" ? (object)Word : null; }
    }

    private static readonly Fake WordFake = new Fake(typeof(Word.Application));
    private static readonly Word.Application Word = (Word.Application)WordFake.GetTransparentProxy();

    private static readonly ThisAddIn AddIn;

    static WordHostTests()
    {
        var host = new Host();
        AddIn = new ThisAddIn(null, host);
        WordFake.Values["add_DocumentChange"] = (Func<object[], object>)(a => { DocumentChange += (Word.ApplicationEvents4_DocumentChangeEventHandler)a[0]; return null; });
        ((IEntryPoint)AddIn).Initialize(host);
        ((IEntryPoint)AddIn).FinishInitialization();
    }

    private static Word.ApplicationEvents4_DocumentChangeEventHandler DocumentChange;

    // Office calls a ribbon callback by name with the control (its id in the XML Office was handed).
    private static object Callback(object ribbon, string name, string customUI, string id)
    {
        MethodInfo method = ribbon.GetType().GetMethod(name);
        var control = new Fake(method.GetParameters()[0].ParameterType);
        control.Values["Id"] = Regex.Match(customUI, "id=\"((?:[^\"]*_)?AX" + id + "AX)\"").Groups[1].Value;
        return method.Invoke(ribbon, new[] { control.GetTransparentProxy() });
    }

    // Word asks the started add-in for its ribbon and loads its XML; a change to a knowledge-coach document shows the
    // Knowledge Coach tab, and a button's click runs its ribbon method through 093's dispatch.
    [Fact]
    public void The_add_ins_ribbon_refreshes_on_a_document_change_and_runs_its_buttons()
    {
        var ribbon = typeof(ThisAddIn).GetMethod("CreateRibbonExtensibilityObject", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(AddIn, null);
        string customUI = ((WordRibbon)ribbon).GetCustomUI("Microsoft.Word.Document");
        var property = new Fake(typeof(WordRibbon).Assembly.GetType("Microsoft.Office.Core.DocumentProperty"));
        property.Values["Name"] = "CDP_IsKCDocument";
        property.Values["Value"] = true;
        var properties = new Fake(typeof(WordRibbon).Assembly.GetType("Microsoft.Office.Core.DocumentProperties"));
        properties.Values["GetEnumerator"] = (Func<object[], object>)(a => new[] { property.GetTransparentProxy() }.GetEnumerator());
        var document = Make<Word.Document>("FullName", @"c:\Binder\Letter.docx");
        ((Fake)RemotingServices.GetRealProxy(document)).Values["CustomDocumentProperties"] = properties.GetTransparentProxy();
        WordFake.Values["ActiveDocument"] = document;
        var view = Make<Word.View>("ShowFieldCodes", false);
        WordFake.Values["ActiveWindow"] = Make<Word.Window>("View", view);

        Assert.False((bool)Callback(ribbon, "GetVisible", customUI, "tabKC"));
        DocumentChange();
        Assert.True((bool)Callback(ribbon, "GetVisible", customUI, "tabKC"));

        Callback(ribbon, "HandleButtonEvent", customUI, "EGViewFieldCodes");
        Assert.True(view.ShowFieldCodes);
    }

    private static T Make<T>(string name, object value)
    {
        var fake = new Fake(typeof(T));
        fake.Values[name] = value;
        return (T)fake.GetTransparentProxy();
    }

    [Fact]
    public void View_field_codes_button_toggles_the_field_codes_of_the_active_window()
    {
        var view = Make<Word.View>("ShowFieldCodes", false);
        WordFake.Values["ActiveWindow"] = Make<Word.Window>("View", view);
        var ribbon = new WordRibbon();

        ribbon.ViewFieldCodes(null);
        Assert.True(view.ShowFieldCodes);
        ribbon.ViewFieldCodes(null);
        Assert.False(view.ShowFieldCodes);
    }

    // Ribbon state comes from the document's macros: what the macro returns is handed back, and a macro that fails in
    // Word gives null (the ribbon then treats the state as unknown).
    [Fact]
    public void Run_macro_hands_back_the_macro_result_and_null_when_the_macro_fails()
    {
        var ribbon = new WordRibbon();

        WordFake.Values["Run"] = (Func<object[], object>)(a => a[0] + " ran");
        Assert.Equal("GetAppState ran", ribbon.RunMacro("GetAppState", "TICKMARKPATH"));

        WordFake.Values["Run"] = (Func<object[], object>)(a => { throw new InvalidOperationException("macro not found"); });
        Assert.Null(ribbon.RunMacro("GetAppState"));
    }

    private class KeyedRibbon : WordRibbon
    {
        public RegistryKey Key;
        public override RegistryKey EngagementKey { get { return Key; } }
    }

    // An engagement key without its WM subkey has no locale: the ribbon is the US one, as with no engagement key.
    [Fact]
    public void An_engagement_key_without_a_WM_subkey_gives_the_US_ribbon()
    {
        MethodInfo xml = typeof(WordRibbon).GetMethod("GetRibbonXML", BindingFlags.Instance | BindingFlags.NonPublic);
        string path = @"Software\WordRibbonTests-" + Guid.NewGuid().ToString("N");
        try
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(path))
            {
                string us = (string)xml.Invoke(new KeyedRibbon(), null);
                Assert.Contains("customUI", us);
                Assert.Equal(us, (string)xml.Invoke(new KeyedRibbon { Key = key }, null));
            }
        }
        finally
        {
            Registry.CurrentUser.DeleteSubKeyTree(path, false);
        }
    }
}
