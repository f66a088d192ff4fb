using Melrilix.Portal.UI.UserOptions;
using Melrilix.Portal.UI.UserOptions.Common;
using Microsoft.Practices.CompositeUI;
using Xunit;

namespace Melrilix.Portal.UI.UserOptions.Tests
{
    public class UserOptionsModuleTests
    {
        // The signed-in user's firm holds no licence here, so the module adds nothing to the shell.
        [Fact]
        public void Load_WithoutStandAlonePortalLicence_AddsNoPortalOptions()
        {
            WorkItem root = new WorkItem();

            new Module(root).Load();

            Assert.Equal(0, root.WorkItems.Count);
        }

        /// <summary>
        /// With no licences present, all three checks must refuse. The Load test above relies on
        /// the stand-alone portal check refusing.
        /// </summary>
        [Fact]
        public void LicenceRules_WithNoLicences_RefuseEveryPortalAndDocumentCheck()
        {
            Assert.False(SecurityHelper.IsAccountLicensedForStandAlonePortal());
            Assert.False(SecurityHelper.IsAccountLicensedForIntegratedPortal());
            Assert.False(SecurityHelper.IsDocumentLicensed());
        }
    }
}
