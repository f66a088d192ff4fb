using System;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Tpi
{
    /// <summary>
    /// Provides common methods for StaffColumn
    /// </summary>
    public interface IStaffColumn : IColumn
    {
        /// <summary>
        /// Clones the specified staff column
        /// </summary>
        /// <returns>Object of StaffColumn</returns>
        IStaffColumn Clone();

    }
}
