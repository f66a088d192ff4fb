/*
 * Document publish request whose file list holds IDocFileInfoDataContract entries, each with its
 * own GUID. It also carries the entity type and GUID, the work object GUID, and string classifiers
 * for tax year, country, tax system, client and document class, subclass and type.
 */
#region Namespaces

using System;

#endregion

namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Publishing
{
    public interface IPublishToDocDataContract : IPublishBaseDataContract<IDocFileInfoDataContract>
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
    }
}
