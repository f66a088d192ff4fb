using MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Publishing.Provider;
using MELRILIX.Galdalin.PSI.Infrastructure.Provider.Publishing;
using Microsoft.Practices.CompositeUI;
using Xunit;

namespace Melrilix.Portal.UI.SDK.Tests
{
    // The module's own publish services hold the SDK core's WPF application, which does not load here (nothing
    // stands in for WPF); the shell's services below stand where they would.
    public class PortalSdkModuleTests
    {
        private class ShellPortalService : IPSIPortalService
        {
            public PortalOutPublishDC PublishToPortal(PortalInPublishDC fileListToPublish) { return null; }
        }

        private class ShellBatchService : IPSIPublishtoPortalBatchService
        {
            public PortalLoginResponse CheckLoginUser(string userID, string password) { return null; }

            public PortalOutBatchPublishDC BatchPublishToPortal(PortalInBatchPublishDC batch) { return null; }
        }

        // Loading the portal SDK module runs its controller once, under one work item, and keeps the publish
        // services the shell already offers.
        [Fact]
        public void Load_KeepsTheShellsPublishServicesAndRunsOnce()
        {
            WorkItem root = new WorkItem();
            var portal = new ShellPortalService();
            var batch = new ShellBatchService();
            root.Services.Add<IPSIPortalService>(portal);
            root.Services.Add<IPSIPublishtoPortalBatchService>(batch);

            new Module(root).Load();
            new Module(root).Load();

            Assert.Same(portal, root.Services.Get<IPSIPortalService>());
            Assert.Same(batch, root.Services.Get<IPSIPublishtoPortalBatchService>());
            Assert.Equal(1, root.WorkItems.Count);
        }
    }
}
