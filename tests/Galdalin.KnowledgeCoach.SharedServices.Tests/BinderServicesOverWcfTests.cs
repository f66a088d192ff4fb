using System;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Threading;
using System.Xml.Linq;
using Galdalin.KnowledgeCoach.Interface;
using Galdalin.KnowledgeCoach.Services;
using Xunit;

namespace Galdalin.KnowledgeCoach.SharedServices.Tests
{
    /// <summary>
    /// The client part (036: BinderServices, ClientServices, WcfClientHelper, ServiceReference1.SharedServiceClient)
    /// and this service joined over WCF, as the program hosts it but in-process on 127.0.0.1: one shared service for
    /// all binders (ServicePerBinder off), so no host process is started or looked for.
    /// </summary>
    public class BinderServicesOverWcfTests
    {
        /// <summary>The configuration both sides read: the in-memory store, a plain HTTP binding, the test's address.</summary>
        private class TestConfiguration : IConfiguration
        {
            public string Address;
            public KCAssemblyInfo GetAssemblyInfo(string key)
            {
                return key == "PersistentBinderDataStore" ? new KCAssemblyInfo(key, string.Empty, typeof(MemoryStore).Assembly.Location, typeof(MemoryStore).FullName, true) : null;
            }
            public string GetFrameworkVersion() { return string.Empty; }
            public BindingType GetBindingType() { return BindingType.HTTP; }
            public string GetBindingAddress() { return Address; }
            public Binding GetBinding() { return new BasicHttpBinding { HostNameComparisonMode = HostNameComparisonMode.Exact, OpenTimeout = TimeSpan.FromSeconds(20), SendTimeout = TimeSpan.FromSeconds(20) }; }
            public string GetEndPointAddress(string binderID) { return Address + binderID; }
            public string GetValue(string configKey) { return string.Empty; }
            public void ReadConfig() { }
        }

        private static object SetStatic(Type type, string field, object value)
        {
            FieldInfo info = type.GetField(field, BindingFlags.NonPublic | BindingFlags.Static);
            object old = info.GetValue(null);
            info.SetValue(null, value);
            return old;
        }

        // Job: the engagement program creates a binder through BinderServices, hands it the binder's information, finds
        // it again by its own binder GUID and reads its (empty) workpaper list; once closed, the service no longer
        // serves it.
        [Fact]
        public void CreateBinder_ThroughBinderServices_IsServedByTheSharedService_UntilClosed()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            TestConfiguration configuration = new TestConfiguration { Address = "http://127.0.0.1:" + port + "/SharedService/" };
            object oldConfiguration = SetStatic(typeof(Factory), "m_Configuration", configuration);
            object oldServicePerBinder = SetStatic(typeof(WcfClientHelper), "m_ServicePerBinder", ServicePerBinder.No);

            SynchronizationContext context = SynchronizationContext.Current;
            SharedService service = new SharedService();
            // The service's hidden window (ThreadHolder) made this thread a window thread, whose message loop the
            // program runs and the test does not: the client calls below would hand their replies to it and time out.
            SynchronizationContext.SetSynchronizationContext(context);
            ServiceHost host = new ServiceHost(service);
            try
            {
                host.AddServiceEndpoint("Galdalin.KnowledgeCoach.SharedServices.ISharedService", configuration.GetBinding(), configuration.GetEndPointAddress(string.Empty));
                host.Open();

                string binderId = Guid.NewGuid().ToString();
                string hostBinder = Guid.NewGuid().ToString();
                BinderServices services = new BinderServices();

                // A binder folder at the root has no grandparent folder to add to Office's trusted locations.
                services.CreateBinder(binderId, "Audit 2026", "T1", "/B1", string.Empty);
                services.SetBinderInformation(binderId, new XElement("engagementdata", new XElement("binderid", hostBinder), new XElement("binderpath", "/B1")).ToString());

                Assert.True(MemoryStore.Binders.ContainsKey(new Guid(binderId)));
                Assert.Equal("/B1", ClientServices.GetBinderInformation(binderId, "binderpath"));
                Assert.Equal(binderId, services.ConvertHostBinderIDToKCBinderID("{" + hostBinder.ToUpper() + "}"));
                Assert.Equal("<wpdatastores />", ClientServices.GetWorkpapersInfo(binderId));

                ClientServices.CloseBinder(binderId);
                Assert.Null(ClientServices.GetWorkpapersInfo(binderId));
                Assert.Equal(string.Empty, services.ConvertHostBinderIDToKCBinderID(hostBinder));
            }
            finally
            {
                SetStatic(typeof(Factory), "m_Configuration", oldConfiguration);
                SetStatic(typeof(WcfClientHelper), "m_ServicePerBinder", oldServicePerBinder);
                // Mono's Abort now and then leaves the HTTP listener open; Close releases it.
                if (host.State == CommunicationState.Opened)
                    host.Close(TimeSpan.FromSeconds(10));
                else
                    host.Abort();
            }
        }
    }
}
