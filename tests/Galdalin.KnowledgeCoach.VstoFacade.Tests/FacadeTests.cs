using System;
using System.Collections.Generic;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Windows.Forms;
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
}
