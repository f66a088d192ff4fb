/*
 * Engagement publishing contract. One Publish call takes the source processor system ID and an
 * engagement request and returns a PublishStatus.
 */
#region Namespaces

using MELRILIX.Galdalin.PSI.Infrastructure.Constants.Publishing;

#endregion

namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Publishing
{
    public interface IPublishEngagementServiceContract
    {
        PublishStatus Publish(int sourceProcessorSystemId, IPublishToEngDataContract dataContract);
    }
}
