using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.ServiceModel;
using System.ServiceModel.Channels;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;
using Galdalin.KnowledgeCoach.DataObjects;
using Galdalin.KnowledgeCoach.Interface;
using Galdalin.KnowledgeCoach.Services;
using Microsoft.VisualStudio.Tools.Applications;
using Xunit;
using Manager = Galdalin.KnowledgeCoach.WordWorkPaperManager.WordWorkpaperManager;

namespace Galdalin.KnowledgeCoach.WordWorkPaperManager.Tests
{
    /// <summary>
    /// Rendering reports to the knowledge-coach shared service; here the configuration names an address on
    /// 127.0.0.1 where nothing listens, so each report fails at once and is only traced, as with no service running.
    /// </summary>
    public class WordWorkpaperManagerTests : IDisposable
    {
        private class NoServiceConfiguration : IConfiguration
        {
            public string Address;
            public KCAssemblyInfo GetAssemblyInfo(string key) { return null; }
            public string GetFrameworkVersion() { return string.Empty; }
            public BindingType GetBindingType() { return BindingType.HTTP; }
            public string GetBindingAddress() { return Address; }
            public Binding GetBinding() { return new BasicHttpBinding(); }
            public string GetEndPointAddress(string binderID) { return Address + binderID; }
            public string GetValue(string configKey) { return string.Empty; }
            public void ReadConfig() { }
        }

        private readonly string m_Root = Path.Combine(Path.GetTempPath(), "wwpm-" + Guid.NewGuid().ToString("N"));
        private readonly BinderInfo m_Binder;
        private readonly BinderInfo m_Target;
        private readonly Manager m_Manager = new Manager();

        public WordWorkpaperManagerTests()
        {
            // The manager writes into the binder's AutoRefreshNotification folder, which the binder already has.
            m_Binder = new BinderInfo("B1", "Binder", m_Root + "\\b1", "T1");
            m_Target = new BinderInfo("B2", "Target", m_Root + "\\b2", "T1");
            Directory.CreateDirectory(Path.Combine(m_Root, "b1", "AutoRefreshNotification"));
            Directory.CreateDirectory(Path.Combine(m_Root, "b2"));

            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            string address = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/SharedService/";
            probe.Stop();
            SetStatic(typeof(Factory), "m_Configuration", new NoServiceConfiguration { Address = address });
            SetStatic(typeof(WcfClientHelper), "m_ServicePerBinder", ServicePerBinder.No);
        }

        public void Dispose()
        {
            SetStatic(typeof(Factory), "m_Configuration", null);
            Directory.Delete(m_Root, true);
        }

        private static void SetStatic(Type type, string field, object value)
        {
            type.GetField(field, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, value);
        }

        private static byte[] Skeleton()
        {
            using (var stream = new MemoryStream())
            {
                using (var doc = WordprocessingDocument.Create(stream, DocumentFormat.OpenXml.WordprocessingDocumentType.Document))
                {
                    var main = doc.AddMainDocumentPart();
                    main.Document = new Document(new Body(new Paragraph(new Run(new Text("Planning")))));
                    main.AddNewPart<StyleDefinitionsPart>().Styles = new Styles();
                    main.AddNewPart<NumberingDefinitionsPart>().Numbering = new Numbering();
                    foreach (string id in new[] { "RDrillDown", "RTip", "KeepCustomization", "ResetCustomization" })
                        main.AddImagePart(ImagePartType.Png, id).FeedData(new MemoryStream(new byte[] { 0x89, 0x50, 0x4E, 0x47 }));
                }
                return stream.ToArray();
            }
        }

        private Guid Create()
        {
            var store = new BinderWorkpaperDataStore(null) { InstanceID = Guid.NewGuid(), TitleID = "T1", WorkpaperSkeletonStream = Skeleton() };
            m_Manager.CreateWorkpaperInstance(store, store.WorkpaperSkeletonStream, m_Binder);
            return store.InstanceID;
        }

        private static string WorkpaperFile(BinderInfo binder, string id)
        {
            return Path.Combine(binder.Path, "{" + id.ToUpper() + "}.docx");
        }

        private static string[] Notifications(BinderInfo binder)
        {
            return Directory.GetFiles(Path.Combine(binder.Path, "AutoRefreshNotification")).Select(Path.GetFileName).OrderBy(f => f).ToArray();
        }

        // Job: a new workpaper instance is rendered into the binder as {ID}.docx, gets its refresh notifications, and is
        // bound to the Word customization.
        [Fact]
        public void CreatingAnInstanceWritesTheDocumentItsNotificationsAndCustomization()
        {
            string id = Create().ToString();
            string file = WorkpaperFile(m_Binder, id);

            Assert.True(File.Exists(file));
            Assert.Equal(id, m_Manager.GetWorkpaperCDP(m_Binder.Path, id, "CDP_WorkpaperInstanceID"));
            Assert.Equal("B1", m_Manager.GetWorkpaperCDP(m_Binder.Path, id, "CDP_BinderID"));
            Assert.Equal(new[] { "DG_" + id + ".xml", "PS_" + id + ".xml", "RF_" + id + ".xml", "Risk_" + id + ".xml", id + ".xml", id + "_DIAG.xml" }.OrderBy(f => f),
                Notifications(m_Binder));
            Assert.True(ServerDocument.IsCustomized(file));
            Assert.EndsWith("Galdalin.KnowledgeCoach.Word.vsto", new ServerDocument(file).DeploymentManifestUrl.AbsolutePath);
            Assert.StartsWith(new ServerDocument(file).DeploymentManifestUrl.AbsolutePath + "|", m_Manager.GetWorkpaperCDP(m_Binder.Path, id, "CDP_CustomizationAssembly"));
        }

        // A copy goes to the target binder under the target id, with its notifications, and names the target binder and id.
        [Fact]
        public void CopyingStampsTheCopyWithTheTargetBinderAndId()
        {
            string source = Create().ToString();
            string target = Guid.NewGuid().ToString();

            m_Manager.CopyWorkpaper(m_Binder, m_Target, source, target);

            Assert.True(File.Exists(WorkpaperFile(m_Target, target)));
            Assert.Equal("B2", m_Manager.GetWorkpaperCDP(m_Target.Path, target, "CDP_BinderID"));
            Assert.Equal(target, m_Manager.GetWorkpaperCDP(m_Target.Path, target, "CDP_WorkpaperInstanceID"));
            Assert.Equal(source, m_Manager.GetWorkpaperCDP(m_Binder.Path, source, "CDP_WorkpaperInstanceID"));
            Assert.Equal(new[] { "DG_" + target + ".xml", "PS_" + target + ".xml", "RF_" + target + ".xml", "Risk_" + target + ".xml", target + ".xml" }.OrderBy(f => f),
                Notifications(m_Target));
        }

        // Deleting an instance drops its refresh notifications (not its _DIAG file) and leaves the file as a plain,
        // uncustomized document; another instance's notifications stay.
        [Fact]
        public void DeletingLeavesAStaticDocumentAndOnlyOtherInstancesNotifications()
        {
            string first = Create().ToString();
            string second = Create().ToString();

            m_Manager.DeleteWorkpaper(m_Binder, first);

            Assert.True(File.Exists(WorkpaperFile(m_Binder, first)));
            Assert.False(ServerDocument.IsCustomized(WorkpaperFile(m_Binder, first)));
            Assert.True(ServerDocument.IsCustomized(WorkpaperFile(m_Binder, second)));
            Assert.Equal(new[] { first + "_DIAG.xml" }, Notifications(m_Binder).Where(f => f.Contains(first)));
            Assert.Contains(second + ".xml", Notifications(m_Binder));
        }
    }
}
