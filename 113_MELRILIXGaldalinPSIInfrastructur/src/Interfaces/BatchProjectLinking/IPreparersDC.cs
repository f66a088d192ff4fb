/*
 * Wraps a list of Preparer entries, the shape of a preparer lookup result.
 */
using MELRILIX.Galdalin.PSI.Infrastructure.Consumer.Common;
using System.Collections.Generic;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.BatchProjectLinking
{
    public interface IPreparersDC
    {
        List<Preparer> Preparers { get; set; }
    }
}
