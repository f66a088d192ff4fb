using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Runtime.Serialization;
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

    // One of Word's objects, answering one getter or method (a function of the call's arguments).
    private static T Fake<T>(string name, object value)
    {
        return (T)new FakeProxy(typeof(T), name, value).GetTransparentProxy();
    }

    private class FakeProxy : RealProxy
    {
        private readonly string name;
        private readonly object value;
        public FakeProxy(Type type, string name, object value) : base(type) { this.name = name; this.value = value; }
        public override IMessage Invoke(IMessage msg)
        {
            var call = (IMethodCallMessage)msg;
            object result = call.MethodName == name || call.MethodName == "get_" + name ? value : null;
            if (result is Func<object[], object> f)
                result = f(call.Args);
            return new ReturnMessage(result, call.Args, call.ArgCount, call.LogicalCallContext, call);
        }
    }
}
