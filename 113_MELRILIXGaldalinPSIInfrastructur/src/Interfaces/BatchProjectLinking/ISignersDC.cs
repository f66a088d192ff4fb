/*
 * Wraps a list of Signer entries, the shape of a signer lookup result.
 */
using MELRILIX.Galdalin.PSI.Infrastructure.Consumer.Common;
using System.Collections.Generic;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.BatchProjectLinking
{
    public interface ISignersDC
    {
        List<Signer> Signers { get; set; }
    }
}
