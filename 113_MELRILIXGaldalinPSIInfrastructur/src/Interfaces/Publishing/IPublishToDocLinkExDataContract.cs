/*
 * Adds a MetadataBaseDataContract to the document publish request, so it still fits wherever
 * IPublishToDocDataContract is expected.
 */
#region Namespaces

using MELRILIX.Galdalin.PSI.Infrastructure.Provider.Common;

#endregion

namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Publishing
{
    public interface IPublishToDocLinkExDataContract : IPublishToDocDataContract
    {
        MetadataBaseDataContract Metadata { get; set; }
    }
}
