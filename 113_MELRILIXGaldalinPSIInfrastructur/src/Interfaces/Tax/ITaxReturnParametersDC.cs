using System;
using MELRILIX.Galdalin.PSI.Infrastructure.Common;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Tax
{
    public interface ITaxReturnParametersDC : ITaxBase
    {
        /// <summary>
        /// To be used to uniquely identify the return. 
        /// </summary>
        Guid ReturnGuid { get; set; }
        /// <summary>
        /// Says which operation to run on the return named by ReturnGuid.
        /// </summary>
        TaxOperation TaxOperation { get; set; }
    }
}
