using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DocumentFormat.OpenXml.CustomProperties;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;
using Galdalin.CommonLibrary.Office;
using Galdalin.CommonLibrary.Office.Common;
using Galdalin.CommonLibrary.Office.OpenXml;
using Xunit;

namespace Galdalin.CommonLibrary.Office.Tests
{
    /// <summary>
    /// Word files made here in a temp folder, with no Word: custom document properties and LINK fields, read and
    /// written through the part's Open XML helpers; and the part's log file.
    /// </summary>
    public class OfficeFileTests : IDisposable
    {
        private readonly string m_folder = Path.Combine(Path.GetTempPath(), "cloffice-" + Guid.NewGuid().ToString("N"));

        public OfficeFileTests()
        {
            Directory.CreateDirectory(m_folder);
        }

        public void Dispose()
        {
            Directory.Delete(m_folder, true);
        }

        private string NewDocx(string name, string fieldCode = "")
        {
            string path = Path.Combine(m_folder, name);
            using (var doc = WordprocessingDocument.Create(path, DocumentFormat.OpenXml.WordprocessingDocumentType.Document))
            {
                doc.AddMainDocumentPart().Document = new Document(new Body(new Paragraph(new Run(new FieldCode(fieldCode)))));
            }
            return path;
        }

        [Fact]
        public void CustomPropertiesOfAWordFileAreWrittenReadAndDeleted()
        {
            string docx = NewDocx("binder.docx");

            CdpHelper.SetCustomDocumentProperties(docx, new Dictionary<string, object> { { "WPID", "A-12" }, { "Signed", true }, { "Pages", 3 } });
            CdpHelper.DeleteCustomDocumentProperty(docx, "Signed");

            Assert.Equal("A-12", CdpHelper.GetCustomDocumentProperty(docx, "WPID"));
            Assert.Null(CdpHelper.GetCustomDocumentProperty(docx, "Signed"));
            Assert.Equal(new Dictionary<string, object> { { "WPID", "A-12" }, { "Pages", "3" } }, CdpHelper.GetCustomDocumentProperties(docx));
            using (var doc = WordprocessingDocument.Open(docx, false))
            {
                // The ids stay 2, 3, ... with no gap after a delete.
                Assert.Equal(new[] { 2, 3 }, doc.CustomFilePropertiesPart.Properties.Elements<CustomDocumentProperty>().Select(p => p.PropertyId.Value));
            }
        }

        [Fact]
        public void PropertyValuesAreStoredByTheirTypeAndOthersAreNotWritten()
        {
            string docx = NewDocx("types.docx");

            CdpHelper.SetCustomDocumentProperty(docx, "Done", false);
            CdpHelper.SetCustomDocumentProperty(docx, "Closed", new DateTime(2020, 3, 4, 5, 6, 7));
            CdpHelper.SetCustomDocumentProperty(docx, "Amount", 12.5m);

            using (var doc = WordprocessingDocument.Open(docx, false))
            {
                var props = doc.CustomFilePropertiesPart.Properties.Elements<CustomDocumentProperty>().ToDictionary(p => p.Name.Value);
                Assert.Equal("false", props["Done"].VTBool.Text);
                Assert.Equal("2020-03-04T05:06:07Z", props["Closed"].VTFileTime.Text);
                Assert.False(props.ContainsKey("Amount"));
            }
        }

        [Fact]
        public void FilesThatAreMissingOrOfAnotherKindAreRefused()
        {
            Assert.Null(CdpHelper.GetCustomDocumentProperty(Path.Combine(m_folder, "none.docx"), "WPID"));
            Assert.Empty(CdpHelper.GetCustomDocumentProperties(Path.Combine(m_folder, "none.xlsx")));
            string txt = Path.Combine(m_folder, "notes.txt");
            File.WriteAllText(txt, "x");
            Assert.Throws<ArgumentException>(() => CdpHelper.SetCustomDocumentProperty(txt, "WPID", "1"));
            Assert.Throws<ArgumentException>(() => OpenXmlHelper.UpdateOleLinkPaths(txt, m_folder));
        }

        [Fact]
        public void LinkFieldsArePointedAtTheTargetFolderOnlyWhereTheFileIsThere()
        {
            string target = Path.Combine(m_folder, "target");
            Directory.CreateDirectory(target);
            File.WriteAllText(Path.Combine(target, "tb.xlsx"), "x");
            string moved = NewDocx("moved.docx", " LINK Excel.Sheet.12 \"/old/binder/tb.xlsx\" \"Sheet1!R1C1\" \\a ");
            string missing = NewDocx("missing.docx", " LINK Excel.Sheet.12 \"/old/binder/gone.xlsx\" \"Sheet1!R1C1\" \\a ");

            OpenXmlHelper.UpdateOleLinkPaths(moved, target);
            OpenXmlHelper.UpdateOleLinkPaths(missing, target);

            Func<string, string> code = f => { using (var d = WordprocessingDocument.Open(f, false)) return d.MainDocumentPart.Document.Descendants<FieldCode>().Single().Text; };
            Assert.Equal(" LINK Excel.Sheet.12 \"" + Path.Combine(target, "tb.xlsx") + "\" \"Sheet1!R1C1\" \\a ", code(moved));
            Assert.Equal(" LINK Excel.Sheet.12 \"/old/binder/gone.xlsx\" \"Sheet1!R1C1\" \\a ", code(missing));
        }

        [Fact]
        public void LogFileIsNamedByDateAndWritesOnlyOnceOpened()
        {
            string baseName = Path.Combine(m_folder, "relink");
            using (var log = new Log())
            {
                Assert.False(log.WriteLine("before open"));
                Assert.True(log.Open(baseName));
                Assert.True(log.WriteLine("{0} links", 2));
                log.Close();
            }

            string expected = string.Format("{0}_{1:yyyyMMdd}.log", baseName, DateTime.Today);
            Assert.Equal(new[] { "2 links" }, File.ReadAllLines(expected));
        }
    }
}
