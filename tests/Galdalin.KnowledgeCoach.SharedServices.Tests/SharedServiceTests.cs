using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml.Linq;
using Galdalin.KnowledgeCoach.Interface;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Galdalin.KnowledgeCoach.SharedServices.Tests
{
    /// <summary>The persistent store KCConfig.xml names: serves the binders the tests make, in memory.</summary>
    public class MemoryStore : Galdalin.KnowledgeCoach.PersistentBDS.Tests.PersistentBinderDataStoreBase
    {
        public static readonly Dictionary<Guid, XElement> Binders = new Dictionary<Guid, XElement>();

        public override XElement GetBinderData(Guid? binderGuid) { return Binders[binderGuid.Value]; }
        public override Dictionary<string, double> GetSyncLastUpdatedDtTmForBinder(string binderGuid) { return new Dictionary<string, double>(); }
        public override void SaveBinderData(Guid? binderGuid) { if (!Binders.ContainsKey(binderGuid.Value)) Binders[binderGuid.Value] = new XElement("Binder"); }
    }

    public class SharedServiceTests
    {
        private static readonly string Folder = Path.Combine(Path.GetTempPath(), "kcshared-" + Guid.NewGuid().ToString("N"));

        static SharedServiceTests()
        {
            Directory.CreateDirectory(Folder);
            AppDomain.CurrentDomain.DomainUnload += (sender, e) => Directory.Delete(Folder, true);
            string testFolder = Path.GetDirectoryName(new Uri(typeof(SharedServiceTests).Assembly.CodeBase).LocalPath);
            File.Copy(Path.Combine(testFolder, "Galdalin.KnowledgeCoach.Configuration.dll"), Path.Combine(Folder, "Galdalin.KnowledgeCoach.Configuration.dll"));
            File.WriteAllText(Path.Combine(Folder, "KCConfig.xml"),
                "<?xml version=\"1.0\" encoding=\"utf-8\" ?><kcconfig><assemblies>" +
                "<assembly key='PersistentBinderDataStore' dllname='" + typeof(MemoryStore).Assembly.Location + "' classname='" + typeof(MemoryStore).FullName + "' issingleton='true'/>" +
                "<assembly key='HostAppInterface' dllname='" + typeof(HostApp).Assembly.Location + "' classname='" + typeof(HostApp).FullName + "' issingleton='true'/>" +
                "</assemblies></kcconfig>");
            // The application folder is read once from the registry and cached; point the cache at the test folder.
            typeof(CommonFunctions).GetField("m_AppPath", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, Folder);
        }

        /// <summary>A binder with no workpapers yet: workpapers need their title's content library to open.</summary>
        private static string NewBinder()
        {
            Guid binder = Guid.NewGuid();
            MemoryStore.Binders[binder] = new XElement("Binder");
            return binder.ToString();
        }

        private static string EngagementXml(params string[] elements)
        {
            XElement root = new XElement("engagementdata");
            for (int i = 0; i + 1 < elements.Length; i += 2) root.Add(new XElement(elements[i], elements[i + 1]));
            return root.ToString();
        }

        // Job: the engagement program opens a binder under its binderId, hands it the binder's information and finds it
        // again by its own binder GUID, then closes it.
        [Fact]
        public void OpenBinder_ServesTheBinderAndItsInformation_UntilClosed()
        {
            SharedService service = new SharedService();
            string binderId = NewBinder();
            string hostBinder = Guid.NewGuid().ToString();

            service.OpenBinder(binderId, "Audit 2026", @"C:\binders\audit", string.Empty, false);
            service.SetBinderInformation(binderId, EngagementXml("binderid", hostBinder, "binderpath", @"C:\binders\audit", "loggedinusername", "Doe, Jane"));

            Assert.True(service.IsBinderExists(binderId.ToUpper()));
            Assert.Equal(@"C:\binders\audit", service.GetBinderInformation(binderId, "binderpath"));
            Assert.Equal(binderId, service.ConvertHostBinderIDToKCBinderID("{" + hostBinder.ToUpper() + "}"));
            Assert.Equal("<wpdatastores />", CompressionHelper.Decompress<string>(service.GetWorkpapersInfo(binderId)));

            service.CloseBinder(binderId);
            Assert.False(service.IsBinderExists(binderId));
            Assert.Equal(string.Empty, service.ConvertHostBinderIDToKCBinderID(hostBinder));
        }

        // The binder's own information wins; what it lacks comes from the engagement information, which is also
        // handed back whole under "engagementinformationxml" (the cache the client re-applies on open).
        [Fact]
        public void BinderInformation_FallsBackToEngagementInformation()
        {
            SharedService service = new SharedService();
            string engagement = EngagementXml("loggedinusername", "Roe, Rick", "displaysignoffdate", "true", "commonpath", @"C:\common");
            service.SetEngagementInformation(engagement);
            service.SetBinderInformation("b1", EngagementXml("loggedinusername", "Doe, Jane"));

            Assert.Equal("Doe, Jane", service.GetBinderInformation("B1 ", "loggedinusername"));
            Assert.Equal("true", service.GetBinderInformation("b1", "displaysignoffdate"));
            Assert.Equal("Roe, Rick", service.GetBinderInformation("b2", "loggedinusername"));
            Assert.Equal(@"C:\common", service.GetEngagementInformation("CommonPath"));
            Assert.Equal(engagement, service.GetEngagementInformation("engagementinformationxml"));
            Assert.Equal(string.Empty, service.GetEngagementInformation("clientname"));
        }

        // A second CreateOrOpenBinder for an open binder does not open it twice; calls for a binder that is not open
        // fail instead of answering for nothing.
        [Fact]
        public void CreateOrOpenBinder_OpensOnce_AndClosedBindersAreNotServed()
        {
            SharedService service = new SharedService();
            string binderId = NewBinder();

            service.CreateOrOpenBinder(binderId, "B", @"C:\b", "T1", string.Empty);
            service.CreateOrOpenBinder(binderId, "B", @"C:\b", "T1", string.Empty);
            service.CloseBinder(binderId);

            Assert.False(service.IsAnyBinderExists());
            Assert.Throws<InvalidOperationException>(() => service.GetShowNotificationInTargetWp(binderId));
            Assert.Throws<InvalidOperationException>(() => service.CloseBinder(binderId));
        }

        // Program hosts the one SharedService instance under the contract name it spells out; the host is built, never
        // opened here.
        [Fact]
        public void ServiceHost_TakesTheInstanceUnderTheProgramsContractName()
        {
            SharedService service = new SharedService();
            System.ServiceModel.ServiceHost host = new System.ServiceModel.ServiceHost(service);
            host.AddServiceEndpoint("Galdalin.KnowledgeCoach.SharedServices.ISharedService", Factory.GetConfiguration().GetBinding(), "http://localhost:8080/SharedService/test");

            // .NET's ServiceHost refuses an instance unless the service runs as a single instance; Mono does not check.
            Assert.Equal(System.ServiceModel.InstanceContextMode.Single, host.Description.Behaviors.Find<System.ServiceModel.ServiceBehaviorAttribute>().InstanceContextMode);
            Assert.Equal(typeof(ISharedService), Assert.Single(host.Description.Endpoints).Contract.ContractType);
        }
    }
}
