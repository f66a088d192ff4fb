using System;
using System.IO;
using System.Threading.Tasks;
using Galdalin.CommonLibrary.IO;
using Xunit;

namespace Galdalin.CommonLibrary.Tests
{
    /// <summary>Copies of binder documents: the threaded stream copy, the Office reader's temp copy and the OLE link cleanup.</summary>
    public class DocumentCopyTests : IDisposable
    {
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "gcl-docs-" + Guid.NewGuid().ToString("N"));

        public DocumentCopyTests()
        {
            Directory.CreateDirectory(_dir);
        }

        public void Dispose()
        {
            Directory.Delete(_dir, true);
        }

        private static void WriteZip(string path, params string[] namesAndTexts)
        {
            using (var zip = new Ionic.Zip.ZipFile())
            {
                for (int i = 0; i < namesAndTexts.Length; i += 2)
                {
                    zip.AddEntry(namesAndTexts[i], namesAndTexts[i + 1]);
                }
                zip.Save(path);
            }
        }

        private static string ReadEntry(string zipPath, string name)
        {
            using (var zip = Ionic.Zip.ZipFile.Read(zipPath))
            using (var reader = new StreamReader(zip[name].OpenReader()))
            {
                return reader.ReadToEnd();
            }
        }

        private const string ContentTypes =
            "<?xml version=\"1.0\" encoding=\"UTF-8\"?><Types xmlns=\"http://schemas.openxmlformats.org/package/2006/content-types\">" +
            "<Default Extension=\"rels\" ContentType=\"application/vnd.openxmlformats-package.relationships+xml\"/>" +
            "<Default Extension=\"xml\" ContentType=\"application/xml\"/></Types>";

        private static string Rels(string relationships)
        {
            return "<?xml version=\"1.0\" encoding=\"UTF-8\"?><Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\">" + relationships + "</Relationships>";
        }

        [Fact]
        public void AThreadedCopyFromASourceShorterThanTheCountEndsWithEndOfStream()
        {
            var source = new MemoryStream(new byte[10]);
            var target = new MemoryStream();

            var copy = Task.Run(() => Record.Exception(() => source.CopyToMultiThreaded(target, 100)));

            Assert.True(copy.Wait(TimeSpan.FromSeconds(30)), "the copy never returned");
            Assert.IsType<EndOfStreamException>(copy.Result);
        }

        [Fact]
        public void TwoReadersOfSameNamedDocumentsInDifferentFoldersEachPutBackTheirOwnDocument()
        {
            Directory.CreateDirectory(Path.Combine(_dir, "a"));
            Directory.CreateDirectory(Path.Combine(_dir, "b"));
            var a = Path.Combine(_dir, "a", "Report.docx");
            var b = Path.Combine(_dir, "b", "Report.docx");
            WriteZip(a, "[Content_Types].xml", ContentTypes, "word/document.xml", "<document>first binder</document>");
            WriteZip(b, "[Content_Types].xml", ContentTypes, "word/document.xml", "<document>second binder</document>");
            var bytesA = File.ReadAllBytes(a);
            var bytesB = File.ReadAllBytes(b);

            var readerA = new Office2007FileReader(a);
            var readerB = new Office2007FileReader(b);
            readerA.Pack(false);
            readerB.Pack(false);

            Assert.Equal(bytesA, File.ReadAllBytes(a));
            Assert.Equal(bytesB, File.ReadAllBytes(b));
        }

        [Fact]
        public void OleLinkCleanupOfAWorkbookPointsTheOleLinksOfEverySheetAtTheBinder()
        {
            var binder = _dir + Path.DirectorySeparatorChar;
            File.WriteAllText(Path.Combine(_dir, "Source.docx"), "linked document");
            var book = Path.Combine(_dir, "Book.xlsx");
            const string oleObject = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/oleObject";
            const string worksheet = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/worksheet";
            WriteZip(book,
                "[Content_Types].xml", ContentTypes,
                "_rels/.rels", Rels("<Relationship Id=\"rId1\" Type=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships/officeDocument\" Target=\"xl/workbook.xml\"/>"),
                "xl/workbook.xml", "<workbook/>",
                "xl/_rels/workbook.xml.rels", Rels("<Relationship Id=\"rId1\" Type=\"" + worksheet + "\" Target=\"worksheets/sheet1.xml\"/>" +
                                                   "<Relationship Id=\"rId2\" Type=\"" + worksheet + "\" Target=\"worksheets/sheet2.xml\"/>"),
                "xl/worksheets/sheet1.xml", "<worksheet/>",
                "xl/worksheets/sheet2.xml", "<worksheet/>",
                "xl/worksheets/_rels/sheet1.xml.rels", Rels("<Relationship Id=\"rId1\" Type=\"" + oleObject + "\" Target=\"file:///C:/Old/Source.docx!OLE_LINK1\" TargetMode=\"External\"/>"),
                "xl/worksheets/_rels/sheet2.xml.rels", Rels("<Relationship Id=\"rId1\" Type=\"" + oleObject + "\" Target=\"file:///C:/Old/Source.docx!OLE_LINK2\" TargetMode=\"External\"/>"));

            string error = string.Empty;
            Assert.True(new CommonLib.Utilities().OLELinkCleanupForFile(book, binder, ref error), error);

            var sheet1 = ReadEntry(book, "xl/worksheets/_rels/sheet1.xml.rels");
            var sheet2 = ReadEntry(book, "xl/worksheets/_rels/sheet2.xml.rels");
            Assert.DoesNotContain("C:/Old", sheet1);
            Assert.DoesNotContain("C:/Old", sheet2);
            Assert.Contains("Source.docx!OLE_LINK1", sheet1);
            Assert.Contains("Source.docx!OLE_LINK2", sheet2);
        }
    }
}
