/*
 * Publishes document metadata, taking a MetaDataInPublishDC and returning a MetaDataOutPublishDC.
 */
#region Namespaces

using MELRILIX.Galdalin.PSI.Infrastructure.Provider.Publishing;

#endregion

namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Publishing
{
    public interface IPublishDocMetaDataServiceContract
    {
        MetaDataOutPublishDC PublishMetaData(MetaDataInPublishDC dataContract);
    }
}
