using System;
using System.IO;
using Galdalin.KnowledgeCoach.Interface;
using Xunit;
using Manager = Galdalin.KnowledgeCoach.WorkpaperManager.WorkpaperManager;

namespace Galdalin.KnowledgeCoach.WorkpaperManager.Tests
{
    public class WorkpaperManagerTests : IDisposable
    {
        private readonly string m_BinderPath;
        private readonly string m_Id = Guid.NewGuid().ToString();

        public WorkpaperManagerTests()
        {
            m_BinderPath = Path.Combine(Path.GetTempPath(), "wpm-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(m_BinderPath);
        }

        public void Dispose()
        {
            Directory.Delete(m_BinderPath, true);
        }

        private string Touch(string extension)
        {
            var path = Path.Combine(m_BinderPath, "{" + m_Id + "}" + extension);
            File.WriteAllText(path, string.Empty);
            return path;
        }

        // Job: the workpaper's file in the binder folder decides which editor handles it, and where it is.
        [Theory]
        [InlineData(".docx", WorkpaperRenderType.DOCX)]
        [InlineData(".xlsx", WorkpaperRenderType.XLSX)]
        [InlineData(".pdf", WorkpaperRenderType.Invalid)]
        public void SingleWorkpaperFileGivesItsTypeAndPath(string extension, WorkpaperRenderType expected)
        {
            var path = Touch(extension);

            Assert.Equal(expected, Manager.GetRenderType("", m_BinderPath, m_Id));
            Assert.Equal(expected == WorkpaperRenderType.Invalid ? string.Empty : path, Manager.GetFileName("", m_BinderPath, m_Id));
        }

        [Fact]
        public void NoFileOrMissingBinderFolderGivesInvalidAndNoPath()
        {
            Assert.Equal(WorkpaperRenderType.Invalid, Manager.GetRenderType("", m_BinderPath, m_Id));
            Assert.Equal(string.Empty, Manager.GetFileName("", m_BinderPath, m_Id));

            var missing = Path.Combine(m_BinderPath, "missing");
            Assert.Equal(WorkpaperRenderType.Invalid, Manager.GetRenderType("", missing, m_Id));
            Assert.Equal(string.Empty, Manager.GetFileName("", missing, m_Id));
        }

        // A static copy goes by the path's extension only: anything not .xlsx counts as Word.
        [Theory]
        [InlineData(" Book.XLSX ", WorkpaperRenderType.XLSX)]
        [InlineData("a.xlsx.docx", WorkpaperRenderType.DOCX)]
        [InlineData("a.pdf", WorkpaperRenderType.DOCX)]
        public void RenderTypeByPathGoesByExtension(string path, WorkpaperRenderType expected)
        {
            Assert.Equal(expected, Manager.GetRenderType(path));
        }
    }
}
