using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Runtime.Serialization;
using Galdalin.KnowledgeCoach.DataObjects;
using Galdalin.KnowledgeCoach.Interface;
using Galdalin.KnowledgeCoach.Word;
using Galdalin.KnowledgeCoach.Word.BusinessLogic;
using Xunit;
using WD = Microsoft.Office.Interop.Word;

// 013's document hands each Word-library helper it creates (012's classes) the document's FacadeWord, as 012's
// FacadeWord does itself; a helper left without one throws on its first use of Word.
public class HelperWordTests
{
    // The document's progress window derives from WPF's Window, which Mono lacks; a bare Window lets the document's
    // class load (nothing here opens the window).
    static HelperWordTests()
    {
        BareWpfWindow.Supply();
    }

    [Fact]
    public void The_helpers_the_workpaper_creates_get_its_facade() => RunStartupSteps();

    [MethodImpl(MethodImplOptions.NoInlining)]
    private static void RunStartupSteps()
    {
        // The document's startup steps, on a document Word has not opened (each traces what needs Word itself).
        var doc = (WorkPaperDocument)FormatterServices.GetUninitializedObject(typeof(WorkPaperDocument));
        doc.InitCCW();
        Assert.Throws<NullReferenceException>(() => Step(doc, "InitializeWorkpaperElements")); // at Document.Tables
        Step(doc, "RegisterDocumentInProgramStepAddin");
        Step(doc, "InitializeDiagnosticPaneController");

        // (Compared by reference: a failing Assert.Same would format the facade, whose getters call the services.)
        var facade = doc.Facade;
        Assert.True(ReferenceEquals(facade, doc.DocumentCommands.GetType().GetProperty("Word").GetValue(doc.DocumentCommands)), "document commands");
        Assert.True(ReferenceEquals(facade, doc.m_WordCCWExecutor.Word), "CCW executor");
        Assert.True(ReferenceEquals(facade, doc.TableList.Word), "tables");
        Assert.True(ReferenceEquals(facade, doc.ParagraphList.Word), "paragraphs");
        Assert.True(ReferenceEquals(facade, doc.PSPaneHelper.Word), "program step pane");
        Assert.True(ReferenceEquals(facade, doc.DiagnosticPaneController.Word), "diagnostic pane");
        // The program step pane's first question (ProgramStepPaneController.RegisterProgramStepAddin).
        Assert.False(doc.PSPaneHelper.Word.IsShowProgramStepPane());
    }

    private static object Step(WorkPaperDocument doc, string name, params object[] args)
    {
        try
        {
            return typeof(WorkPaperDocument).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(doc, args);
        }
        catch (TargetInvocationException ex)
        {
            System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
            throw;
        }
    }

    // A picture the workpaper inserts or deletes is found by its bookmark and wrapped, whose AddContent/DeleteContent
    // work through Word (FacadeWord.GetWorkpaperPicture does the same).
    [Fact]
    public void The_picture_the_workpaper_wraps_gets_its_facade() => WrapPicture();

    [MethodImpl(MethodImplOptions.NoInlining)]
    private static void WrapPicture()
    {
        var doc = (WorkPaperDocument)FormatterServices.GetUninitializedObject(typeof(WorkPaperDocument));
        var bookmark = Fake<WD.Bookmark>("Name", WordLibrary.GetBookmarkNameFromUIElementId("p-1", UIElementType.Tip));
        var bookmarks = Fake<WD.Bookmarks>("GetEnumerator", (Func<object[], object>)(a => new[] { bookmark }.GetEnumerator()));
        typeof(Microsoft.Office.Tools.Word.DocumentBase).GetField("innerObject", BindingFlags.NonPublic | BindingFlags.Instance)
            .SetValue(doc, Fake<WD.Document>("Bookmarks", bookmarks)); // the document Word opened

        var picture = (WordImage)Step(doc, "GetWorkpaperPicture", "p-1");

        Assert.Same(bookmark, picture.ElementBookmark);
        Assert.True(ReferenceEquals(doc.Facade, picture.Word), "picture");
    }

    // A refresh that fails before it starts (here Word refuses the selection) puts back what the refresh had set
    // aside, as its completion would: screen updating, the refreshing flag, and the read-only protection of a
    // workpaper with roll-forward changes.
    [Fact]
    public void A_refresh_that_fails_before_it_starts_restores_screen_updating_flag_and_protection() => FailedRefresh();

    [MethodImpl(MethodImplOptions.NoInlining)]
    private static void FailedRefresh()
    {
        var doc = (WorkPaperDocument)FormatterServices.GetUninitializedObject(typeof(WorkPaperDocument));
        var application = new FakeProxy(typeof(WD.Application), "Selection", new COMException("The selection is not available."));
        var document = new FakeProxy(typeof(WD.Document), "Application", application.GetTransparentProxy(), "ProtectionType", WD.WdProtectionType.wdAllowOnlyReading);
        var protection = new List<string>();
        document.Values["Unprotect"] = (Func<object[], object>)(a => { protection.Add("Unprotect"); return document.Values["ProtectionType"] = WD.WdProtectionType.wdNoProtection; });
        document.Values["Protect"] = (Func<object[], object>)(a => { protection.Add("Protect " + a[0]); return document.Values["ProtectionType"] = a[0]; });
        typeof(Microsoft.Office.Tools.Word.DocumentBase).GetField("innerObject", BindingFlags.NonPublic | BindingFlags.Instance)
            .SetValue(doc, document.GetTransparentProxy());
        doc.WorkpaperHelper = new Galdalin.KnowledgeCoach.OpenXMLWordRenderer.WordWorkpaperProcessor(-1);
        doc.GlobalVariables = new GlobalVariables();
        doc.m_WorkpaperInstanceId = "wp-1";
        doc.m_RollforwardSummary = new RollforwardSummary { new CustomizedInfo() };
        FieldInfo current = typeof(Globals).GetField("_WorkPaperDocument", BindingFlags.NonPublic | BindingFlags.Static);
        current.SetValue(null, doc);
        try
        {
            Step(doc, "RefreshRecieved");
        }
        finally
        {
            current.SetValue(null, null);
        }

        Assert.Equal(true, application.Values["ScreenUpdating"]);
        Assert.False(doc.WorkpaperHelper.WorkPaperPreRefreshState.IsRefreshing);
        Assert.Equal(new[] { "Unprotect", "Protect wdAllowOnlyReading" }, protection);
    }

    // One of Word's objects, answering its getters and methods by name (a value, or a function of the call's
    // arguments), keeping what is set, and throwing an exception it is given as a value.
    private static T Fake<T>(string name, object value)
    {
        return (T)new FakeProxy(typeof(T), name, value).GetTransparentProxy();
    }

    private class FakeProxy : RealProxy
    {
        public readonly Dictionary<string, object> Values = new Dictionary<string, object>();
        public FakeProxy(Type type, params object[] namesAndValues) : base(type)
        {
            for (int i = 0; i < namesAndValues.Length; i += 2)
                Values[(string)namesAndValues[i]] = namesAndValues[i + 1];
        }
        public override IMessage Invoke(IMessage msg)
        {
            var call = (IMethodCallMessage)msg;
            object result = null;
            if (call.MethodName.StartsWith("set_") && call.ArgCount == 1)
                Values[call.MethodName.Substring(4)] = call.Args[0];
            else
                Values.TryGetValue(call.MethodName.StartsWith("get_") ? call.MethodName.Substring(4) : call.MethodName, out result);
            if (result is Func<object[], object> f)
                result = f(call.Args);
            if (result is Exception failure)
                return new ReturnMessage(failure, call);
            return new ReturnMessage(result, call.Args, call.ArgCount, call.LogicalCallContext, call);
        }
    }
}
