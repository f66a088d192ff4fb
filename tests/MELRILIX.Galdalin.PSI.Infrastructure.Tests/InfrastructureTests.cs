using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;
using MELRILIX.Galdalin.PSI.Infrastructure.Common;
using MELRILIX.Galdalin.PSI.Infrastructure.Consumer.AccountingProcessor;
using MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.AccountingProcessor;
using MELRILIX.Galdalin.PSI.Infrastructure.Constants.Tpi;
using MELRILIX.Galdalin.PSI.Infrastructure.Exceptions;
using MELRILIX.Galdalin.PSI.Infrastructure.Helper.Tpi;
using MELRILIX.Galdalin.TPI.SDK.Client;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Utility;
using Xunit;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Tests
{
    public class TpiWorkItemHelperTests
    {
        /// <summary>
        /// A null feature leaves the item out entirely, which differs from storing an empty string.
        /// </summary>
        private static WorkItem WithFeatures(string clientFeature, string staffFeature)
        {
            var workItem = new WorkItem();
            if (clientFeature != null) workItem.Items.Add(clientFeature, "TpiClientImportFeature");
            if (staffFeature != null) workItem.Items.Add(staffFeature, "TpiStaffImportFeature");
            return workItem;
        }

        /// <summary>
        /// The import type is read from the wizard feature name; a staff feature gives None.
        /// </summary>
        [Theory]
        [InlineData("TpiClientImportWizardAddClientXml", ClientImportType.AddClient)]
        [InlineData("TpiClientImportWizardUpdateClientExcel", ClientImportType.UpdateClient)]
        [InlineData("TpiClientImportWizardExportClient", ClientImportType.ExportClient)]
        [InlineData("TpiClientImportWizardCreateTemplateExcel", ClientImportType.CreateTemplate)]
        [InlineData("TpiStaffImportWizardAddStaff", ClientImportType.None)]
        public void GetClientImportType_FollowsTheWizardFeature(string feature, ClientImportType expected)
        {
            Assert.Equal(expected, TpiWorkItemHelper.GetClientImportType(WithFeatures(feature, null)));
        }

        /// <summary>
        /// An empty client feature counts as unset and falls through to staff; with neither, the
        /// result is an empty string, not null.
        /// </summary>
        [Fact]
        public void GetFeature_PrefersTheClientFeature_AndFallsBackToStaff()
        {
            Assert.Equal("C", TpiWorkItemHelper.GetFeature(WithFeatures("C", "S")));
            Assert.Equal("S", TpiWorkItemHelper.GetFeature(WithFeatures("", "S")));
            Assert.Equal(string.Empty, TpiWorkItemHelper.GetFeature(new WorkItem()));
        }

        /// <summary>
        /// A feature with no format suffix, such as ExportClient, gives Excel.
        /// </summary>
        [Theory]
        [InlineData("TpiClientImportWizardAddClientDataContract", InputType.DataContract)]
        [InlineData("TpiStaffImportWizardUpdateStaffXml", InputType.Xml)]
        [InlineData("TpiClientImportWizardExportClient", InputType.Excel)]
        public void GetInputType_FollowsTheWizardFeature(string feature, InputType expected)
        {
            Assert.Equal(expected, TpiWorkItemHelper.GetInputType(WithFeatures(feature, null)));
        }

        /// <summary>
        /// SetFeature only replaces an item already present for that entity: the staff call finds
        /// no staff feature and adds nothing.
        /// </summary>
        [Fact]
        public void SetFeature_ReplacesAnExistingFeatureOfTheEntity_ButNeverAddsOne()
        {
            var workItem = WithFeatures("TpiClientImportWizardAddClient", null);

            TpiWorkItemHelper.SetFeature(workItem, "TpiClientImportWizardExportClient", TpiEntityType.Clients);
            TpiWorkItemHelper.SetFeature(workItem, "TpiStaffImportWizardAddStaff", TpiEntityType.Staff);

            Assert.Equal("TpiClientImportWizardExportClient", workItem.Items.Get("TpiClientImportFeature"));
            Assert.False(workItem.Items.Contains("TpiStaffImportFeature"));
        }
    }

    public class ClientHelperTests
    {
        /// <summary>
        /// Codes and SDK names map both ways; an unknown value passes through unchanged in both
        /// directions.
        /// </summary>
        [Theory]
        [InlineData("Fiduciary_Estate", "EstateTrust")]
        [InlineData("Exempt_Organization", "ExemptOrg")]
        [InlineData("Single_Member_LLC", "SingleMemberLLC")]
        [InlineData("Individual", "Individual")]
        [InlineData("Unknown", "Unknown")]
        public void ClientTypeCodes_MapToSdkTypes_AndBack(string code, string sdkType)
        {
            Assert.Equal(sdkType, ClientHelper.ConvertCDSCodeToSDKType(code));
            Assert.Equal(code, ClientHelper.ConvertFromSDKTypeToCDSCode(sdkType));
        }
    }

    public class PSIQuiklinkProcessorTests
    {
        private class Info : IQuikLinkDataTransferEventArgs
        {
            public string ClientId { get; set; }
            public string ProductType { get; set; }
            public string TaxYear { get; set; }
            public string Version { get; set; }
            public int SourceProcessorSystemID { get; set; }
            public int TargetProcessorSystemID { get; set; }
            public string CompRecord { get; set; }
            public int LineCount { get; set; }
        }

        private class Adapter : IQuikLinkServiceContract
        {
            public event EventHandler<DataEventArgs<IContextualJumpEventArgs>> PerformContextualJumpEvent;
            public event EventHandler<DataEventArgs<IQuikLinkDataTransferEventArgs>> PerformDataTransferEvent;
            public IQuiklinkBaseEventArgs ReturnInfo { set { } }
            public void PerformContextualJump(IContextualJumpEventArgs args) { PerformContextualJumpEvent?.Invoke(this, null); }
            /// <summary>
            /// The event is raised without a null check, so a call before the processor subscribes
            /// would throw.
            /// </summary>
            public void Transfer(string record) { PerformDataTransferEvent(this, new DataEventArgs<IQuikLinkDataTransferEventArgs>(new Info { CompRecord = record })); }
            public void Dispose() { }
        }

        /// <summary>
        /// Factory whose load and unload always succeed and which offers no dynalink service.
        /// </summary>
        private class Factory : IAccountingFactory
        {
            public IDynalinkAdapter GetDynalinkService(int TargetSystemID) { return null; }
            public bool LoadQuiklinkService(IQuiklinkBaseEventArgs returnInfo) { return true; }
            public bool UnLoadQuiklinkService(IQuiklinkBaseEventArgs returnInfo) { return true; }
            public void Dispose() { }
        }

        private static PSIQuiklinkProcessor NewProcessor(Adapter adapter, out WorkItem workItem)
        {
            workItem = new WorkItem();
            workItem.Services.Add<IAccountingFactory>(new Factory());
            // The key repeats the processor's arguments below: source 1, target 2, year 2024,
            // product I, client C1, version 1.
            workItem.Items.Add(new Dictionary<string, IQuikLinkServiceContract> { { "PSI.Accounting.Quiklink.1.2.2024I:C1:1", adapter } },
                "PSI.AccountingProcessor.Quiklink.Adapter.Dictionary.Name");
            // Made only to set ParentWorkItem; the instance itself is not kept.
            new BaseModuleWrapper { ParentWorkItem = workItem };
            return new PSIQuiklinkProcessor(new Info { SourceProcessorSystemID = 1, TargetProcessorSystemID = 2, TaxYear = "2024", ProductType = "I", ClientId = "C1", Version = "1" });
        }

        [Fact]
        public void TransfersQueuedWithoutASubscriberWaitIdle_AndReachTheFirstSubscriber()
        {
            var adapter = new Adapter();
            var processor = NewProcessor(adapter, out _);
            // The transfer is raised before anyone subscribes to the processor; after the pause
            // the background worker must be idle, not busy waiting for a subscriber.
            adapter.Transfer("first");
            Thread.Sleep(500);

            var worker = (System.ComponentModel.BackgroundWorker)typeof(PSIQuiklinkProcessor)
                .GetField("backgroundWorker", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(processor);
            Assert.False(worker.IsBusy);

            var received = new List<string>();
            var delivered = new ManualResetEventSlim();
            // Subscribing later receives the queued record once; the bounded wait keeps a lost
            // delivery from hanging the test.
            processor.PerformDataTransferEvent += (s, e) => { received.Add(e.Data.CompRecord); delivered.Set(); };
            Assert.True(delivered.Wait(5000));
            Assert.Equal(new[] { "first" }, received);
            processor.Dispose();
        }

        [Fact]
        public void AProcessorLeftUndisposedIsFinalizedQuietly_WhenTheFactoryIsGone()
        {
            var processor = NewProcessor(new Adapter(), out WorkItem workItem);
            // Removing the factory makes the finalizer run with no factory to unload through.
            workItem.Services.Remove<IAccountingFactory>();

            // Finalize is called directly so it runs now and any exception reaches the test; the
            // test passes if nothing is thrown.
            typeof(PSIQuiklinkProcessor).GetMethod("Finalize", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(processor, null);
            // Keeps the GC from finalizing the same object a second time.
            GC.SuppressFinalize(processor);
        }
    }

    public class PSIApplicationExceptionTests
    {
        [Fact]
        public void NonNumericCode_GetsTheDefaultText_WithTheFailureCodeAppended_AndSurvivesSerialization()
        {
            var ex = new PSIApplicationException("NotACode", " 42 ");

            // The non-numeric code gets the default text, and the failure code is trimmed and
            // appended on a new line: " 42 " becomes "ErrorCode : 42".
            Assert.Equal("Unknown Error [Message Unretrievable].\nErrorCode : 42", ex.Message);

            // The binary round trip shows the serialization constructor restores
            // ExceptionErrorCode.
            var formatter = new BinaryFormatter();
            using (var stream = new MemoryStream())
            {
                formatter.Serialize(stream, ex);
                stream.Position = 0;
                var copy = (PSIApplicationException)formatter.Deserialize(stream);
                Assert.Equal("NotACode", copy.ExceptionErrorCode);
            }
        }
    }
}
