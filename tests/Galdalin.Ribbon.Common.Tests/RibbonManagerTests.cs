using System.Linq;
using System.Xml;
using Xunit;

namespace Galdalin.Ribbon.Common.Tests
{
    public class RibbonXmlTests
    {
        [Fact]
        public void GetCustomUI_GivesOfficeTheRibbonWithUniqueIdsAndCallbacks()
        {
            var ribbon = new TestRibbon();
            var doc = new XmlDocument();
            string xml = ribbon.GetCustomUI("Microsoft.Word.Document");
            doc.LoadXml(xml);
            var ns = new XmlNamespaceManager(doc.NameTable);
            ns.AddNamespace("r", "http://schemas.microsoft.com/office/2009/07/customui");

            Assert.DoesNotContain("xmlns=\"\"", xml);
            Assert.DoesNotContain("methodName", xml);
            Assert.DoesNotContain("period", xml);
            Assert.Equal("OnLoad", doc.DocumentElement.GetAttribute("onLoad"));
            Assert.Equal("OnLoadImage", doc.DocumentElement.GetAttribute("loadImage"));

            var calc = (XmlElement)doc.SelectSingleNode("//r:button[@label='Calculate']", ns);
            Assert.Equal("AXMainAX_AXGrpAX_AXCalcAX", calc.GetAttribute("id"));
            Assert.Equal("HandleButtonEvent", calc.GetAttribute("onAction"));
            Assert.Equal("HandleToggleEvent", ((XmlElement)doc.SelectSingleNode("//r:checkBox", ns)).GetAttribute("onAction"));
            var combo = (XmlElement)doc.SelectSingleNode("//r:comboBox", ns);
            Assert.Equal("HandleComboEvent", combo.GetAttribute("onAction"));
            Assert.Equal("GetComboItemCount", combo.GetAttribute("getItemCount"));
            Assert.Equal("", ((XmlElement)doc.SelectSingleNode("//r:group[@label='Work']", ns)).GetAttribute("onAction"));

            // A period group becomes one button per period, inclusive.
            var periods = doc.SelectNodes("//r:group[@label='Prior year']/r:button", ns).Cast<XmlElement>().ToList();
            Assert.Equal(new[] { "Q 1", "Q 2", "Q 3" }, periods.Select(p => p.GetAttribute("label")));
            Assert.All(periods, p => Assert.Equal("HandlePeriodEvent", p.GetAttribute("onAction")));

            // The tick gallery gets its item callbacks, the recent group six tick slots in place of its children.
            Assert.Equal("GetTickMarkItemCount", ((XmlElement)doc.SelectSingleNode("//r:gallery", ns)).GetAttribute("getItemCount"));
            var recent = doc.SelectNodes("//r:group[@label='Recent']/r:button", ns).Cast<XmlElement>().ToList();
            Assert.Equal(6, recent.Count);
            Assert.Equal("Tick_AXMainAX_AXTicksAX_AXTickGalleryAX_0", recent[0].GetAttribute("id"));
        }

        [Fact]
        public void ControlState_IsFoundByGeneratedOrOriginalId()
        {
            var ribbon = new TestRibbon();
            ribbon.SetLabel("Calc", "Recalculate");
            ribbon.SetEnabled(ribbon.Generated("Macro"), false);

            Assert.Equal("Recalculate", ribbon.Callback("GetLabel", ribbon.Generated("Calc")));
            Assert.Equal(false, ribbon.Callback("GetEnabled", ribbon.Generated("Macro")));
            Assert.Equal(true, ribbon.Callback("GetEnabled", ribbon.Generated("Calc")));
            // An unknown control is reported hidden.
            Assert.Equal(false, ribbon.Callback("GetVisible", "AXNoSuchAX"));
        }
    }

    // The host's ribbon XML with a comment before the first button of a group.
    public class CommentedRibbon : TestRibbon
    {
        public override void InitializeRibbonData(ref XmlDocument pRibbonXMLNode, out string pAllTickMarkContainerID,
            out string pRecentTickMarkContainerID, out string pMacroForShowTickmarkWindow, out string pMacroForInsertTickmark)
        {
            base.InitializeRibbonData(ref pRibbonXMLNode, out pAllTickMarkContainerID, out pRecentTickMarkContainerID, out pMacroForShowTickmarkWindow, out pMacroForInsertTickmark);
            pRibbonXMLNode.LoadXml(RibbonXml.Replace("<button id=\"Calc\"", "<!-- tools --><button id=\"Calc\""));
        }
    }

    public class RibbonActionTests
    {
        [Fact]
        public void ButtonClick_WorksAfterACommentInTheRibbonXml()
        {
            var ribbon = new CommentedRibbon();
            ribbon.Callback("HandleButtonEvent", ribbon.Generated("Calc"));
            Assert.Equal(new[] { "Calculate:Calculate()" }, ribbon.Log);
        }

        [Theory]
        [InlineData("Calc", "Calculate:Calculate()")]      // a method of the host ribbon, by reflection
        [InlineData("Macro", "macro:RunMe")]               // {name}: a document macro
        [InlineData("Missing", null)]                      // nothing to run
        public void ButtonClick_RunsWhatItsMethodNameNames(string button, string expected)
        {
            var ribbon = new TestRibbon();
            ribbon.Callback("HandleButtonEvent", ribbon.Generated(button));
            Assert.Equal(expected == null ? new string[0] : new[] { expected }, ribbon.Log);
        }

        [Theory]
        [InlineData(" C:\\Docs\\DOC1.docx ", true)]
        [InlineData("c:\\docs\\Other.docx", false)]
        public void CommunicatorButton_RunsOnlyInTheDocumentRegisteredForTheActiveDocument(string registeredPath, bool runs)
        {
            var ribbon = new TestRibbon();
            var channel = new CommunicateOfficeToRibbon();
            channel.SetAddInObject(ribbon);
            var document = new DocumentCommunicator();
            channel.RegisterDocument(registeredPath, document);

            ribbon.Callback("HandleButtonEvent", ribbon.Generated("Remote"));

            Assert.Equal(runs ? new[] { "Remote,Remote,," } : new string[0], document.Log);
        }

        [Fact]
        public void BuiltInCommand_IsCancelledWhenTheActiveDocumentSaysSo()
        {
            var ribbon = new TestRibbon();
            var channel = new CommunicateOfficeToRibbon();
            channel.SetAddInObject(ribbon);
            channel.RegisterDocument(ribbon.ActiveDocument, new DocumentCommunicator());

            var args = new object[] { RibbonControl.Create("FileSave"), false };
            typeof(RibbonManager).GetMethod("ExecuteCommand").Invoke(ribbon, args);

            Assert.Equal(true, args[1]);
        }

        [Fact]
        public void Toggle_RunsFirstMethodWhenPressedAndLastWhenReleased()
        {
            var ribbon = new TestRibbon();
            string id = ribbon.Generated("Lock");
            ribbon.Callback("HandleToggleEvent", id, true);
            ribbon.Callback("HandleToggleEvent", id, false);
            ribbon.Callback("HandleToggleEvent", id, true);
            Assert.Equal(new[] { "macro:Press", "macro:Release", "macro:Press" }, ribbon.Log);
        }

        [Fact]
        public void PeriodButton_RunsThePriorYearMacroForItsPeriod()
        {
            var ribbon = new TestRibbon();
            string id = ribbon.Generated("PeriodQtr2");
            Assert.Equal("Q 2", ribbon.Callback("GetLabel", id));
            ribbon.Callback("HandlePeriodEvent", id);
            Assert.Equal(new[] { "macro:Get_PY2" }, ribbon.Log);
        }

        [Fact]
        public void ComboList_FirstEntrySelectsAndSelectionIsPassedToTheMethod()
        {
            var ribbon = new TestRibbon();
            ribbon.PopulateComboList(new[] { "2024", "2023", "2024", "2025" }, "Years");
            string id = ribbon.Generated("Years");

            Assert.Equal(3, ribbon.Callback("GetComboItemCount", id));
            Assert.Equal("1", ribbon.Callback("GetSelectedItemIndex", id));
            Assert.Equal("2025", ribbon.Callback("GetComboItemLabel", id, 2));
            Assert.Equal("3", ribbon.Callback("GetComboItemID", id, 2));

            ribbon.Callback("HandleComboEvent", id, "3", "2");
            Assert.Equal(new[] { "Calculate:Years(2025,2)" }, ribbon.Log);
        }

        [Fact]
        public void TickMarkClick_InsertsTheTickAndMovesItToTheFront()
        {
            var ribbon = new TestRibbon();
            string gallery = ribbon.Generated("TickGallery");
            string footed = (string)ribbon.Callback("GetTickMarkItemID", gallery, 1);

            ribbon.Callback("HandleGalleryEvent", gallery, footed, "1");

            Assert.Equal(new[] { "macro:InsertTick(11,Footed)" }, ribbon.Log);
            Assert.Equal("Footed", ribbon.Callback("GetTickMarkItemLabel", gallery, 0));
            Assert.Equal("Agreed", ribbon.Callback("GetTickMarkItemLabel", gallery, 1));
            Assert.Equal("Tick_" + gallery + "_0", ribbon.Callback("GetTickMarkItemID", gallery, 0));
        }
    }

    public class MessageBoxWithMoreInfoTests
    {
        // The knowledge-coach error box (a pane that cannot register, a paused refresh) is built from its resources
        // and shows the caller's message and details.
        [Fact]
        public void TheBoxIsBuiltWithTheMessageAndItsDetails()
        {
            using (var box = new MessageBoxWithMoreInfo("The pane could not be added.", "Details"))
            {
                Assert.Equal("The pane could not be added.", box.Controls.Find("lblSecondaryMessage", true)[0].Text);
                Assert.Equal("Details", box.Controls.Find("txtMoreInfo", true)[0].Text);
            }
        }
    }
}
