/*
 * Foundation-side filter criteria: office group IDs, preparers, and a string-to-string map of
 * product types.
 */
using System.Collections.Generic;
using MELRILIX.Galdalin.PSI.Infrastructure.Consumer.Common;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.BatchProjectLinking
{
    public interface IFoundationBatchLinkFilterDC
    {
        List<string> OfficeGroupIDs { get; set; }
        List<Preparer> Preparers { get; set; }
        Dictionary<string, string> ProductType { get; set; }
    }
}
