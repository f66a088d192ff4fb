using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.ServiceModel;
using System.ServiceModel.Channels;
using Galdalin.KnowledgeCoach.Interface;
using Galdalin.KnowledgeCoach.Services;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Galdalin.KnowledgeCoach.CCW.Tests
{
    /// <summary>
    /// A help page's link opens an optional workpaper: OuterCCW reads the host binder's GUID from the help URL and
    /// asks the shared service (here one hosted by the test on 127.0.0.1, named by the knowledge-coach configuration)
    /// for the knowledge-coach binder; the service knows none, so nothing is opened.
    /// </summary>
    public class OuterCCWTests : IDisposable
    {
        /// <summary>
        /// The contract is named ISharedService in the tempuri namespace because WCF builds each
        /// SOAP action from the namespace, contract name and operation name. A different name here
        /// would mean the caller's requests never reach this operation.
        /// </summary>
        [ServiceContract(Name = "ISharedService", Namespace = "http://tempuri.org/")]
        public interface IBinderIdService
        {
            [OperationContract]
            string ConvertHostBinderIDToKCBinderID(string hostBinderID);
        }

        /// <summary>
        /// ServiceHost can only host a ready-made instance when its mode is Single; otherwise Open
        /// throws. The single instance also lets the test read Asked afterwards.
        /// </summary>
        [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
        public class BinderIdService : IBinderIdService
        {
            public readonly List<string> Asked = new List<string>();
            /// <summary>
            /// An empty answer means no knowledge-coach binder is known, so nothing is opened.
            /// </summary>
            public string ConvertHostBinderIDToKCBinderID(string hostBinderID) { Asked.Add(hostBinderID); return string.Empty; }
        }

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

        private readonly BinderIdService m_Service = new BinderIdService();
        private readonly ServiceHost m_Host;

        public OuterCCWTests()
        {
            // Port 0 makes the system pick a free port, so runs never clash on a fixed number.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            string address = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/SharedService/";
            probe.Stop();
            m_Host = new ServiceHost(m_Service);
            m_Host.AddServiceEndpoint(typeof(IBinderIdService), new BasicHttpBinding(), address);
            m_Host.Open();
            // Factory reads its configuration from this private static field. The field name must
            // match, or GetField returns null and SetValue throws.
            typeof(Factory).GetField("m_Configuration", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, new TestConfiguration { Address = address });
        }

        public void Dispose()
        {
            m_Host.Close();
            // Clearing the field keeps later tests from using the address of the host that was
            // just closed.
            typeof(Factory).GetField("m_Configuration", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        }

        [Fact]
        public void OpenOptionalWPReference_AsksForTheBinderNamedAfterKCInTheHelpUrl_AndNothingWithoutOne()
        {
            OuterCCW ccw = new OuterCCW();

            ccw.OpenOptionalWPReference("KBA-301|Cash", @"mk:@MSITStore:C:\Help\~KC{0F8FAD5B-D9CB-469F-A165-70867728950E}\a.chm::/!{7C9E6679-7425-40DE-944B-E07FC1F90AE7}.htm");
            // This URL has no ~KC{...} segment, so no request is sent. The GUID after "!" is never
            // the one asked for, as the single expected entry shows.
            ccw.OpenOptionalWPReference("KBA-301", @"mk:@MSITStore:C:\Help\a.chm::/!{7C9E6679-7425-40DE-944B-E07FC1F90AE7}.htm");

            Assert.Equal(new[] { "{0F8FAD5B-D9CB-469F-A165-70867728950E}" }, m_Service.Asked);
        }
    }
}
