using System;
using System.IO;
using System.Reflection;
using Galdalin.KnowledgeCoach.Interface;

namespace Galdalin.KnowledgeCoach.TestSupport
{
    /// <summary>
    /// A content library that serves each title's model files from a folder (TitleFolder.Path/&lt;titleID&gt;/),
    /// named in KCConfig.xml under ContentLibrary.
    /// </summary>
    public class FolderContentLibrary : ContentLibraryBase
    {
        private static string File(string titleVersionID, string name)
        {
            string path = System.IO.Path.Combine(TitleFolder.Path, titleVersionID, name);
            return System.IO.File.Exists(path) ? path : string.Empty;
        }

        public override BaseTitleVersionData GetTitleVersion(string titleID) { return null; }
        public override string GetObjectModelTypeXMLFile(string titleVersionID) { return File(titleVersionID, "Object Model Types.xml"); }
        public override string GetDataReferenceObjectModelXMLFile(string titleVersionID) { return File(titleVersionID, "Data Reference Object Model.xml"); }
        public override string GetUserDataObjectModelXMLFile(string titleVersionID) { return File(titleVersionID, "User Data Object Model.xml"); }
        public override void SetupRequiredCaching(string titleVersionID, CachedContentStorage contentStorage) { }
    }

    /// <summary>
    /// Points the application folder (read once from the registry and cached) at a temporary folder holding the
    /// configuration part and a KCConfig.xml that names FolderContentLibrary.
    /// </summary>
    public static class TitleFolder
    {
        public static readonly string Path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "kctitles-" + Guid.NewGuid().ToString("N"));

        static TitleFolder()
        {
            Directory.CreateDirectory(Path);
            AppDomain.CurrentDomain.DomainUnload += (sender, e) => Directory.Delete(Path, true);
            // The runner shadow-copies loaded assemblies; the configuration part lies beside the original test assembly.
            string testFolder = System.IO.Path.GetDirectoryName(new Uri(typeof(TitleFolder).Assembly.CodeBase).LocalPath);
            System.IO.File.Copy(System.IO.Path.Combine(testFolder, "Galdalin.KnowledgeCoach.Configuration.dll"), System.IO.Path.Combine(Path, "Galdalin.KnowledgeCoach.Configuration.dll"));
            System.IO.File.WriteAllText(System.IO.Path.Combine(Path, "KCConfig.xml"),
                "<?xml version=\"1.0\" encoding=\"utf-8\" ?><kcconfig><assemblies>" +
                "<assembly key='ContentLibrary' dllname='" + typeof(FolderContentLibrary).Assembly.Location + "' classname='" + typeof(FolderContentLibrary).FullName + "' issingleton='true'/>" +
                "</assemblies></kcconfig>");
            typeof(CommonFunctions).GetField("m_AppPath", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, Path);
        }

        /// <summary>Writes the title's files (name, content pairs) and returns a new title ID.</summary>
        public static string NewTitle(params string[] files)
        {
            string titleID = Guid.NewGuid().ToString("N");
            Directory.CreateDirectory(System.IO.Path.Combine(Path, titleID));
            for (int i = 0; i < files.Length; i += 2)
            {
                System.IO.File.WriteAllText(System.IO.Path.Combine(Path, titleID, files[i]), files[i + 1]);
            }
            return titleID;
        }
    }
}
