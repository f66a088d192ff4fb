using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Galdalin.TorreZa.Common;
using Galdalin.TorreZa.DataAccess;
using Galdalin.TorreZa.Ex;
using Galdalin.TorreZa.GenerateTemplates;
using Xunit;

namespace Galdalin.TorreZa.GenerateTemplates.Tests
{
    public class GenerateTemplatesJobTests
    {
        private static readonly Guid Workpaper = Guid.NewGuid();
        private static readonly Guid NewTemplate = Guid.NewGuid();

        private static void Configure(GenerateTemplatesJob job, KTApp kind)
        {
            job.ConfigureGenerateTemplateTask(kind, "Clean", "Template.xlt", "Title", 1, new DateTime(2020, 1, 1),
                Guid.NewGuid(), Guid.NewGuid(), new Dictionary<Guid, Guid> { { Workpaper, NewTemplate } }, false, false);
        }

        // The job of one workpaper (named by its GUID, as the binder keeps it): its Office application from the
        // file's extension, and the engagement and stand-alone template tasks the worker configures for it, each
        // giving the template the new template GUID the generator assigned to that workpaper.
        [Fact]
        public void Job_TakesItsApplicationFromTheExtension_AndKeepsBothTemplateTasks()
        {
            var job = new GenerateTemplatesJob(Path.Combine(Path.GetTempPath(), Workpaper.ToString("B") + ".XLS"));
            Configure(job, KTApp.Engagement);
            Configure(job, KTApp.Standalone);

            Assert.Equal(MSApp.Excel, job.OfficeApp);
            Assert.Equal(KTApp.Engagement, job.EngagementTemplateTask.Application);
            Assert.Equal(KTApp.Standalone, job.StandaloneTemplateTask.Application);
            Assert.Equal(NewTemplate, job.StandaloneTemplateTask.GuidWPTemplate);
            Assert.Equal(MSApp.Word, new GenerateTemplatesJob("memo.doc").OfficeApp);
            Assert.Equal(MSApp.None, new GenerateTemplatesJob("book.xlsx").OfficeApp);
        }
    }

    public class TemplateDiscoveryTests : IDisposable
    {
        private const string Title = "{11111111-1111-1111-1111-111111111111}";
        private const string Template = "{22222222-2222-2222-2222-222222222222}";
        private readonly string workpaper = Path.GetTempFileName();

        public void Dispose() { File.Delete(workpaper); }

        private static KTTemplateInfo Info(string path, string title, string template, string releaseDate, string parentTemplate = "")
        {
            return new KTTemplateInfo { FullPath = path, TitleGUID = title, TemplateGUID = template, TitleReleaseDate = releaseDate,
                ParentTitleGUID = string.Empty, ParentTemplateGUID = parentTemplate, LastModifiedDate = DateTime.MinValue };
        }

        private List<string> Discover(bool latest, params KTTemplateInfo[] cache)
        {
            var list = new KTTemplateInfoCacheList();
            foreach (var info in cache)
                list.Add(info.FullPath, info);
            return list.DiscoverTemplate(workpaper, Title.ToLower(), Template, "1/1/2020", latest, false).Select(i => i.FullPath).ToList();
        }

        // The latest template of the workpaper's title and template (GUIDs compared without case): those released
        // after the workpaper, newest first (copies of the same template); other titles and older ones are not.
        [Fact]
        public void Latest_IsTheNewerTemplatesOfTheSameTitle_NewestFirst()
        {
            var found = Discover(true,
                Info("2021.xlt", Title, Template, "1/1/2021"),
                Info("2022.xlt", Title, Template, "1/1/2022"),
                Info("other.xlt", "{33333333-3333-3333-3333-333333333333}", Template, "1/1/2023"),
                Info("2019.xlt", Title, Template, "1/1/2019"));

            Assert.Equal(new[] { "2022.xlt", "2021.xlt" }, found);
        }

        // A template that names the workpaper's template as its parent is newer whatever its date.
        [Fact]
        public void Latest_TakesAChildTemplateAsNewer()
        {
            var found = Discover(true, Info("child.xlt", Title, "{44444444-4444-4444-4444-444444444444}", "1/1/2000", Template));

            Assert.Equal(new[] { "child.xlt" }, found);
        }

        // With no newer template, the newest older one counts only when released on the workpaper's own date.
        [Fact]
        public void Latest_FallsBackToAnOlderTemplateOnlyOfTheSameReleaseDate()
        {
            Assert.Empty(Discover(true, Info("2019.xlt", Title, Template, "1/1/2019")));
            Assert.Equal(new[] { "same.xlt" }, Discover(true, Info("2019.xlt", Title, Template, "1/1/2019"), Info("same.xlt", Title, Template, "1/1/2020")));
        }

        // The workpaper's own template: the newest not released after it (a tie counts as not newer).
        [Fact]
        public void Current_IsTheNewestTemplateNotNewerThanTheWorkpaper()
        {
            var found = Discover(false,
                Info("2019.xlt", Title, Template, "1/1/2019"),
                Info("same.xlt", Title, Template, "1/1/2020"),
                Info("2021.xlt", Title, Template, "1/1/2021"));

            Assert.Equal(new[] { "same.xlt" }, found);
        }

        // Parent chains sort a chain before its extensions; within one level, by release date.
        [Fact]
        public void SortByParentGuid_PutsAChainBeforeItsExtensions_ThenOrdersByReleaseDate()
        {
            var list = new DiscoveredKTTemplateList
            {
                Info("ab.xlt", Title, Template, "1/1/2019", "A/B"),
                Info("a2021.xlt", Title, Template, "1/1/2021", "A"),
                Info("a2020.xlt", Title, Template, "1/1/2020", "a"),
            };
            list.SortByParentGUID();

            Assert.Equal(new[] { "a2020.xlt", "a2021.xlt", "ab.xlt" }, list.Select(i => i.FullPath));
        }

        // Only Excel and Word templates enter the template cache.
        [Fact]
        public void Cache_TakesOnlyExcelAndWordTemplates()
        {
            var list = new KTTemplateInfoCacheList();

            Assert.NotNull(list.CreateTemplateInfo(@"C:\Titles\A1.xlt"));
            Assert.NotNull(list.CreateTemplateInfo(@"C:\Titles\Memo.DOT"));
            Assert.Null(list.CreateTemplateInfo(@"C:\Titles\A1.xls"));
        }
    }

    public class TemplateCacheFolderEventsTests : IDisposable
    {
        private class Cache : TemplateInfoCacheList { }

        private readonly string root = Path.Combine(Path.GetTempPath(), "tplcache" + Guid.NewGuid().ToString("N"));
        private readonly Cache cache = new Cache();

        public void Dispose() { Directory.Delete(root, true); }

        private string Template(string folder, string name)
        {
            Directory.CreateDirectory(Path.Combine(root, folder));
            File.WriteAllText(Path.Combine(root, folder, name), "");
            return Path.Combine(root, folder, name).ToUpper();
        }

        // What the watcher reports, handed to the cache's handler for it.
        private void Raise(string handler, FileSystemEventArgs e)
        {
            typeof(TemplateInfoCacheList).GetMethod("m_objFileSystemWatcher_" + handler, BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(cache, new object[] { null, e });
        }

        // A folder created in the template folder is scanned, whatever its name; deleting a folder drops only the
        // templates under it, not those of a sibling whose name starts the same; a renamed folder keeps its
        // templates under the new name.
        [Fact]
        public void FolderEvents_KeepTheCacheInStepWithTheFolders()
        {
            string a = Template("A", "a.xlt"), ab = Template("AB", "ab.xlt"), dotted = Template("Titles.2020", "t.xlt");
            foreach (var folder in new[] { "A", "AB", "Titles.2020" })
                Raise("Created", new FileSystemEventArgs(WatcherChangeTypes.Created, root, folder));
            Assert.Equal(new[] { a, ab, dotted }.OrderBy(k => k), cache.Keys.OrderBy(k => k));

            Directory.Delete(Path.Combine(root, "A"), true);
            Raise("Deleted", new FileSystemEventArgs(WatcherChangeTypes.Deleted, root, "A"));
            Assert.Equal(new[] { ab, dotted }.OrderBy(k => k), cache.Keys.OrderBy(k => k));

            Directory.Move(Path.Combine(root, "AB"), Path.Combine(root, "AC"));
            Raise("Renamed", new RenamedEventArgs(WatcherChangeTypes.Renamed, root, "AC", "AB"));
            Assert.Equal(new[] { Path.Combine(root, "AC", "ab.xlt").ToUpper(), dotted }.OrderBy(k => k), cache.Keys.OrderBy(k => k));
        }
    }

    public class WrapperCompareKTWorkpapersTests
    {
        // The workpaper's Save handler (VBA) calls the COM wrapper's SetDeltaRTFFromWorkpaper with the workpaper's
        // path. It reads the delta from the workpaper's data island before it would start Word; no VSTO runtime
        // stands here, so the document reads as not cache-enabled: a fresh data access tries to load the workpaper
        // data and finds none, no delta comes back, Word is not started and the workpaper is left as it was.
        [Fact]
        public void SetDeltaRTFFromWorkpaper_StopsAtTheDataIsland_OfADocumentThatIsNotCacheEnabled()
        {
            string workpaper = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("B") + ".doc");
            byte[] content = System.Text.Encoding.ASCII.GetBytes("TorreZa workpaper");
            File.WriteAllBytes(workpaper, content);
            try
            {
                WorkpaperDataAccess before = WorkpaperDataAccess.WorkpaperDAInstance;

                ((IWrapperCompareKTWorkpapers)new WrapperCompareKTWorkpapers()).SetDeltaRTFFromWorkpaper(workpaper);

                Assert.NotSame(before, WorkpaperDataAccess.WorkpaperDAInstance);
                Assert.Null(WorkpaperDataAccess.WorkpaperDAInstance.WPXMLData);
                Assert.Equal(content, File.ReadAllBytes(workpaper));
            }
            finally
            {
                File.Delete(workpaper);
            }
        }
    }
}
