using System;
using System.IO;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using Galdalin.KnowledgeCoach.Interface;
using Microsoft.VisualStudio.Tools.Applications;
using Xunit;
using Manager = Galdalin.KnowledgeCoach.ExcelWorkPaperManager.ExcelWorkPaperManager;

namespace Galdalin.KnowledgeCoach.ExcelWorkPaperManager.Tests
{
    /// <summary>
    /// xUnit makes a new instance per test, so each test gets its own temporary root, deleted in
    /// Dispose.
    /// </summary>
    public class ExcelWorkPaperManagerTests : IDisposable
    {
        /// <summary>
        /// The "N" format has no dashes; a new GUID keeps concurrent runs apart.
        /// </summary>
        private readonly string m_Root = Path.Combine(Path.GetTempPath(), "xwpm-" + Guid.NewGuid().ToString("N"));
        private readonly BinderInfo m_Binder;
        private readonly Manager m_Manager = new Manager();

        public ExcelWorkPaperManagerTests()
        {
            m_Binder = new BinderInfo("B1", "Binder", Path.Combine(m_Root, "b1"), "T1");
            Directory.CreateDirectory(m_Binder.Path);
        }

        public void Dispose()
        {
            Directory.Delete(m_Root, true);
        }

        /// <summary>
        /// A minimal workbook with one sheet named "Planning", the sheet the open test asks for.
        /// </summary>
        private static byte[] Skeleton()
        {
            using (var stream = new MemoryStream())
            {
                // The document is disposed before ToArray so the package is fully written to the
                // stream.
                using (var doc = SpreadsheetDocument.Create(stream, DocumentFormat.OpenXml.SpreadsheetDocumentType.Workbook))
                {
                    var book = doc.AddWorkbookPart();
                    book.Workbook = new Workbook();
                    var sheet = book.AddNewPart<WorksheetPart>();
                    sheet.Worksheet = new Worksheet(new SheetData());
                    book.Workbook.AppendChild(new Sheets(new Sheet { Id = book.GetIdOfPart(sheet), SheetId = 1, Name = "Planning" }));
                }
                return stream.ToArray();
            }
        }

        /// <summary>
        /// Creates an instance from the skeleton and returns its id, the lower-case GUID string.
        /// </summary>
        private string Create()
        {
            var store = new WorkpaperDataStore(null) { InstanceID = Guid.NewGuid(), TitleID = "T1" };
            m_Manager.CreateWorkpaperInstance(store, Skeleton(), m_Binder);
            return store.InstanceID.ToString();
        }

        private string File(string id)
        {
            // The expected file name is the upper-cased id in braces, for example
            // {3F2504E0-4F89-11D3-9A0C-0305E82C3301}.xlsx.
            return Path.Combine(m_Binder.Path, "{" + id.ToUpper() + "}.xlsx");
        }

        // Job: a new Excel workpaper instance is written into the binder as {ID}.xlsx, named with its binder, title and
        // instance, and bound to the Excel customization.
        [Fact]
        public void CreatingAnInstanceWritesTheWorkbookStampedAndCustomized()
        {
            string id = Create();

            Assert.True(System.IO.File.Exists(File(id)));
            Assert.Equal("B1", m_Manager.GetWorkpaperCDP(m_Binder.Path, id, CustomDocProperties.CDP_BinderID));
            Assert.Equal("T1", m_Manager.GetWorkpaperCDP(m_Binder.Path, id, CustomDocProperties.CDP_TitleID));
            Assert.Equal(id, m_Manager.GetWorkpaperCDP(m_Binder.Path, id, CustomDocProperties.CDP_WorkpaperInstanceID));
            Assert.Equal(bool.TrueString, m_Manager.GetWorkpaperCDP(m_Binder.Path, id, CustomDocProperties.CDP_IsKCDocument));
            // ServerDocument reads the customization's deployment manifest stamped into the file.
            using (var document = new ServerDocument(File(id)))
                Assert.EndsWith("Galdalin.KnowledgeCoach.Excel.vsto", document.DeploymentManifestUrl.AbsolutePath);
        }

        // With no skeleton and no file there is nothing to stamp: no workbook appears.
        [Fact]
        public void CreatingWithoutASkeletonOrFileWritesNothing()
        {
            var store = new WorkpaperDataStore(null) { InstanceID = Guid.NewGuid(), TitleID = "T1" };
            // Null skeleton bytes, and no file exists yet for this new instance id.
            m_Manager.CreateWorkpaperInstance(store, null, m_Binder);

            Assert.Empty(Directory.GetFiles(m_Binder.Path));
        }

        // Opening reattaches the customization when the stamped add-in version is not the running one.
        [Fact]
        public void OpeningReattachesAnOutdatedCustomization()
        {
            string id = Create();
            string current = m_Manager.GetWorkpaperCDP(m_Binder.Path, id, CustomDocProperties.CDP_CustomizationAssembly);
            m_Manager.SetWorkpaperCDP(m_Binder.Path, id, CustomDocProperties.CDP_CustomizationAssembly, current.Split('|')[0] + "|0.0.0.1");

            m_Manager.OpenWorkpaper(m_Binder, "T1", id, "Planning", false);

            // Opening must write back exactly the value that was current before.
            Assert.Equal(current, m_Manager.GetWorkpaperCDP(m_Binder.Path, id, CustomDocProperties.CDP_CustomizationAssembly));
        }

        // Deleting keeps the workbook as a plain, uncustomized file; a copy names the target binder and id.
        [Fact]
        public void DeletingStripsTheCustomizationAndCopyingRestampsTheCopy()
        {
            string id = Create();
            var target = new BinderInfo("B2", "Target", Path.Combine(m_Root, "b2"), "T1");
            Directory.CreateDirectory(target.Path);
            string copy = Guid.NewGuid().ToString();

            // The copy is taken before the delete, which strips the customization from the source.
            m_Manager.CopyWorkpaper(m_Binder, target, id, copy);
            m_Manager.DeleteWorkpaper(m_Binder, id);

            Assert.True(System.IO.File.Exists(File(id)));
            Assert.False(ServerDocument.IsCustomized(File(id)));
            Assert.Equal("B2", m_Manager.GetWorkpaperCDP(target.Path, copy, CustomDocProperties.CDP_BinderID));
            Assert.Equal(copy, m_Manager.GetWorkpaperCDP(target.Path, copy, CustomDocProperties.CDP_WorkpaperInstanceID));
            Assert.Equal("T1", m_Manager.GetWorkpaperCDP(target.Path, copy, CustomDocProperties.CDP_TitleID));
        }
    }
}
