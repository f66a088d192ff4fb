using System;
using System.IO;
using System.Runtime.Serialization;
using System.ServiceModel;
using Melrilix.Galdalin.Portal.Services.PortalAdmin;
using Melrilix.Galdalin.Portal.Services.PortalDocument;
using Melrilix.Galdalin.Portal.Services.PortalSecurityService;
using Xunit;

namespace Melrilix.Galdalin.Portal.Services.Tests
{
    public class PortalServicesTests
    {
        /// <summary>
        /// Serializes as the declared type T and rewinds before reading back.
        /// </summary>
        private static T RoundTrip<T>(T value)
        {
            var serializer = new DataContractSerializer(typeof(T));
            using (var stream = new MemoryStream())
            {
                serializer.WriteObject(stream, value);
                stream.Position = 0;
                return (T)serializer.ReadObject(stream);
            }
        }

        [Fact]
        public void LoginResponse_RoundTripsThroughDataContractSerializer()
        {
            var sent = new LoginResponse
            {
                Token = "token-1",
                TokenTimeout = "20",
                LoginStatus = LoginStatus.PasswordExpired,
                User = new Melrilix.Galdalin.Portal.Services.PortalSecurityService.User
                {
                    UserArea = Melrilix.Galdalin.Portal.Services.PortalSecurityService.UserArea.ServiceProvider,
                    AdminFlg = true,
                    FirmIntID = 42,
                },
            };

            var got = RoundTrip(sent);

            Assert.Equal("token-1", got.Token);
            Assert.Equal("20", got.TokenTimeout);
            Assert.Equal(LoginStatus.PasswordExpired, got.LoginStatus);
            Assert.Equal(Melrilix.Galdalin.Portal.Services.PortalSecurityService.UserArea.ServiceProvider, got.User.UserArea);
            Assert.True(got.User.AdminFlg);
            Assert.Equal(42, got.User.FirmIntID);
        }

        [Fact]
        public void UploadInformation_SendsTheFileListButNotTheClientSideDuplicateChoice()
        {
            // Rename is set so that its loss on the round trip can be seen below.
            var file = new UploadFile { IsDuplicate = true, UploadType = FileUploadType.Overwrite, SelectedDuplicateFileOption = FileUploadActions.Rename };
            var sent = new UploadInformation { UploadFileList = new UploadFileList { file }, UploadAction = CurrentUploadAction.Validated };

            var got = RoundTrip(sent);

            Assert.Single(got.UploadFileList);
            Assert.True(got.UploadFileList[0].IsDuplicate);
            Assert.Equal(FileUploadType.Overwrite, got.UploadFileList[0].UploadType);
            Assert.Equal(CurrentUploadAction.Validated, got.UploadAction);
            // The duplicate action chosen in the dialog is client-side state with no DataMember: it is not sent.
            Assert.Equal(default(FileUploadActions), got.UploadFileList[0].SelectedDuplicateFileOption);
        }

        [Fact]
        public void AdminServiceClient_ReportsAnUnreachablePortalAsACommunicationFailure()
        {
            // Nothing listens on this loopback port: the call goes out through the generated contract and fails to connect.
            var client = new AdminServiceClient(new BasicHttpBinding { SendTimeout = TimeSpan.FromSeconds(10) },
                new EndpointAddress("http://127.0.0.1:1/PortalAdmin/AdminService.svc"));
            // Abort in finally releases the channel even when the assert fails.
            try
            {
                // ThrowsAny also accepts subclasses, such as EndpointNotFoundException, which a
                // refused connection raises.
                Assert.ThrowsAny<CommunicationException>(() => client.GetServiceHealth());
            }
            finally
            {
                client.Abort();
            }
        }
    }
}
