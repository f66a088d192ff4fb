/*
 * Portal publishing contract. One Publish call takes the source processor system ID and a portal
 * request and returns a PublishStatus.
 */
#region Namespaces

using MELRILIX.Galdalin.PSI.Infrastructure.Constants.Publishing;

#endregion

namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Publishing
{
    public interface IPublishPortalServiceContract
    {
        PublishStatus Publish(int sourceProcessorSystemId, IPublishToPortalDataContract dataContract);
    }
}
