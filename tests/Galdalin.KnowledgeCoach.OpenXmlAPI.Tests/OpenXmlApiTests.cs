using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using Xunit;

namespace Galdalin.KnowledgeCoach.OpenXmlAPI.Tests
{
    /// <summary>
    /// Documents made here in a temp folder, read and written through the OpenXML library: custom document
    /// properties of Word and Excel files, and the bookmarked pieces a template hands out.
    /// </summary>
    public class OpenXmlApiTests : IDisposable
    {
        /// <summary>
        /// Element names built as w + "p" only match the markup because NewDocx declares the w
        /// prefix with this same namespace.
        /// </summary>
        private static readonly XNamespace w = "http://schemas.openxmlformats.org/wordprocessingml/2006/main";
        /// <summary>
        /// xUnit creates a new instance for every test, so each test gets its own folder, and
        /// Dispose removes it.
        /// </summary>
        private readonly string m_folder = Path.Combine(Path.GetTempPath(), "oxapi-" + Guid.NewGuid().ToString("N"));

        public OpenXmlApiTests()
        {
            Directory.CreateDirectory(m_folder);
        }

        public void Dispose()
        {
            // The delete is recursive and fails while a file inside is still held open, so every
            // test closes its documents through using blocks.
            Directory.Delete(m_folder, true);
        }

        /// <summary>
        /// The body XML must be well formed and may only use the w prefix, since that is the only
        /// namespace declared on the root.
        /// </summary>
        private string NewDocx(string bodyXml)
        {
            string path = Path.Combine(m_folder, Guid.NewGuid().ToString("N") + ".docx");
            using (WordprocessingDocument doc = WordprocessingDocument.Create(path, WordprocessingDocumentType.Document))
            {
                MainDocumentPart main = doc.AddMainDocumentPart();
                // The writer is disposed first, flushing the text into the part, before the
                // package is disposed and saves it.
                using (Stream s = main.GetStream(FileMode.Create, FileAccess.Write))
                using (StreamWriter sw = new StreamWriter(s))
                {
                    sw.Write("<w:document xmlns:w=\"" + w.NamespaceName + "\"><w:body>" + bodyXml + "</w:body></w:document>");
                }
            }
            return path;
        }

        /// <summary>
        /// This reads the main part's raw XML from a byte copy, so two versions of a file can be
        /// compared by body alone, whatever their zip entries hold.
        /// </summary>
        private static string MainXml(byte[] docx)
        {
            using (WordprocessingDocument doc = WordprocessingDocument.Open(new MemoryStream(docx), false))
            using (StreamReader reader = new StreamReader(doc.MainDocumentPart.GetStream()))
            {
                return reader.ReadToEnd();
            }
        }

        /// <summary>
        /// This is a minimal workbook with an empty Sheets list and no worksheet part.
        /// </summary>
        private string NewXlsx()
        {
            string path = Path.Combine(m_folder, Guid.NewGuid().ToString("N") + ".xlsx");
            using (SpreadsheetDocument doc = SpreadsheetDocument.Create(path, SpreadsheetDocumentType.Workbook))
            {
                WorkbookPart wb = doc.AddWorkbookPart();
                wb.Workbook = new Workbook(new Sheets());
                wb.Workbook.Save();
            }
            return path;
        }

        private string NewFile(string kind)
        {
            // Any kind other than "docx" gives a workbook.
            return kind == "docx" ? NewDocx("<w:p/>") : NewXlsx();
        }

        /// <summary>
        /// Values are always read back as text; a YesNo true comes back as lowercase "true". The
        /// integer cases are Int32, which is the runtime type NumberInteger accepts.
        /// </summary>
        [Theory]
        [InlineData("docx", PropertyTypes.Text, "Audit 2024", "Audit 2024")]
        [InlineData("docx", PropertyTypes.NumberInteger, 42, "42")]
        [InlineData("docx", PropertyTypes.YesNo, true, "true")]
        [InlineData("xlsx", PropertyTypes.Text, "Cash", "Cash")]
        [InlineData("xlsx", PropertyTypes.NumberInteger, 7, "7")]
        public void CustomProperty_WrittenToAFile_IsReadBackAsText(string kind, PropertyTypes type, object value, string expected)
        {
            string path = NewFile(kind);

            OpenXMLLibrary.SetCustomProperty(path, "WorkpaperDescription", value, type);

            Assert.Equal(expected, OpenXMLLibrary.GetCustomProperty(path, "WorkpaperDescription", type));
        }

        [Fact]
        public void CustomProperty_UpdatedInPlaceForTheSameType_RecreatedForAnotherType_AndNumberedFromPid2()
        {
            string path = NewDocx("<w:p/>");

            // Property ids start at 2, and A keeps its id when its value changes within the same
            // type.
            OpenXMLLibrary.SetCustomProperty(path, "A", "one", PropertyTypes.Text);
            OpenXMLLibrary.SetCustomProperty(path, "B", "two", PropertyTypes.Text);
            OpenXMLLibrary.SetCustomProperty(path, "A", "uno", PropertyTypes.Text);
            // A change of type removes B and writes it again rather than editing it in place.
            OpenXMLLibrary.SetCustomProperty(path, "B", 5, PropertyTypes.NumberInteger);

            Assert.Equal("uno", OpenXMLLibrary.GetCustomProperty(path, "A", PropertyTypes.Text));
            // A lookup matches the type as well as the name, so B is no longer found as Text once
            // it holds a number.
            Assert.Null(OpenXMLLibrary.GetCustomProperty(path, "B", PropertyTypes.Text));
            Assert.Equal("5", OpenXMLLibrary.GetCustomProperty(path, "B", PropertyTypes.NumberInteger));

            using (WordprocessingDocument doc = WordprocessingDocument.Open(path, false))
            {
                XDocument props = OpenXMLLibrary.LoadXDocument(doc.CustomFilePropertiesPart);
                var pids = props.Root.Elements().Select(p => (string)p.Attribute("name") + "=" + (string)p.Attribute("pid")).ToArray();
                Assert.Equal(new[] { "A=2", "B=3" }, pids);
            }
        }

        [Fact]
        public void CustomProperty_RefusesMissingFiles_AndValuesOfAnotherRuntimeType_AndSkipsNull()
        {
            string path = NewDocx("<w:p/>");

            Assert.Throws<ArgumentException>(() => OpenXMLLibrary.SetCustomProperty(Path.Combine(m_folder, "none.docx"), "A", "x", PropertyTypes.Text));
            // A long is refused even though its value fits, because the runtime type must match
            // the property type exactly.
            Assert.Throws<InvalidDataException>(() => OpenXMLLibrary.SetCustomProperty(path, "A", 5L, PropertyTypes.NumberInteger));

            // A null value writes nothing, so reading the property afterwards finds no value.
            OpenXMLLibrary.SetCustomProperty(path, "A", null, PropertyTypes.Text);
            Assert.Null(OpenXMLLibrary.GetCustomProperty(path, "A", PropertyTypes.Text));
        }

        [Fact]
        public void Template_HandsOutBookmarkedParagraphsAndTables_InDocumentOrder()
        {
            // The body holds these cases: PT_Intro is a numbered paragraph, Other is not handed
            // out, TT_Cash sits inside a bordered table cell, and PT_Open ends in the next
            // paragraph.
            string body =
                "<w:p><w:pPr><w:numPr><w:ilvl w:val=\"0\"/><w:numId w:val=\"1\"/></w:numPr></w:pPr>" +
                "<w:bookmarkStart w:id=\"1\" w:name=\"PT_Intro\"/><w:r><w:t>Intro</w:t></w:r><w:bookmarkEnd w:id=\"1\"/></w:p>" +
                "<w:p><w:bookmarkStart w:id=\"2\" w:name=\"Other\"/><w:r><w:t>Skip</w:t></w:r><w:bookmarkEnd w:id=\"2\"/></w:p>" +
                "<w:tbl><w:tr><w:tc><w:tcPr><w:tcBorders><w:top w:val=\"single\"/></w:tcBorders></w:tcPr>" +
                "<w:p><w:bookmarkStart w:id=\"3\" w:name=\"TT_Cash\"/><w:r><w:t>Cash</w:t></w:r><w:bookmarkEnd w:id=\"3\"/></w:p></w:tc></w:tr></w:tbl>" +
                "<w:p><w:bookmarkStart w:id=\"4\" w:name=\"PT_Open\"/><w:r><w:t>Open</w:t></w:r></w:p>" +
                "<w:p><w:r><w:t>End</w:t></w:r><w:bookmarkEnd w:id=\"4\"/></w:p>";
            string path = NewDocx(body);
            byte[] bytes = File.ReadAllBytes(path);

            TemplateOpenXMLDocument fromFile = new TemplateOpenXMLDocument(path);
            // Both constructors must give the same collection, so the file and its byte copy run
            // through the same checks.
            TemplateOpenXMLDocument fromBytes = new TemplateOpenXMLDocument(bytes);

            foreach (TemplateOpenXMLDocument template in new[] { fromFile, fromBytes })
            {
                ElementOpenXmlCollection items = template.ElementOpenXMLCollection;
                Assert.Equal(new[] { "PT_Intro", "TT_Cash", "PT_Open" }, items.Select(i => i.UniqueElementReferenceId).ToArray());

                ElementOpenXml intro = items.Find("PT_Intro");
                Assert.Equal(ElementOpenXMLType.Paragraph, intro.ElementType);
                Assert.Equal(w + "p", intro.OpenXml.Name);
                // The handed-out copy has its list numbering removed.
                Assert.Empty(intro.OpenXml.Descendants(w + "numPr"));

                ElementOpenXml table = items.Find("TT_Cash");
                Assert.Equal(ElementOpenXMLType.Table, table.ElementType);
                Assert.Equal(w + "tbl", table.OpenXml.Name);
                // The whole table is handed out with its cell borders removed and its text kept.
                Assert.Empty(table.OpenXml.Descendants(w + "tcBorders"));
                Assert.Equal("Cash", string.Concat(table.OpenXml.Descendants(w + "t").Select(t => t.Value)));

                // A bookmark that ends in a later paragraph gets its end marker added to the copy.
                XElement open = items.Find("PT_Open").OpenXml;
                Assert.Equal("4", (string)open.Descendants(w + "bookmarkEnd").Single().Attribute(w + "id"));
            }
            // The file is opened for editing and saved again on close (its zip times may change): its body is not.
            Assert.Equal(MainXml(bytes), MainXml(File.ReadAllBytes(path)));
        }

        [Fact]
        public void Template_HandsOutAMultiParagraphBookmark_WithEveryParagraphUpToItsEnd()
        {
            // A PS_ bookmark spans paragraphs, so the copy holds One and Two, the paragraph
            // holding its end marker is the last one included, and After is left out.
            string body =
                "<w:p><w:bookmarkStart w:id=\"5\" w:name=\"PS_Steps\"/><w:r><w:t>One</w:t></w:r></w:p>" +
                "<w:p><w:r><w:t>Two</w:t></w:r><w:bookmarkEnd w:id=\"5\"/></w:p>" +
                "<w:p><w:r><w:t>After</w:t></w:r></w:p>";

            XElement steps = new TemplateOpenXMLDocument(NewDocx(body)).ElementOpenXMLCollection.Find("PS_Steps").OpenXml;

            // The paragraphs come wrapped in a MultiPara element, so only its local name is
            // checked.
            Assert.Equal("MultiPara", steps.Name.LocalName);
            Assert.Equal(new[] { "One", "Two" }, steps.Elements(w + "p").Select(p => p.Value).ToArray());
            Assert.Equal("5", (string)steps.Descendants(w + "bookmarkEnd").Single().Attribute(w + "id"));
        }

        [Fact]
        public void MainPart_SavedAsXDocument_ReplacesThePartContent()
        {
            string path = NewDocx("<w:p><w:r><w:t>Old</w:t></w:r></w:p>");
            using (WordprocessingDocument doc = WordprocessingDocument.Open(path, false))
            {
                Assert.Equal("Old", OpenXMLLibrary.LoadXDocument(doc.MainDocumentPart).Descendants(w + "t").Single().Value);
            }

            // Saving needs the package opened for editing; the two other opens are read-only.
            using (WordprocessingDocument doc = WordprocessingDocument.Open(path, true))
            {
                XDocument main = OpenXMLLibrary.LoadXDocument(doc.MainDocumentPart);
                XElement body = main.Root.Element(w + "body");
                body.RemoveNodes();
                XElement para = OpenXMLLibrary.CreateParaElement();
                // The true flag is expected to mark the text xml:space="preserve", so the double
                // space is kept exactly as written.
                para.Add(OpenXMLLibrary.CreateParagraphTextElement("New  text", true));
                body.Add(para);
                // The part must be saved while the document is still open; disposing the package
                // then writes it to the file.
                OpenXMLLibrary.SaveXDocument(doc.MainDocumentPart, main);
            }

            using (WordprocessingDocument doc = WordprocessingDocument.Open(path, false))
            {
                XDocument main = OpenXMLLibrary.LoadXDocument(doc.MainDocumentPart);
                XElement t = main.Descendants(w + "t").Single();
                Assert.Equal("New  text", t.Value);
                Assert.Equal("preserve", (string)t.Attribute(XNamespace.Xml + "space"));
            }
        }
    }
}
