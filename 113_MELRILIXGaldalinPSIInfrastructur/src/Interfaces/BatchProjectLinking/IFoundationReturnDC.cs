/*
 * One Foundation client row in a batch link result, identified by a non-nullable client GUID.
 */
using System;
using MELRILIX.Galdalin.PSI.Infrastructure.Consumer.Common;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.BatchProjectLinking
{
    public interface IFoundationReturnDC
    {
        Guid FoundationClientGuid { get; set; }
        string ClientName { get; set; }
        string OfficeGroup { get; set; }
        string PreparerName { get; set; }
    }
}
