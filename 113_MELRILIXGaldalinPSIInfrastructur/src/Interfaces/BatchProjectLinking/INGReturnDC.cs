/*
 * One NG return row in a batch link result. It adds signer, office, business unit, name,
 * description and return group text to the shared return fields.
 */
using MELRILIX.Galdalin.PSI.Infrastructure.Consumer.Common;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.BatchProjectLinking
{
    public interface INGReturnDC : IReturnDataBaseDC
    {
        string SignerName { get; set; }
        string OfficeName { get; set; }
        string BusinessUnitName { get; set; }
        string Name { get; set; }
        string ReturnDescription { get; set; }
        string ReturnGroup { get; set; }
    }
}
