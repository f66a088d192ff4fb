using System.Diagnostics.CodeAnalysis;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Constants.Tpi
{
    /// <summary>
    /// Specifies the level to which the value map is fully/partially mapped.
    /// </summary>
    public enum ValueMapLevel
    {
        /// <summary>
        /// Specifies no child found so mandatory data is not available.
        /// </summary>
        NotMapped = 0,
        /// <summary>
        /// Specifies that child node is present but mandatory child is missing.
        /// </summary>
        PartiallyMapped = 1,
        /// <summary>
        /// Specifies that all mandatory data is available.
        /// </summary>
        FullyMapped = 2
    }
}
