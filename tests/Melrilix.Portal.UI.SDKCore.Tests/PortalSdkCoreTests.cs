using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using Melrilix.Portal.UI.SDKCore.Common;
using Melrilix.Portal.UI.SDKCore.UIClasses;
using Xunit;

namespace Melrilix.Portal.UI.SDKCore.Tests
{
    // One class: the factory caches the endpoints it reads from portalsdk.config in a static table, and the e-mail
    // batches are static too.
    public class PortalServiceFactoryTests
    {
        private static string TokenHeader()
        {
            var headers = OperationContext.Current.OutgoingMessageHeaders;
            int index = headers.FindHeader("PortalAuthenticationToken2", "http://Galdalin.Net/Portal/PortalAuthenticationToken");
            Assert.True(index >= 0);
            return headers.GetHeader<string>(index);
        }

        // An SDK user's own WCF settings (portalsdk.config beside the program) give each service client its address
        // and binding; the document service's two endpoints are told apart by name.
        [Fact]
        public void ExternalConfig_BuildsEachServiceClientFromPortalSdkConfig()
        {
            var factory = new PortalServiceFactory("token-1", true);

            using (var admin = factory.GetAdminService())
            using (var document = factory.GetDocumentService())
            using (var transfer = factory.GetDocumentFileTransferService())
            {
                Assert.Equal(new Uri("http://127.0.0.1:1/Portal/AdminService.svc"), admin.Endpoint.Address.Uri);
                Assert.Equal(1048576, ((BasicHttpBinding)admin.Endpoint.Binding).MaxReceivedMessageSize);
                Assert.Equal(new Uri("http://127.0.0.1:1/Portal/DocumentService.svc"), document.Endpoint.Address.Uri);
                Assert.Equal(new Uri("http://127.0.0.1:1/Portal/DocumentTransfer.svc"), transfer.Endpoint.Address.Uri);
                Assert.Equal(TransferMode.Streamed, ((BasicHttpBinding)transfer.Endpoint.Binding).TransferMode);
            }
        }

        // Each client's calls carry the signed-in user's token once, and the globalization flag; a new token (a
        // renewed sign-in) replaces the old one on the next client.
        [Fact]
        public void EveryClientCarriesTheCurrentTokenOnce()
        {
            var factory = new PortalServiceFactory("token-1", true);

            using (factory.GetAdminService())
            {
                Assert.Equal("token-1", TokenHeader());
                var headers = OperationContext.Current.OutgoingMessageHeaders;
                Assert.Equal("TRUE", headers.GetHeader<string>(headers.FindHeader("GlobalizationEnabled", "http://Galdalin.Net/Portal/GlobalizationEnabled")));
                Assert.Equal(2, headers.Count);
            }

            factory.AuthenticationToken = "token-2";
            using (factory.GetSecurityService())
            {
                Assert.Equal("token-2", TokenHeader());
                Assert.Equal(2, OperationContext.Current.OutgoingMessageHeaders.Count);
            }
        }

        // A batch's e-mail waits for every file of the batch; a file that failed is left out of it. The mail goes
        // out (here to a closed local port, so the send fails) only once nothing is pending.
        [Fact]
        public void BatchEmail_IsSentOnlyWhenNoFileOfTheBatchIsPending()
        {
            BatchEmailHelper.ServiceFactory = new PortalServiceFactory("token-1", true);
            var done = new EmailData { FileGuid = Guid.NewGuid(), FileName = "a.pdf", PortalIntID = 12, FirmIntID = 3, UserID = "u" };
            var failed = new EmailData { FileGuid = Guid.NewGuid(), FileName = "b.pdf", PortalIntID = 12, FirmIntID = 3, UserID = "u" };
            BatchEmailHelper.AddBatch(new List<EmailData> { done, failed });
            BatchEmailHelper.UpdateBatch(done.FileGuid, "a (1).pdf");

            BatchEmailHelper.SendEmailOnBatchCompletion(done.FileGuid, false);
            List<EmailData> batch = Assert.Single(BatchEmailHelper.FileUploadBatch).Value;
            Assert.Equal(2, batch.Count);

            Assert.ThrowsAny<CommunicationException>(() => BatchEmailHelper.SendEmailOnBatchCompletion(failed.FileGuid, true));
            Assert.Same(done, Assert.Single(batch));
            Assert.Equal("a (1).pdf", done.FileName);

            BatchEmailHelper.FileUploadBatch.Clear();
        }

        // One upload's files make one e-mail batch for each portal they go to.
        [Fact]
        public void BatchEmail_GroupsAnUploadsFilesByPortal()
        {
            BatchEmailHelper.AddBatch(new List<EmailData>
            {
                new EmailData { FileGuid = Guid.NewGuid(), PortalIntID = 12 },
                new EmailData { FileGuid = Guid.NewGuid(), PortalIntID = 13 },
                new EmailData { FileGuid = Guid.NewGuid(), PortalIntID = 12 },
            });

            Assert.Equal(new[] { 1, 2 }, BatchEmailHelper.FileUploadBatch.Values.Select(b => b.Count).OrderBy(n => n));
            BatchEmailHelper.FileUploadBatch.Clear();
        }

        // A file of another upload is not in any e-mail batch: nothing happens.
        [Fact]
        public void BatchEmail_IgnoresFilesOutsideEveryBatch()
        {
            BatchEmailHelper.ServiceFactory = null;
            BatchEmailHelper.SendEmailOnBatchCompletion(Guid.NewGuid(), false);
            Assert.Empty(BatchEmailHelper.FileUploadBatch);
        }
    }

    public class PortalFilterTests
    {
        // The copy-to-portals filter matches portal names regardless of case and accents.
        [Theory]
        [InlineData("Résumé Holdings", "resume", true, true)]
        [InlineData("Acme CPA", "cpa", true, false)]
        [InlineData("Acme CPA", "acme c", true, true)]
        [InlineData("Acme CPA", "Acne", false, false)]
        public void PortalNames_MatchIgnoringCaseAndAccents(string portalName, string filter, bool contains, bool startsWith)
        {
            Assert.Equal(contains, portalName.ContainsAIText(filter));
            Assert.Equal(startsWith, portalName.StartsWithAIText(filter));
        }
    }
}
