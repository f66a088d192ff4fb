using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Runtime.Serialization;
using System.Windows.Forms;
using System.Xml.Linq;
using Galdalin.KnowledgeCoach.DataObjects;
using Galdalin.KnowledgeCoach.Interface;
using Galdalin.KnowledgeCoach.VstoFacade;
using Galdalin.KnowledgeCoach.Word.BusinessLogic;
using Galdalin.KnowledgeCoach.WordAddIn;
using Xunit;
using Office = Microsoft.Office.Core;
using Tools = Microsoft.Office.Tools;
using Word = Microsoft.Office.Interop.Word;

public class FacadeTests
{
    // The Word facade's progress window derives from WPF's Window, which Mono lacks; a bare Window lets the facade's
    // class load (nothing here opens the window).
    static FacadeTests()
    {
        BareWpfWindow.Supply();
    }

    private class Fake : RealProxy
    {
        public readonly Dictionary<string, object> Values = new Dictionary<string, object>();
        public Fake(Type type) : base(type) { }
        public override IMessage Invoke(IMessage msg)
        {
            var call = (IMethodCallMessage)msg;
            object result = null;
            if (call.MethodName.StartsWith("get_") && call.ArgCount == 0) Values.TryGetValue(call.MethodName.Substring(4), out result);
            else if (call.MethodName.StartsWith("set_") && call.ArgCount == 1) Values[call.MethodName.Substring(4)] = call.Args[0];
            else if (Values.TryGetValue(call.MethodName, out object f)) result = ((Func<object[], object>)f)(call.Args);
            if (result is Exception failure) return new ReturnMessage(failure, call);
            return new ReturnMessage(result, call.Args, call.ArgCount, call.LogicalCallContext, call);
        }
    }

    private static T Make<T>(params object[] namesAndValues)
    {
        var fake = new Fake(typeof(T));
        for (int i = 0; i < namesAndValues.Length; i += 2) fake.Values[(string)namesAndValues[i]] = namesAndValues[i + 1];
        return (T)fake.GetTransparentProxy();
    }

    private class AddIn : Tools.AddInBase
    {
        public AddIn() : base(null, null, "AddIn", "KCAddIn") { }
        public void RaiseStartup() { OnStartup(); }
    }

    private class Pane : IPaneHelper
    {
        public Control UI { get; } = new UserControl();
    }

    private static Word.Document Document(string isKnowledgeCoach)
    {
        var properties = new Dictionary<string, string> { { "CDP_IsKCDocument", isKnowledgeCoach }, { "CDP_BinderID", "binder-1" }, { "CDP_WorkpaperInstanceID", "wp-1" } };
        var documentProperties = Make<Office.DocumentProperties>("get_Item", (Func<object[], object>)(a => Make<Office.DocumentProperty>("Value", properties[(string)a[0]])));
        return Make<Word.Document>("CustomDocumentProperties", documentProperties, "Name", "KBA-502.docx");
    }

    // The Word add-in's back end: a pane a workpaper registers before Word has started the add-in waits until the
    // add-in's Startup, then stands in the add-in's task panes, hidden and 285 wide, under the document's binder and
    // workpaper ids.
    [Fact]
    public void Pane_registered_before_start_up_is_created_hidden_when_the_add_in_starts()
    {
        var created = new List<Tools.CustomTaskPane>();
        var panes = Make<Tools.CustomTaskPaneCollection>("Add", (Func<object[], object>)(a =>
        {
            var pane = Make<Tools.CustomTaskPane>("Title", a[1]);
            created.Add(pane);
            return pane;
        }));
        var addIn = new AddIn();
        var facade = new FacadeWordAddin { ThisAddin = addIn, CustomTaskPanes = panes };
        facade.InternalStartup();
        var commands = (KCAddInCommands)facade.RequestComAddInAutomationService();
        Word.Document document = Document("True");

        commands.RegisterDocument(document, null, new Pane(), "Risks");
        Assert.Empty(created);
        addIn.RaiseStartup();

        Tools.CustomTaskPane risks = Assert.Single(created);
        Assert.Same(risks, facade.GetActivePaneData(document, "Risks"));
        Assert.False(risks.Visible);
        Assert.Equal(285, risks.Width);
        Assert.Same(commands, facade.RequestComAddInAutomationService());
    }

    // Hiding a pane through the add-in (as a workpaper's close hides all its panes) disposes its control; the pane
    // leaves the add-in's panes with it, so showing it again for the same document shows no pane on a disposed control.
    [Fact]
    public void Pane_hidden_through_the_add_in_is_not_shown_again_on_its_disposed_control()
    {
        var created = new List<Tools.CustomTaskPane>();
        var panes = Make<Tools.CustomTaskPaneCollection>("Add", (Func<object[], object>)(a =>
        {
            var pane = Make<Tools.CustomTaskPane>("Title", a[1], "Control", a[0]);
            created.Add(pane);
            return pane;
        }));
        Word.Document document = Document("True");
        var addIn = new AddIn();
        var facade = new FacadeWordAddin { ThisAddin = addIn, CustomTaskPanes = panes, Application = Make<Word.Application>("ActiveDocument", document) };
        facade.InternalStartup();
        addIn.RaiseStartup();
        facade.RegisterDocument(document, null, new Pane(), "Tips");
        Tools.CustomTaskPane tips = Assert.Single(created);
        facade.ShowTaskPane("Tips");
        Assert.True(tips.Visible);

        facade.ShowHideActionPane("Tips", false);
        facade.ShowTaskPane("Tips");

        Assert.True(tips.Control.IsDisposed);
        Assert.False(tips.Visible);
        Assert.Null(facade.GetActivePaneData(document, "Tips"));
    }

    // Only knowledge-coach documents (custom property CDP_IsKCDocument "True") get panes.
    [Fact]
    public void Document_that_is_not_a_knowledge_coach_document_gets_no_pane()
    {
        var created = new List<object>();
        var panes = Make<Tools.CustomTaskPaneCollection>("Add", (Func<object[], object>)(a => { created.Add(a[1]); return Make<Tools.CustomTaskPane>(); }));
        var addIn = new AddIn();
        var facade = new FacadeWordAddin { ThisAddin = addIn, CustomTaskPanes = panes };
        facade.InternalStartup();
        addIn.RaiseStartup();

        facade.RegisterDocument(Document("False"), null, new Pane(), "Risks");

        Assert.Empty(created);
    }

    // Bookmarks name the workpaper's elements by id: "-" becomes "_", tables take "TD_", rows "T" with their table's
    // type; reading a name back gives the id.
    [Theory]
    [InlineData(UIElementType.WorkpaperTable, 0, "TD_1a_2b")]
    [InlineData(UIElementType.WorkpaperRow, 7, "T7_1a_2b")]
    public void Element_ids_and_bookmark_names_convert_both_ways(UIElementType type, int tableType, string bookmarkName)
    {
        Assert.Equal(bookmarkName, WordLibrary.GetBookmarkNameFromUIElementId("1a-2b", type, tableType));
        Assert.Equal("1a-2b", WordLibrary.GetUIElementIdFromBookmarkName(bookmarkName, type));
    }

    // Word's open documents are searched for a workpaper by its instance and binder ids; an ordinary document
    // (without the workpaper's properties) open before it is passed over, not the end of the search.
    [Fact]
    public void An_open_workpaper_is_found_after_an_ordinary_document() => FindWorkpaperAfterOrdinaryDocument();

    [MethodImpl(MethodImplOptions.NoInlining)]
    private static void FindWorkpaperAfterOrdinaryDocument()
    {
        var noProperties = Make<Office.DocumentProperties>("get_Item", (Func<object[], object>)(a => throw new ArgumentException("no such property")));
        Word.Document letter = Make<Word.Document>("CustomDocumentProperties", noProperties, "Name", "Letter.docx");
        Word.Document workpaper = Document("True");
        var documents = Make<Word.Documents>("GetEnumerator", (Func<object[], object>)(a => new[] { letter, workpaper }.GetEnumerator()));
        var host = new Tools.Word.DocumentBase(null, null, null, null);
        typeof(Tools.Word.DocumentBase).GetField("innerObject", BindingFlags.NonPublic | BindingFlags.Instance)
            .SetValue(host, Make<Word.Document>("Application", Make<Word.Application>("Documents", documents)));
        var facade = (FacadeWord)FormatterServices.GetUninitializedObject(typeof(FacadeWord));
        facade.WorkPaperDocument = host;

        Assert.True(ReferenceEquals(workpaper, WordLibrary.GetOpenedDocument(facade, "binder-1", "wp-1")));
    }

    // A table's rows are found by the row bookmark at their start; a header row, which has none, is passed over.
    [Fact]
    public void The_bookmarks_of_a_row_are_found_in_a_table_whose_header_row_has_none()
    {
        XNamespace w = "http://schemas.openxmlformats.org/wordprocessingml/2006/main";
        var tableXml = new XElement(w + "tbl",
            new XElement(w + "tr", new XElement(w + "tc")),
            new XElement(w + "tr",
                new XElement(w + "bookmarkStart", new XAttribute(w + "name", "T1_r_1")),
                new XElement(w + "tc", new XElement(w + "bookmarkStart", new XAttribute(w + "name", "WPR_a")))));
        var table = (WordTable)FormatterServices.GetUninitializedObject(typeof(WordTable));
        typeof(WordTable).GetField("m_TableElement", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(table, tableXml);
        var workpaperTable = new WorkpaperTable();
        workpaperTable.Rows.Add(new RowContainer { Id = "r-1" });

        Assert.Equal(new[] { "WPR_a" }, table.GetTableBookmarkWPRNames(workpaperTable));
    }

    // A refresh that fails before it starts (here Word refuses the selection) puts back what the refresh had set
    // aside, as its completion would: screen updating, the refreshing flag, and the read-only protection of a
    // workpaper with roll-forward changes.
    [Fact]
    public void Refresh_that_fails_before_it_starts_restores_screen_updating_flag_and_protection() => FailedRefresh();

    [MethodImpl(MethodImplOptions.NoInlining)]
    private static void FailedRefresh()
    {
        var pane = Make<Word.Pane>("Zoom", Make<Word.Zoom>("Percentage", 100), "VerticalPercentScrolled", 0, "HorizontalPercentScrolled", 0);
        var application = new Fake(typeof(Word.Application));
        application.Values["ActiveWindow"] = Make<Word.Window>("ActivePane", pane);
        application.Values["Selection"] = new System.Runtime.InteropServices.COMException("The selection is not available.");
        var document = new Fake(typeof(Word.Document));
        var protection = new List<string>();
        document.Values["Application"] = application.GetTransparentProxy();
        document.Values["ProtectionType"] = Word.WdProtectionType.wdAllowOnlyReading;
        document.Values["Unprotect"] = (Func<object[], object>)(a => { protection.Add("Unprotect"); return document.Values["ProtectionType"] = Word.WdProtectionType.wdNoProtection; });
        document.Values["Protect"] = (Func<object[], object>)(a => { protection.Add("Protect " + a[0]); return document.Values["ProtectionType"] = a[0]; });
        var host = new Tools.Word.DocumentBase(null, null, null, null);
        typeof(Tools.Word.DocumentBase).GetField("innerObject", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(host, document.GetTransparentProxy());
        var facade = (FacadeWord)FormatterServices.GetUninitializedObject(typeof(FacadeWord));
        facade.WorkPaperDocument = host;
        facade.WorkpaperHelper = new Galdalin.KnowledgeCoach.OpenXMLWordRenderer.WordWorkpaperProcessor(-1);
        FieldInfo globals = typeof(FacadeWord).GetField("GlobalVariables", BindingFlags.NonPublic | BindingFlags.Instance);
        globals.SetValue(facade, Activator.CreateInstance(globals.FieldType));
        typeof(FacadeWord).GetField("m_WorkpaperInstanceId", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(facade, "wp-1");
        typeof(FacadeWord).GetField("m_RollforwardSummary", BindingFlags.NonPublic | BindingFlags.Instance)
            .SetValue(facade, new RollforwardSummary { new CustomizedInfo() });

        facade.RefreshRecieved();

        Assert.Equal(true, application.Values["ScreenUpdating"]);
        Assert.False(facade.WorkpaperHelper.WorkPaperPreRefreshState.IsRefreshing);
        Assert.Equal(new[] { "Unprotect", "Protect wdAllowOnlyReading" }, protection);
    }
}
