/*
 * Provider-side document publishing: takes a DocInPublishDC file list and returns a
 * DocOutPublishDC.
 */
#region Namespaces

using MELRILIX.Galdalin.PSI.Infrastructure.Provider.Publishing;

#endregion

namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Publishing.Provider
{
    public interface IPSIDocumentService
    {
        DocOutPublishDC PublishToDocument(DocInPublishDC FileListToPublish);
    }
}
