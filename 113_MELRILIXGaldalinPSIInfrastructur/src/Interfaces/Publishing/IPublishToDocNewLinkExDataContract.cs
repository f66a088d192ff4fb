/*
 * Document publish request with the same fields as the LinkEx contract. It is built directly on
 * IPublishBaseDataContract, so its file list holds IDocAdditionalFileInfoDataContract entries that
 * add a description.
 */
#region Namespaces

using MELRILIX.Galdalin.PSI.Infrastructure.Provider.Common;
using System;

#endregion

namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Publishing
{
    /// <summary>
    /// Not deriving from IPublishToDocDataContract means it is not assignable to that type and
    /// binds only to its own Publish overload.
    /// </summary>
    public interface IPublishToDocNewLinkExDataContract :
        IPublishBaseDataContract<IDocAdditionalFileInfoDataContract>
    {
        int EntityType { get; set; }

        Guid EntityGuid { get; set; }

        Guid WorkObjectGuid { get; set; }

        string TaxYear { get; set; }

        string CountryCode { get; set; }

        string TaxSystem { get; set; }

        string ClientID { get; set; }

        string DocumentClass { get; set; }

        string DocumentSubClass { get; set; }

        string DocumentType { get; set; }

        MetadataBaseDataContract Metadata { get; set; }
    }
}
