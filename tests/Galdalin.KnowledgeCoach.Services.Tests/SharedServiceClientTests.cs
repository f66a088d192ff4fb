using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.ServiceModel;
using System.ServiceModel.Channels;
using Galdalin.KnowledgeCoach.Interface;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Galdalin.KnowledgeCoach.Services.Tests
{
    /// <summary>
    /// BinderServices and ClientServices reach the shared service through WcfClientHelper: the binding and the
    /// address come from the knowledge-coach configuration (Factory.GetConfiguration). Here the configuration
    /// names a service hosted by the test on 127.0.0.1, which answers the shared service's CreateBinder, SetInfo
    /// and GetInfo operations (their SOAP actions) and records what it was sent.
    /// </summary>
    public class SharedServiceClientTests : IDisposable
    {
        [ServiceContract(Name = "ISharedService", Namespace = "http://tempuri.org/")]
        public interface IRecordingService
        {
            [OperationContract]
            void CreateBinder(string binderId, string binderName, string binderPath, string titleID, string licenceXML);

            [OperationContract]
            void SetInfo(string key, string value);

            [OperationContract]
            string GetInfo(string key);
        }

        [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
        public class RecordingService : IRecordingService
        {
            public readonly List<string> Calls = new List<string>();
            public readonly Dictionary<string, string> m_Info = new Dictionary<string, string>();

            public void CreateBinder(string binderId, string binderName, string binderPath, string titleID, string licenceXML)
            {
                Calls.Add(string.Join("|", binderId, binderName, binderPath, titleID, licenceXML));
            }

            public void SetInfo(string key, string value) { m_Info[key] = value; }

            public string GetInfo(string key)
            {
                Calls.Add("GetInfo " + key + " at " + OperationContext.Current.IncomingMessageHeaders.To.AbsolutePath);
                string value;
                return m_Info.TryGetValue(key, out value) ? value : string.Empty;
            }
        }

        /// <summary>The configuration's binding and address: a plain HTTP binding to the test's service.</summary>
        private class TestConfiguration : IConfiguration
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

        private readonly RecordingService m_Service = new RecordingService();
        private readonly ServiceHost m_Host;
        private readonly string m_Address;

        public SharedServiceClientTests()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            string address = "http://127.0.0.1:" + port + "/SharedService/";

            m_Address = address;
            m_Host = new ServiceHost(m_Service);
            m_Host.AddServiceEndpoint(typeof(IRecordingService), new BasicHttpBinding { HostNameComparisonMode = HostNameComparisonMode.Exact }, address);
            m_Host.Open();

            SetStatic(typeof(Factory), "m_Configuration", new TestConfiguration { Address = address });
            // One shared service for all binders (the registry's ServicePerBinder off): no host process is started.
            SetStatic(typeof(WcfClientHelper), "m_ServicePerBinder", ServicePerBinder.No);
        }

        public void Dispose()
        {
            m_Host.Close();
            SetStatic(typeof(Factory), "m_Configuration", null);
        }

        private static void SetStatic(Type type, string field, object value)
        {
            type.GetField(field, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, value);
        }

        [Fact]
        public void CreateBinder_ReachesTheSharedService_WithPathBeforeTitle()
        {
            // A binder folder at the root has no grandparent folder to add to Office's trusted locations.
            new BinderServices().CreateBinder("{B1}", "Audit 2024", "T-2024", "/B1", "<licence/>");

            Assert.Equal(new[] { "{B1}|Audit 2024|/B1|T-2024|<licence/>" }, m_Service.Calls);
        }

        [Fact]
        public void SetInfo_ThenGetInfo_ReadsTheValueBackFromTheService()
        {
            ClientServices.SetInfo("BINDINGNAMEFORCREATEWORKPAPER", "Cash ");

            Assert.Equal("Cash ", ClientServices.GetInfo("BINDINGNAMEFORCREATEWORKPAPER"));
            Assert.Equal(string.Empty, ClientServices.GetInfo("unknown"));
        }
    

        [Fact]
        public void BinderHostRecord_IsLookedUpAndClearedUnderTheUpperCaseBinderID()
        {
            // The host start records its process id under the trimmed, upper-cased binder id.
            m_Service.m_Info["{B1}"] = "999999";

            Assert.False(WcfServiceHost.IsServiceExists(" {b1} "));
            WcfServiceHost.ShutDownServiceProcess(" {b1} ");

            Assert.Equal("GetInfo {B1} at " + new Uri(m_Address).AbsolutePath, m_Service.Calls[0]);
            Assert.Equal(string.Empty, m_Service.m_Info["{B1}"]);
        }

        [Fact]
        public void ServicePerBinder_TheAllZeroBinderID_IsServedByTheSharedService_WithNoHostOfItsOwn()
        {
            SetStatic(typeof(WcfClientHelper), "m_ServicePerBinder", ServicePerBinder.Yes);
            // Were the all-zero id taken for a binder, this recorded host would be used instead of a new one, and the
            // call would go to the binder's own address, where no service answers.
            m_Service.m_Info[Guid.Empty.ToString().ToUpper()] = "4242";
            m_Service.m_Info["KEY"] = "value";

            Assert.Equal("value", ClientServices.GetInfo(Guid.Empty.ToString(), "KEY"));
            Assert.Equal(new[] { "GetInfo KEY at " + new Uri(m_Address).AbsolutePath }, m_Service.Calls);
        }
    }
}
