using System;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.ServiceModel.Description;
using MELRILIX.CommonUIFramework.DataAccess.Proxies.Staff;
using Xunit;

namespace MELRILIX.CommonUIFramework.DataAccess.Proxies.Staff.Tests
{
    public class StaffProxyTests
    {
        [Fact]
        public void StaffServiceContract_Loads_WithItsOperationsAndFaults()
        {
            // Building the description reads the contract attributes, so a contract that cannot be
            // loaded fails here.
            ContractDescription contract = ContractDescription.GetContract(typeof(StaffService));

            OperationDescription create = contract.Operations.Find("CreateStaff");
            Assert.NotNull(create);
            // CreateStaff has to declare both the system fault and the validation fault.
            Assert.Contains(create.Faults, f => f.DetailType == typeof(SystemFaultContract));
            Assert.Contains(create.Faults, f => f.DetailType == typeof(ValidationFault));
        }

        [Fact]
        public void Staff_RoundTripsThroughTheDataContractSerializer()
        {
            var staff = new MELRILIX.CommonUIFramework.DataAccess.Proxies.Staff.Staff
            {
                FirstName = "Ann",
                LastName = "Lee",
                StaffId = "AL1",
                FirmGuid = Guid.NewGuid(),
                EmailAddressList = new EmailList { new Email() },
            };
            // Declared as the base type with Staff as a known type, so the round trip shows a
            // Staff sent where SimpleStaffBase is expected comes back as Staff.
            var serializer = new DataContractSerializer(typeof(SimpleStaffBase), new[] { typeof(MELRILIX.CommonUIFramework.DataAccess.Proxies.Staff.Staff) });

            using (var stream = new MemoryStream())
            {
                serializer.WriteObject(stream, staff);
                // Rewind before reading what was just written.
                stream.Position = 0;
                var copy = Assert.IsType<MELRILIX.CommonUIFramework.DataAccess.Proxies.Staff.Staff>(serializer.ReadObject(stream));
                Assert.Equal("Ann", copy.FirstName);
                Assert.Equal("AL1", copy.StaffId);
                Assert.Equal(staff.FirmGuid, copy.FirmGuid);
                Assert.Single(copy.EmailAddressList);
            }
        }

        [Fact]
        public void StaffServiceClient_ReportsAnUnreachableService()
        {
            // Nothing is expected to listen on this loopback port; the five-second timeouts keep a
            // failed connect from stalling the test.
            var client = new StaffServiceClient(new BasicHttpBinding { OpenTimeout = TimeSpan.FromSeconds(5), SendTimeout = TimeSpan.FromSeconds(5) },
                new EndpointAddress("http://127.0.0.1:9/StaffService"));

            Assert.ThrowsAny<CommunicationException>(() => client.IsStaffDuplicate("AL1"));
            // Abort rather than Close, since Close on a faulted channel throws.
            client.Abort();
        }
    }
}
