/*
 * Wraps a list of Office entries, the shape of an offices lookup result.
 */
using MELRILIX.Galdalin.PSI.Infrastructure.Consumer.Common;
using System.Collections.Generic;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.BatchProjectLinking
{
    public interface IOfficesDC
    {
        List<Office> Offices { get; set; }
    }
}
