using System.Diagnostics.CodeAnalysis;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Constants.Tpi
{
    /// <summary>
    /// Specifies the tye of value map which the source column can have.
    /// </summary>
    public enum ValueMapType
    {
        /// <summary>
        /// Specifies that no value map is required ie., direct value can be mapped.
        /// </summary>
        NotApplicable = 0,
        /// <summary>
        /// Specifies that value map is optional.
        /// </summary>
        Optional = 1,
        /// <summary>
        /// Specifies that value map is mandatory.
        /// </summary>
        Mandatory = 2
    }
}
