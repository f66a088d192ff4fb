/*
 * Wraps a list of ReturnGroup entries, the shape of a return group lookup result.
 */
using MELRILIX.Galdalin.PSI.Infrastructure.Consumer.Common;
using System.Collections.Generic;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.BatchProjectLinking
{
    public interface IReturnGroupsDC
    {
        List<ReturnGroup> ReturnGroups { get; set; }
    }
}
