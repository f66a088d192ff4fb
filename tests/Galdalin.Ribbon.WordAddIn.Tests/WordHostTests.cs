using System;
using System.Collections.Generic;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using Galdalin.Ribbon.WordAddIn;
using Microsoft.VisualStudio.Tools.Applications.Runtime;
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

    static WordHostTests()
    {
        var host = new Host();
        IEntryPoint addIn = new ThisAddIn(null, host);
        addIn.Initialize(host);
        addIn.FinishInitialization();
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
}
