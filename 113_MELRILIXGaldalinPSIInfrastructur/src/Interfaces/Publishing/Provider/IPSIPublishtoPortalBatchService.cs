/*
 * Provider-side batch portal publishing. CheckLoginUser takes a user ID and password and returns a
 * PortalLoginResponse, and BatchPublishToPortal takes a batch request and returns a batch result.
 */
#region Namespaces

using MELRILIX.Galdalin.PSI.Infrastructure.Provider.Publishing;

#endregion

namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Publishing.Provider
{
    public interface IPSIPublishtoPortalBatchService
    {
        PortalLoginResponse CheckLoginUser(string userID, string password);

        PortalOutBatchPublishDC BatchPublishToPortal(PortalInBatchPublishDC Batch);
    }
}
