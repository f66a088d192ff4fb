using System.Diagnostics.CodeAnalysis;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Constants.Tpi
{
    /// <summary>
    /// Specifies the staff type
    /// </summary>
    public enum StaffType
    {
        /// <summary>
        /// Specifies common staff template
        /// </summary>
        Common = 0
    }
}
