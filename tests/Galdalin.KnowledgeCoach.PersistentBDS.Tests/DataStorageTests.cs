using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Galdalin.KnowledgeCoach.Interface;
using Galdalin.KnowledgeCoach.PersistentBDS;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Galdalin.KnowledgeCoach.PersistentBDS.Tests
{
    /// <summary>The store KCConfig.xml names under PersistentBinderDataStore: records what DataStorage hands it.</summary>
    public class RecordingStore : PersistentBinderDataStoreBase
    {
        /// <summary>
        /// These lists are static because DataStorage builds the store itself from KCConfig.xml.
        /// That is also why the assembly runs its tests one at a time and each test clears the
        /// lists first.
        /// </summary>
        public static readonly List<string> Calls = new List<string>();
        public static readonly List<XElement> SavedWorkpapers = new List<XElement>();

        /// <summary>
        /// When this is set, SaveBinderData throws before it records anything.
        /// </summary>
        public static bool FailBinderSave;

        public override void SaveBinderData(Guid? binderGuid)
        {
            if (FailBinderSave) throw new InvalidOperationException("store down");
            Calls.Add("SaveBinderData " + binderGuid);
        }
        public override void DeleteBinderData(Guid? binderGuid) { Calls.Add("DeleteBinderData " + binderGuid); }
        public override void SaveWorkpaperData(Guid? binderGuid, XElement workpaperData, bool wpHasCERights)
        {
            Calls.Add("SaveWorkpaperData " + binderGuid + " " + wpHasCERights);
            SavedWorkpapers.Add(workpaperData);
        }
        public override void UpdateWorkpaperDiagnosticsInfo(Guid? binderGuid, Guid? wpInstanceID, string wpDiagnosticsInfo, bool wpHasCERights) { Calls.Add("Diagnostics " + wpInstanceID + " " + wpDiagnosticsInfo); }
        public override void UpdateWorkpaperOtherInfo(Guid? binderGuid, Guid? wpInstanceID, string wpOtherInfo, bool wpHasCERights) { Calls.Add("OtherInfo " + wpInstanceID + " " + wpOtherInfo); }
        public override void UpdateWorkpaperReferenceInfo(Guid? binderGuid, Guid? wpInstanceID, string wpReferenceInfo, bool wpHasCERights) { Calls.Add("ReferenceInfo " + wpInstanceID + " " + wpReferenceInfo); }
    }

    /// <summary>DataStorage turns binder and workpaper calls into calls on the configured persistent store.</summary>
    public class DataStorageTests
    {
        /// <summary>
        /// One folder serves the whole test run and is removed when the app domain unloads.
        /// </summary>
        private static readonly string Folder = Path.Combine(Path.GetTempPath(), "kcpbds-" + Guid.NewGuid().ToString("N"));
        private const string BinderID = "0f8fad5b-d9cb-469f-a165-70867728950e";
        private const string WorkpaperID = "7c9e6679-7425-40de-944b-e07fc1f90ae7";

        static DataStorageTests()
        {
            Directory.CreateDirectory(Folder);
            AppDomain.CurrentDomain.DomainUnload += (sender, e) => Directory.Delete(Folder, true);
            // The runner shadow-copies loaded assemblies; the configuration part lies beside the original test assembly.
            string testFolder = Path.GetDirectoryName(new Uri(typeof(DataStorageTests).Assembly.CodeBase).LocalPath);
            // File.Copy throws if the target already exists; the folder name is new for every run.
            File.Copy(Path.Combine(testFolder, "Galdalin.KnowledgeCoach.Configuration.dll"), Path.Combine(Folder, "Galdalin.KnowledgeCoach.Configuration.dll"));
            // The store is named by its assembly path and full type name, and issingleton='true'
            // is set.
            File.WriteAllText(Path.Combine(Folder, "KCConfig.xml"),
                "<?xml version=\"1.0\" encoding=\"utf-8\" ?><kcconfig><assemblies>" +
                "<assembly key='PersistentBinderDataStore' dllname='" + typeof(RecordingStore).Assembly.Location + "' classname='" + typeof(RecordingStore).FullName + "' issingleton='true'/>" +
                "</assemblies></kcconfig>");
            // The application folder is read once from the registry and cached; point the cache at the test folder.
            typeof(CommonFunctions).GetField("m_AppPath", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, Folder);
        }

        /// <summary>
        /// xUnit constructs the class once per test, so the static recordings are reset here before
        /// each test.
        /// </summary>
        public DataStorageTests()
        {
            RecordingStore.Calls.Clear();
            RecordingStore.SavedWorkpapers.Clear();
            RecordingStore.FailBinderSave = false;
        }

        private string WriteTemplate(string workpapers)
        {
            string path = Path.Combine(Folder, Guid.NewGuid().ToString("N") + ".xml");
            File.WriteAllText(path, "<Binder BinderInformation='info'>" + workpapers + "</Binder>");
            return path;
        }

        [Fact]
        public void SaveBinder_ImportsTemplateWorkpapersIntoTheStore()
        {
            // The first content type has a ContentTypeIntID, which makes this an older-format
            // workpaper. The second has none and is dropped.
            string template = WriteTemplate(
                "<Workpaper WorkpaperGuid='" + WorkpaperID + "' TitleVersionID='T1' AssociationName='A' WorkpaperDiagnosticsInfo='diag' WorkpaperOtherInfo='other' WorkpaperReferencesInfo='refs'>" +
                "<WorkpaperContentType ContentTypeIntID='5' ContainerCharID='C1' ContentTypeInfomation='ct'>" +
                "<WorkpaperContentObject ContentObjectName='obj1' ParentContentObjectName='p'>" +
                "<WorkpaperContentObjectProperty StrKey='answer' StrValue='Yes' AnswerListInfo='l'/>" +
                "</WorkpaperContentObject></WorkpaperContentType>" +
                "<WorkpaperContentType ContainerCharID='C2'/>" +
                "</Workpaper>");
            bool olderFormat;

            DataStorage.SaveBinder(new BinderInfo(BinderID), template, out olderFormat);

            Guid binder = new Guid(BinderID);
            Guid workpaper = new Guid(WorkpaperID);
            Assert.True(olderFormat);
            // The binder row is always saved first, then the workpaper, then its three info
            // updates, in this order.
            Assert.Equal(new[]
            {
                "SaveBinderData " + binder,
                "SaveWorkpaperData " + binder + " True",
                "Diagnostics " + workpaper + " diag",
                "OtherInfo " + workpaper + " other",
                "ReferenceInfo " + workpaper + " refs",
            }, RecordingStore.Calls);

            XElement root = RecordingStore.SavedWorkpapers.Single();
            Assert.Equal("ROOT", root.Name.LocalName);
            XElement wp = root.Element("Binder").Element("Workpaper");
            // Guids are written upper-case, and ContentObjectName is upper-cased too: obj1 becomes
            // OBJ1.
            Assert.Equal(WorkpaperID.ToUpper(), (string)wp.Attribute("WorkpaperGuid"));
            Assert.Equal("T1", (string)wp.Attribute("TitleVersionID"));
            // The saved workpaper carries a Delete element next to InsertOrUpdate.
            Assert.NotNull(wp.Element("Delete"));
            // The content type without ContentTypeIntID is left out.
            XElement contentType = wp.Element("InsertOrUpdate").Elements("WorkpaperContentType").Single();
            Assert.Equal("C1", (string)contentType.Attribute("ContainerCharID"));
            XElement property = contentType.Element("WorkpaperContentObject").Element("WorkpaperContentObjectProperty");
            Assert.Equal("OBJ1", (string)property.Attribute("ContentObjectName"));
            Assert.Equal("Yes", (string)property.Attribute("StrValue"));
            Assert.Equal(BinderID.ToUpper(), (string)property.Attribute("KCBinderGuid"));
        }

        [Fact]
        public void SaveBinder_WorkpaperWithoutContentTypesIsSavedAsNewFormat_AndOneWithoutGuidFailsTheImport()
        {
            bool olderFormat;
            DataStorage.SaveBinder(new BinderInfo(BinderID), WriteTemplate("<Workpaper WorkpaperGuid='" + WorkpaperID + "'/>"), out olderFormat);
            Assert.False(olderFormat);
            Assert.Single(RecordingStore.SavedWorkpapers);

            // A workpaper without WorkpaperGuid makes the whole import throw a FormatException, or
            // one derived from it.
            Assert.ThrowsAny<FormatException>(() => DataStorage.SaveBinder(new BinderInfo(BinderID), WriteTemplate("<Workpaper/>"), out olderFormat));
        }

        [Fact]
        public void SaveBinder_ReportsOlderFormatWhenAnyWorkpaperHasIt_AndFailsWhenTheBinderRowIsNotSaved()
        {
            bool olderFormat;
            DataStorage.SaveBinder(new BinderInfo(BinderID), WriteTemplate(
                "<Workpaper WorkpaperGuid='" + WorkpaperID + "'><WorkpaperContentType ContentTypeIntID='5' ContainerCharID='C1'/></Workpaper>" +
                "<Workpaper WorkpaperGuid='" + Guid.NewGuid() + "'/>"), out olderFormat);
            // One older-format workpaper is enough to set the flag, even if the others are new
            // format.
            Assert.True(olderFormat);

            RecordingStore.Calls.Clear();
            RecordingStore.FailBinderSave = true;
            Assert.Throws<InvalidOperationException>(() => DataStorage.SaveBinder(new BinderInfo(BinderID), WriteTemplate("<Workpaper WorkpaperGuid='" + WorkpaperID + "'/>"), out olderFormat));
            // Because the binder row is saved first, a failure there leaves the store without any
            // workpaper call.
            Assert.Empty(RecordingStore.Calls);
        }

        [Fact]
        public void BinderCalls_SkipMissingBinders_AndLogBadIDsWithoutThrowing()
        {
            // An empty or null binder is skipped, a binder id that is not a guid is logged rather
            // than thrown, and a workpaper id of Guid.Empty is skipped. None of these reaches the
            // store.
            DataStorage.SaveBinderData(new BinderInfo(string.Empty));
            DataStorage.SaveBinderData(null);
            DataStorage.DeleteBinderData(null);
            DataStorage.DeleteBinderData(new BinderInfo("not a guid"));
            DataStorage.SaveWorkpaperData(new BinderInfo(BinderID), Guid.Empty, new System.Xml.XmlDocument().CreateElement("ROOT"), "d", "o", "r", true);
            Assert.Empty(RecordingStore.Calls);

            DataStorage.DeleteBinderData(new BinderInfo(BinderID));
            Assert.Equal(new[] { "DeleteBinderData " + new Guid(BinderID) }, RecordingStore.Calls);
        }
    }
}
