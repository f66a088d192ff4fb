// Stands in for Melrilix.ProSystemFx.Security.GaldalinPrincipal and
// Melrilix.ProSystemFx.Security.Authorization.License.WorkProduct of the platform's sign-in library. There is no
// sign-in or licence server here: the signed-in user and the firm hold no licence, so every check answers false.
namespace Melrilix.ProSystemFx.Security
{
    using Melrilix.ProSystemFx.Security.Authorization.License;

    public partial class GaldalinUser
    {
        private readonly GaldalinPrincipal _principal = new GaldalinPrincipal();

        public GaldalinPrincipal GaldalinPrincipal
        {
            get { return _principal; }
        }
    }

    public class GaldalinPrincipal
    {
        /// <summary>Whether the user holds a licence for the product: no licence server, so never.</summary>
        public bool IsUserLicensed(WorkProduct workProduct)
        {
            return false;
        }

        /// <summary>Whether the user's firm holds a licence for the product: no licence server, so never.</summary>
        public bool IsAccountLicensed(WorkProduct workProduct)
        {
            return false;
        }
    }
}

namespace Melrilix.ProSystemFx.Security.Authorization.License
{
    public enum WorkProduct
    {
        GaldalinDocumentStandard,
        GaldalinDocumentComplete,
        GaldalinDocumentTrialMode,
        GaldalinPortalPortal,
        GaldalinPortalCoreSuite,
        GaldalinWorkstreamProject,
        GaldalinWorkstreamSuite
    }
}
