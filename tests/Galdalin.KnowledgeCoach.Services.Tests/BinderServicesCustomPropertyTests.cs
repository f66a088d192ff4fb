using System;
using System.IO;
using DocumentFormat.OpenXml.Packaging;
using Galdalin.CommonLibrary;
using Xunit;

namespace Galdalin.KnowledgeCoach.Services.Tests
{
    /// <summary>The custom document properties BinderServices reads and writes on workpaper files made here.</summary>
    public class BinderServicesCustomPropertyTests : IDisposable
    {
        /// <summary>
        /// A fresh folder per test instance, so files never clash across tests.
        /// </summary>
        private readonly string m_Folder = Path.Combine(Path.GetTempPath(), "kcsvc-" + Guid.NewGuid().ToString("N"));

        public BinderServicesCustomPropertyTests()
        {
            Directory.CreateDirectory(m_Folder);
        }

        public void Dispose()
        {
            // A read-only file makes the recursive delete fail, so the attribute is cleared first.
            foreach (string file in Directory.GetFiles(m_Folder))
                File.SetAttributes(file, FileAttributes.Normal);
            Directory.Delete(m_Folder, true);
        }

        private string NewWorkpaper()
        {
            // A new braced upper-case GUID name on every call, so each test gets its own
            // workpaper.
            string path = Path.Combine(m_Folder, "{" + Guid.NewGuid().ToString().ToUpper() + "}.docx");
            using (WordprocessingDocument doc = WordprocessingDocument.Create(path, DocumentFormat.OpenXml.WordprocessingDocumentType.Document))
            {
                MainDocumentPart main = doc.AddMainDocumentPart();
                // The smallest body with a single empty paragraph, enough for the package to open
                // as a document.
                using (StreamWriter writer = new StreamWriter(main.GetStream(FileMode.Create, FileAccess.Write)))
                    writer.Write("<w:document xmlns:w=\"http://schemas.openxmlformats.org/wordprocessingml/2006/main\"><w:body><w:p/></w:body></w:document>");
            }
            return path;
        }

        [Fact]
        public void SetCustomDataProperty_OnAReadOnlyWorkpaper_WritesTheValue_AndLeavesTheFileReadOnly()
        {
            string path = NewWorkpaper();
            // Read-only before any write. The test demands the values land anyway and the
            // attribute is back afterwards.
            File.SetAttributes(path, FileAttributes.ReadOnly);
            BinderServices services = new BinderServices();

            services.SetCustomDataProperty(path, "_KCRefreshContent", 3, CDPTypes.IntType);
            services.SetCustomDataProperty(path, "CDP_BinderID", "{B1}", CDPTypes.Text);

            // Written as IntType and read as NumberInteger. Either way the answer is the string
            // "3".
            Assert.Equal("3", services.GetCustomDataProperty(path, "_KCRefreshContent", CDPTypes.NumberInteger));
            Assert.Equal("{B1}", services.GetCustomDataProperty(path, "CDP_BinderID", CDPTypes.Text));
            Assert.True((File.GetAttributes(path) & FileAttributes.ReadOnly) != 0);
        }

        [Fact]
        public void GetCustomDataProperty_OfAMissingWorkpaper_Throws_WhileTheNoThrowVariantGivesNull()
        {
            string missing = Path.Combine(m_Folder, "none.docx");
            BinderServices services = new BinderServices();

            // Any exception type passes. Only the no-throw variant has a fixed answer, null.
            Assert.ThrowsAny<Exception>(() => services.GetCustomDataProperty(missing, "CDP_BinderID", CDPTypes.Text));
            Assert.Null(services.GetCustomDataPropertyNoThrow(missing, "CDP_BinderID", CDPTypes.Text));
        }
    }
}
