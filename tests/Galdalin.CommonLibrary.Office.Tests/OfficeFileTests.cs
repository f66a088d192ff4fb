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
using XL = DocumentFormat.OpenXml.Spreadsheet;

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
            Assert.Throws<ArgumentException>(() => CdpHelper.SetCustomDocumentProperty(docx, "Amount", 12.5m));

            using (var doc = WordprocessingDocument.Open(docx, false))
            {
                var props = doc.CustomFilePropertiesPart.Properties.Elements<CustomDocumentProperty>().ToDictionary(p => p.Name.Value);
                Assert.Equal("false", props["Done"].VTBool.Text);
                Assert.Equal("2020-03-04T05:06:07Z", props["Closed"].VTFileTime.Text);
                Assert.False(props.ContainsKey("Amount"));
            }
        }

        [Fact]
        public void PropertiesAreStoredCultureFreeAndInUtcAndAnUnsupportedValueKeepsTheOldOne()
        {
            string docx = NewDocx("values.docx");
            var local = new DateTime(2020, 3, 4, 5, 6, 7, DateTimeKind.Local);
            var culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            try
            {
                CdpHelper.SetCustomDocumentProperty(docx, "Rate", 1.5);
                CdpHelper.SetCustomDocumentProperty(docx, "Closed", local);
                CdpHelper.SetCustomDocumentProperty(docx, "Amount", "12,50");
                Assert.Throws<ArgumentException>(() => CdpHelper.SetCustomDocumentProperty(docx, "Amount", 12.5m));
            }
            finally
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = culture;
            }

            using (var doc = WordprocessingDocument.Open(docx, false))
            {
                var props = doc.CustomFilePropertiesPart.Properties.Elements<CustomDocumentProperty>().ToDictionary(p => p.Name.Value);
                Assert.Equal("1.5", props["Rate"].VTFloat.Text);
                Assert.Equal(local.ToUniversalTime().ToString("s") + "Z", props["Closed"].VTFileTime.Text);
                Assert.Equal("12,50", props["Amount"].VTLPWSTR.Text);
            }
        }

        [Fact]
        public void FormulaCellsReadWithoutACachedValueAndClearingOneRemovesOnlyItsOwnChainEntry()
        {
            string xlsx = Path.Combine(m_folder, "chain.xlsx");
            using (var doc = SpreadsheetDocument.Create(xlsx, DocumentFormat.OpenXml.SpreadsheetDocumentType.Workbook))
            {
                var wb = doc.AddWorkbookPart();
                var sheets = new XL.Sheets();
                wb.Workbook = new XL.Workbook(sheets);
                XL.Cell second = null;
                for (uint id = 1; id <= 2; id++)
                {
                    var ws = wb.AddNewPart<WorksheetPart>();
                    second = new XL.Cell(new XL.CellFormula("1+1")) { CellReference = "A1" };
                    ws.Worksheet = new XL.Worksheet(new XL.SheetData(new XL.Row(second) { RowIndex = 1 }));
                    sheets.Append(new XL.Sheet { Id = wb.GetIdOfPart(ws), SheetId = id, Name = "S" + id });
                }
                wb.AddNewPart<CalculationChainPart>().CalculationChain = new XL.CalculationChain(
                    new XL.CalculationCell { CellReference = "A1", SheetId = 1 },
                    new XL.CalculationCell { CellReference = "A1", SheetId = 2 });

                Assert.Equal(string.Empty, second.GetValue());
                second.SetFormula(null);

                Assert.Equal(new[] { 1 }, wb.CalculationChainPart.CalculationChain.Elements<XL.CalculationCell>().Select(c => c.SheetId.Value));
            }
        }

        [Fact]
        public void OleLinksKeepTheirFolderWhenOnlyTheFileIsRenamedAndMoveOnlyWhenListed()
        {
            Func<string[], string> docWithLinks = targets =>
            {
                string path = NewDocx(Guid.NewGuid().ToString("N") + ".docx");
                using (var doc = WordprocessingDocument.Open(path, true))
                    foreach (string t in targets)
                        doc.MainDocumentPart.AddExternalRelationship("http://schemas.openxmlformats.org/officeDocument/2006/relationships/oleObject", new Uri(t));
                return path;
            };
            Func<string, string[]> links = f => { using (var d = WordprocessingDocument.Open(f, false)) return d.MainDocumentPart.ExternalRelationships.Select(r => r.Uri.ToString()).ToArray(); };
            var modify = new ModifyOleLinks();
            string list = string.Empty, error = string.Empty;

            string renamed = docWithLinks(new[] { "file:///C:/other/Book1.xlsx!Sheet1!R1C1" });
            Assert.True(modify.UpdateOleLinksFilenameOnlyForWordAndExcel(renamed, "Book2.xlsx", ref list, ref error), error);
            Assert.Equal(new[] { "file:///C:/other/Book2.xlsx!Sheet1!R1C1" }, links(renamed));

            string moved = docWithLinks(new[] { "file:///C:/other/Book1.xlsx!Sheet1!R1C1", "file:///C:/other/Notes.xlsx!Sheet1!R1C1" });
            Assert.True(modify.UpdateOleLinksForWordAndExcel(moved, "Book1.xlsx", ref list, ref error), error);
            string[] after = links(moved);
            Assert.DoesNotContain("/other/", after[0]);
            Assert.Equal("file:///C:/other/Notes.xlsx!Sheet1!R1C1", after[1]);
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

        [Theory]
        [InlineData("plain.pptx")]
        [InlineData("plain.docx")]
        [InlineData("plain.xlsx")]
        public void AFileThatIsNoPackageReadsAsHavingNoProperties(string name)
        {
            string file = Path.Combine(m_folder, name);
            File.WriteAllText(file, "not a package");

            Assert.Null(CdpHelper.GetCustomDocumentProperty(file, "WPID"));
            Assert.Empty(CdpHelper.GetCustomDocumentProperties(file));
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
