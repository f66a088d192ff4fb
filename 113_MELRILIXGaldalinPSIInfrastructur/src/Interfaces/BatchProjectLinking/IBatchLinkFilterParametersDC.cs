/*
 * Filter and paging parameters for a batch project link search, built on the workstream base.
 */
using System;
using MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Workstream.Consumer;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.BatchProjectLinking
{
    public interface IBatchLinkFilterParametersDC : IWorkstreamBase
    {
        int TaxYear { get; set; }
        string TaxProduct { get; set; }
        string OfficeGroupID { get; set; }
        string PreparerID { get; set; }
        /// <summary>
        /// Return group, office and business unit IDs are nullable GUIDs, while office group,
        /// preparer and signer IDs are plain strings.
        /// </summary>
        Guid? ReturnGroupID { get; set; }
        string SignerCode { get; set; }
        Guid? OfficeID { get; set; }
        Guid? BusinessUnitID { get; set; }

        /// <summary>
        /// Paging values for the return list query.
        /// </summary>
        int PageSize { get; set; }
        int PageIndex { get; set; }
    }
}
