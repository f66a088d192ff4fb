/*
 * Base filter-criteria contract for batch project linking. It adds an int tax year and an ErrorDC
 * error slot to the workstream base.
 */
using MELRILIX.Galdalin.PSI.Infrastructure.Consumer.Common;
using MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Workstream.Consumer;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.BatchProjectLinking
{
    public interface IBatchLinkFilterBaseDC : IWorkstreamBase
    {
        int TaxYear { get; set; }
        ErrorDC Error { get; set; }
    }
}
