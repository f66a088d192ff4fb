/*
 * NG filter criteria carrying return groups, signers, offices and return types on top of
 * IBatchLinkFilterBaseDC. Naming IWorkstreamBase again adds no members, since the base interface
 * already extends it.
 */
using System.Collections.Generic;
using MELRILIX.Galdalin.PSI.Infrastructure.Consumer.Common;
using MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Workstream.Consumer;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.BatchProjectLinking
{
    public interface INGBatchLinkFilterDC : IBatchLinkFilterBaseDC, IWorkstreamBase
    {
        List<ReturnGroup> ReturnGroups { get; set; }
        List<Signer> Signers { get; set; }
        List<Office> Offices { get; set; }
        Dictionary<string, string> ReturnTypes { get; set; }

    }
}
