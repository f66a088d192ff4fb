using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using MELRILIX.Galdalin.PSI.Infrastructure.Constants.Tpi;
using MELRILIX.Galdalin.PSI.Infrastructure.Exceptions;
using MELRILIX.Galdalin.PSI.Infrastructure.Helper.Tpi;
using MELRILIX.Galdalin.TPI.SDK.Client;
using Microsoft.Practices.CompositeUI;
using Xunit;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Tests
{
    public class TpiWorkItemHelperTests
    {
        private static WorkItem WithFeatures(string clientFeature, string staffFeature)
        {
            var workItem = new WorkItem();
            if (clientFeature != null) workItem.Items.Add(clientFeature, "TpiClientImportFeature");
            if (staffFeature != null) workItem.Items.Add(staffFeature, "TpiStaffImportFeature");
            return workItem;
        }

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

        [Fact]
        public void GetFeature_PrefersTheClientFeature_AndFallsBackToStaff()
        {
            Assert.Equal("C", TpiWorkItemHelper.GetFeature(WithFeatures("C", "S")));
            Assert.Equal("S", TpiWorkItemHelper.GetFeature(WithFeatures("", "S")));
            Assert.Equal(string.Empty, TpiWorkItemHelper.GetFeature(new WorkItem()));
        }

        [Theory]
        [InlineData("TpiClientImportWizardAddClientDataContract", InputType.DataContract)]
        [InlineData("TpiStaffImportWizardUpdateStaffXml", InputType.Xml)]
        [InlineData("TpiClientImportWizardExportClient", InputType.Excel)]
        public void GetInputType_FollowsTheWizardFeature(string feature, InputType expected)
        {
            Assert.Equal(expected, TpiWorkItemHelper.GetInputType(WithFeatures(feature, null)));
        }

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

    public class PSIApplicationExceptionTests
    {
        [Fact]
        public void NonNumericCode_GetsTheDefaultText_WithTheFailureCodeAppended_AndSurvivesSerialization()
        {
            var ex = new PSIApplicationException("NotACode", " 42 ");

            Assert.Equal("Unknown Error [Message Unretrievable].\nErrorCode : 42", ex.Message);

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
