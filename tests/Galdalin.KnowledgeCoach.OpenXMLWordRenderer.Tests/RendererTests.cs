using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Xml.Linq;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;
using Paragraph = DocumentFormat.OpenXml.Wordprocessing.Paragraph;
using Run = DocumentFormat.OpenXml.Wordprocessing.Run;
using Text = DocumentFormat.OpenXml.Wordprocessing.Text;
using BookmarkStart = DocumentFormat.OpenXml.Wordprocessing.BookmarkStart;
using BookmarkEnd = DocumentFormat.OpenXml.Wordprocessing.BookmarkEnd;
using Galdalin.KnowledgeCoach.DataObjects;
using Galdalin.KnowledgeCoach.Interface;
using Galdalin.KnowledgeCoach.OpenXmlAPI;
using Galdalin.KnowledgeCoach.OpenXMLWordRenderer;
using Galdalin.KnowledgeCoach.Services;
using Xunit;

namespace Galdalin.KnowledgeCoach.OpenXMLWordRenderer.Tests
{
    /// <summary>
    /// The renderer reports each rendered workpaper's references to the knowledge-coach shared service (036's
    /// ClientServices). Here the configuration (Factory.GetConfiguration) names a service hosted by the test on
    /// 127.0.0.1 that records what it is sent; one shared service serves all binders, so no host process is started.
    /// </summary>
    public class RendererTests : IDisposable
    {
        /// <summary>
        /// The contract name and namespace must match those the renderer's client calls, or its
        /// messages would not reach this recorder.
        /// </summary>
        [ServiceContract(Name = "ISharedService", Namespace = "http://tempuri.org/")]
        public interface IReferenceRecorder
        {
            [OperationContract]
            void UpdateWorkpaperReference(string binderID, string workPaperInstanceId, string workpaperRefDetailXML);
        }

        /// <summary>
        /// Single instance lets the host run the m_Service object itself, so the test reads what it
        /// recorded.
        /// </summary>
        [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
        public class ReferenceRecorder : IReferenceRecorder
        {
            public readonly List<string> Calls = new List<string>();

            public void UpdateWorkpaperReference(string binderID, string workPaperInstanceId, string workpaperRefDetailXML)
            {
                // Records each call as "binder|instance", for example "B1|<instance id>".
                Calls.Add(binderID + "|" + workPaperInstanceId);
            }
        }

        /// <summary>
        /// Points the renderer's client at the test host over basic HTTP. Everything else is empty.
        /// </summary>
        private class TestConfiguration : IConfiguration
        {
            public string Address;
            public KCAssemblyInfo GetAssemblyInfo(string key) { return null; }
            public string GetFrameworkVersion() { return string.Empty; }
            public BindingType GetBindingType() { return BindingType.HTTP; }
            public string GetBindingAddress() { return Address; }
            public Binding GetBinding() { return new BasicHttpBinding(); }
            public string GetEndPointAddress(string binderID) { return Address + binderID; }
            public string GetValue(string configKey) { return string.Empty; }
            public void ReadConfig() { }
        }

        private const string W = "http://schemas.openxmlformats.org/wordprocessingml/2006/main";
        private static readonly XNamespace w = W;
        private readonly string m_Folder = Path.Combine(Path.GetTempPath(), "oxr-" + Guid.NewGuid().ToString("N"));
        private readonly string m_ElementId = Guid.NewGuid().ToString();
        private readonly ReferenceRecorder m_Service = new ReferenceRecorder();
        private readonly ServiceHost m_Host;

        public RendererTests()
        {
            Directory.CreateDirectory(m_Folder);

            // Port 0 lets the system pick a free port. The listener is stopped at once so the
            // service host can bind that port.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            string address = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/SharedService/";
            probe.Stop();
            m_Host = new ServiceHost(m_Service);
            m_Host.AddServiceEndpoint(typeof(IReferenceRecorder), new BasicHttpBinding(), address);
            m_Host.Open();
            // The renderer takes its configuration from this private static, so it is set before
            // any render.
            SetStatic(typeof(Factory), "m_Configuration", new TestConfiguration { Address = address });
            // One shared service for every binder, so the call goes to the single recorder address
            // and not to Address plus the binder id.
            SetStatic(typeof(WcfClientHelper), "m_ServicePerBinder", ServicePerBinder.No);
        }

        public void Dispose()
        {
            // Abort, not Close: Close waits up to a minute for the client's kept-alive connection.
            m_Host.Abort();
            // Cleared so later tests do not reach the aborted host.
            SetStatic(typeof(Factory), "m_Configuration", null);
            Directory.Delete(m_Folder, true);
        }

        private static void SetStatic(Type type, string field, object value)
        {
            type.GetField(field, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, value);
        }

        /// <summary>A workpaper skeleton: one paragraph holding the element's placeholder bookmark, and the
        /// tool images the renderer otherwise fetches from the resource library.</summary>
        private byte[] Skeleton()
        {
            using (var stream = new MemoryStream())
            {
                using (var doc = WordprocessingDocument.Create(stream, WordprocessingDocumentType.Document))
                {
                    var main = doc.AddMainDocumentPart();
                    // The preserved space keeps the trailing blank of "Client: ", so the joined
                    // text reads "Client: Acme Ltd".
                    main.Document = new Document(new Body(new Paragraph(
                        new Run(new Text("Client: ") { Space = SpaceProcessingModeValues.Preserve }),
                        new BookmarkStart { Id = "1", Name = "PR_" + m_ElementId.Replace("-", "_") },
                        new Run(new Text("[placeholder]")),
                        new BookmarkEnd { Id = "1" })));
                    main.AddNewPart<StyleDefinitionsPart>().Styles = new Styles();
                    main.AddNewPart<NumberingDefinitionsPart>().Numbering = new Numbering();
                    // A few bytes are stored under each tool image id, so the renderer finds these
                    // images in the document.
                    foreach (string id in new[] { "RDrillDown", "RTip", "KeepCustomization", "ResetCustomization" })
                        main.AddImagePart(ImagePartType.Png, id).FeedData(new MemoryStream(new byte[] { 0x89, 0x50, 0x4E, 0x47 }));
                }
                return stream.ToArray();
            }
        }

        private BinderWorkpaperDataStore Workpaper(bool hidden)
        {
            var store = new BinderWorkpaperDataStore(null) { InstanceID = Guid.NewGuid(), WorkpaperFamily = "Audit" };
            // The template's "Name" bookmark sits in a bold run. The data text takes its place and
            // keeps the bold, as the first test asserts.
            var template = new BaseParagraphTemplate
            {
                ElementId = m_ElementId,
                TextWhenHidden = "(not applicable)",
                ParagraphTemplateOpenXML = "<w:p xmlns:w=\"" + W + "\"><w:bookmarkStart w:id=\"0\" w:name=\"Name\"/>" +
                                           "<w:r><w:rPr><w:b/></w:rPr><w:t>Name</w:t></w:r><w:bookmarkEnd w:id=\"0\"/></w:p>",
            };
            var paragraph = new WorkpaperParagraph(template) { HideElement = hidden };
            paragraph.Data = new GenericData { Id = "P1", Text = "Acme Ltd" };
            store.WorkpaperElementList.Add(paragraph);
            return store;
        }

        private string Render(BinderWorkpaperDataStore store)
        {
            // The backslash separator assumes a Windows path.
            string path = m_Folder + "\\wp.docx";
            new RenderInitialState("B1", "T1", store, Skeleton()).RenderWorkpaper(path);
            return path;
        }

        private static XElement Body(string path)
        {
            // Opened read-only so the assertions cannot change the file.
            using (var doc = WordprocessingDocument.Open(path, false))
                return OpenXMLLibrary.LoadXDocument(doc.MainDocumentPart).Root.Element(w + "body");
        }

        // Job: a workpaper's data fills its placeholders in the skeleton, the document is stamped with its identity, and
        // the workpaper's references go to the shared service.
        [Fact]
        public void RenderingFillsThePlaceholderAndStampsTheDocument()
        {
            var store = Workpaper(false);
            string path = Render(store);

            XElement p = Body(path).Element(w + "p");
            Assert.Equal("Client: Acme Ltd", string.Concat(p.Descendants(w + "t").Select(t => t.Value)));
            Assert.NotNull(p.Descendants(w + "r").Single(r => r.Value == "Acme Ltd").Element(w + "rPr").Element(w + "b"));
            Assert.Equal(store.InstanceID.ToString(), OpenXMLLibrary.GetCustomProperty(path, CustomDocProperties.CDP_WorkpaperInstanceID, PropertyTypes.Text));
            Assert.Equal("B1", OpenXMLLibrary.GetCustomProperty(path, CustomDocProperties.CDP_BinderID, PropertyTypes.Text));
            Assert.Equal("T1", OpenXMLLibrary.GetCustomProperty(path, CustomDocProperties.CDP_TitleID, PropertyTypes.Text));
            Assert.Equal("true", OpenXMLLibrary.GetCustomProperty(path, CustomDocProperties.CDP_IsKCDocument, PropertyTypes.Text));
            // Exactly one reference update, for binder B1 and this instance.
            Assert.Equal(new[] { "B1|" + store.InstanceID }, m_Service.Calls);
        }
    
        // A hidden element keeps its place in the document, showing the template's hidden-text notice in italics.
        [Fact]
        public void HiddenElementShowsTheTextWhenHidden()
        {
            XElement p = Body(Render(Workpaper(true))).Element(w + "p");

            Assert.Equal("Client: (not applicable)", string.Concat(p.Descendants(w + "t").Select(t => t.Value)));
            Assert.NotNull(p.Descendants(w + "r").Single(r => r.Value == "(not applicable)").Element(w + "rPr").Element(w + "i"));
            // The placeholder bookmark stays, so the element keeps its place.
            Assert.Single(p.Elements(w + "bookmarkStart"));
        }

        // Placeholders are named by element kind and id, and each name leads back to its element id.
        [Theory]
        [InlineData("Table", "TD_", ElementType.Table)]
        [InlineData("Paragraph", "PR_", ElementType.Paragraph)]
        [InlineData("TIP", "TP_", ElementType.Picture)]
        public void PlaceholderNamesLeadBackToTheElementId(string kind, string prefix, ElementType type)
        {
            // Kinds map to prefixes: Table to TD_, Paragraph to PR_, TIP to TP_. Any other kind
            // gives an empty string.
            string name = m_ElementId.GenerateBookmarkName(kind);

            Assert.Equal(prefix + m_ElementId.Replace("-", "_"), name);
            Assert.Equal(m_ElementId, WordProcessingLibrary.GetElementIdFromPlaceHolderIDAndType(name, type));
            Assert.Equal(string.Empty, m_ElementId.GenerateBookmarkName("Other"));
        }

        // Customized rows are decorated by status: tagged and added alike in red, removed in red another way; other rows not at all.
        [Fact]
        public void CustomizationStatusDecidesTheRowDecoration()
        {
            Assert.Equal("pink", WordProcessingLibrary.GetCustomizationColor(CustomizeStatus.taggedByUser));
            Assert.Equal("BFDFFF", WordProcessingLibrary.GetCustomizationColor(CustomizeStatus.removedByUser));
            Assert.Equal(string.Empty, WordProcessingLibrary.GetCustomizationColor(CustomizeStatus.addedByUser));

            // Joins the run properties for a status into one string, so statuses can be compared.
            string Decoration(CustomizeStatus status) =>
                string.Join(",", WordProcessingLibrary.GetRunElementsPropertiesForCustomizationStatus(status).Select(e => e.ToString()));
            Assert.Contains("FF0000", Decoration(CustomizeStatus.addedByUser));
            Assert.Equal(Decoration(CustomizeStatus.taggedByUser), Decoration(CustomizeStatus.addedByUser));
            Assert.Contains("FF0000", Decoration(CustomizeStatus.removedByUser));
            Assert.NotEqual(Decoration(CustomizeStatus.addedByUser), Decoration(CustomizeStatus.removedByUser));
            Assert.Equal(string.Empty, Decoration(CustomizeStatus.NoCustomization));
        }

        // Hiding a column whose cell ids match no content control in the table removes no cell from any row.
        [Fact]
        public void DeletingAColumnThatMatchesNoCellLeavesEveryRowWhole()
        {
            string path = m_Folder + "\\table.docx";
            File.WriteAllBytes(path, Skeleton());
            // Each cell holds a content control tagged with its cell id.
            string Cell(string tag, string before = "") =>
                "<w:tc>" + before + "<w:sdt><w:sdtPr><w:tag w:val=\"" + tag + "\"/></w:sdtPr><w:sdtContent><w:p/></w:sdtContent></w:sdt></w:tc>";
            // The first cell carries the table's bookmark, which is how the refresher finds the
            // table.
            string tableBookmark = "<w:bookmarkStart w:id=\"1\" w:name=\"" + m_ElementId.GenerateBookmarkName("Table") + "\"/>";
            using (var doc = WordprocessingDocument.Open(path, true))
                doc.MainDocumentPart.Document.Body.InnerXml =
                    "<w:tbl><w:tr>" + Cell("A1", tableBookmark) + Cell("B1") + "</w:tr><w:tr>" + Cell("A2") + Cell("B2") + "</w:tr></w:tbl><w:p/>";

            using (var refresher = new RefreshBeforeOpen(path, "B1", "W1"))
            {
                // "C1" matches no tag in either row.
                refresher.DeleteColumn(new WorkpaperTable { ElementTemplate = new BaseTableTemplate { ElementId = m_ElementId } }, new List<string> { "C1" });
                refresher.SaveWorkpaper();
            }

            // Each row lists its cell tags in order, so a removed cell would show as a missing
            // tag.
            Assert.Equal(new[] { "A1,B1", "A2,B2" }, Body(path).Elements(w + "tbl").Elements(w + "tr")
                .Select(tr => string.Join(",", tr.Descendants(w + "tag").Select(t => (string)t.Attribute(w + "val")))).ToArray());
        }

        // Nothing is written when the target folder does not exist.
        [Fact]
        public void RenderingIntoAMissingFolderWritesNothing()
        {
            // The "missing" subfolder is never created.
            string path = m_Folder + "\\missing\\wp.docx";
            new RenderInitialState("B1", "T1", Workpaper(false), Skeleton()).RenderWorkpaper(path);

            // Searching all subfolders shows that no file at all was written.
            Assert.Empty(Directory.GetFiles(m_Folder, "*", SearchOption.AllDirectories));
        }
    }
}
