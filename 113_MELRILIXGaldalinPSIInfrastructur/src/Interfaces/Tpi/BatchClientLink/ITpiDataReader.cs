using System.Collections.Generic;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Tpi.BatchClientLink
{
    /// <summary>
    /// Interface for customer provided functionality.
    /// </summary>
    public interface ITpiDataReader
    {
        /// <summary>
        /// Returns the column layout of the named file, which callers can use to interpret rows
        /// returned by GetData for the same file.
        /// </summary>
        List<IColumn> GetSchema(string fileName);
        /// <summary>
        /// Reads the rows of the named file; the same file name given to GetSchema describes the
        /// columns of this result.
        /// </summary>
        IReadFileResult GetData(string fileName);
    }
}
