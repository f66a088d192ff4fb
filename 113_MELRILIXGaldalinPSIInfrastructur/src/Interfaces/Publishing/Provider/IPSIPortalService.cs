/*
 * Provider-side portal publishing: takes a PortalInPublishDC file list and returns a
 * PortalOutPublishDC.
 */
#region Namespaces

using MELRILIX.Galdalin.PSI.Infrastructure.Provider.Publishing;

#endregion

namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Publishing.Provider
{
    public interface IPSIPortalService
    {
        PortalOutPublishDC PublishToPortal(PortalInPublishDC FileListToPublish);
    }
}
