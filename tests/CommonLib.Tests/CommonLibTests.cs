using System;
using System.IO;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;
using Xunit;

namespace CommonLib.Tests
{
    /// <summary>
    /// The COM-facing custom document property calls on Word files made here (no Word), and the dictionary the
    /// product's tools keep their look-ups in.
    /// </summary>
    public class CommonLibTests : IDisposable
    {
        private readonly string m_folder = Path.Combine(Path.GetTempPath(), "commonlib-" + Guid.NewGuid().ToString("N"));

        public CommonLibTests()
        {
            Directory.CreateDirectory(m_folder);
        }

        public void Dispose()
        {
            Directory.Delete(m_folder, true);
        }

        [Fact]
        public void PropertiesSetAsANameValueArrayAreReadBackAsTextAndDeleted()
        {
            string docx = Path.Combine(m_folder, "wp.docx");
            using (var doc = WordprocessingDocument.Create(docx, DocumentFormat.OpenXml.WordprocessingDocumentType.Document))
            {
                doc.AddMainDocumentPart().Document = new Document(new Body());
            }
            var cdp = new CommonLibCDP();

            // Row 0 holds the names, row 1 the values, as a COM caller passes them.
            cdp.SetCustomDocumentProperties(docx, new object[,] { { "WPID", "Reviewed" }, { "B-7", true } });
            Assert.True(cdp.GetCustomDocumentProperty(docx, "Reviewed", out string reviewed));
            cdp.DeleteCustomDocumentProperty(docx, "WPID");

            Assert.Equal("true", reviewed);
            Assert.False(cdp.GetCustomDocumentProperty(docx, "WPID", out string wpid));
            Assert.Equal(string.Empty, wpid);
        }

        [Fact]
        public void FailuresComeBackAsFalseInsteadOfExceptions()
        {
            var cdp = new CommonLibCDP();
            string txt = Path.Combine(m_folder, "notes.txt");
            File.WriteAllText(txt, "x");

            Assert.False(cdp.SetCustomDocumentProperty(txt, "WPID", "1"));
            Assert.False(cdp.GetCustomDocumentProperty(Path.Combine(m_folder, "none.docx"), "WPID", out string value));
            Assert.False(cdp.OLELinkCleanupForFile(txt, m_folder));
        }

        [Fact]
        public void DictionaryGivesNullForAMissingKeyOverwritesBySetAndRefusesADuplicateAdd()
        {
            var dict = new GaldalinDictionary();
            dict.Add("JDOE", 1);
            dict["JDOE"] = 2;

            Assert.Null(dict["NOBODY"]);
            Assert.Equal(2, dict["JDOE"]);
            Assert.Throws<ArgumentException>(() => dict.Add("JDOE", 3));
            dict.Remove("JDOE");
            Assert.False(dict.Contains("JDOE"));
        }
    }
}
