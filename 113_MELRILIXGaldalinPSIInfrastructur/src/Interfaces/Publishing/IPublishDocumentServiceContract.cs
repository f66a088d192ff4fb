/*
 * Document publishing contract with four Publish overloads, picked at compile time by the data
 * contract's static type. Each takes the source processor system ID and returns a PublishStatus.
 */
#region Namespaces

using MELRILIX.Galdalin.PSI.Infrastructure.Constants.Publishing;

#endregion

namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Publishing
{
    public interface IPublishDocumentServiceContract
    {
        PublishStatus Publish(int sourceProcessorSystemId, IPublishToDocDataContract dataContract);

        /// <summary>
        /// IPublishToDocLinkExDataContract extends IPublishToDocDataContract, so a value typed as
        /// the LinkEx interface binds here rather than to the overload above.
        /// </summary>
        PublishStatus Publish(int sourceProcessorSystemId, IPublishToDocLinkExDataContract dataContract);

        PublishStatus Publish(int sourceProcessorSystemId, IPublishMetaDataDataContract dataContract);

        PublishStatus Publish(int sourceProcessorSystemId, IPublishToDocNewLinkExDataContract dataContract);
    }
}
