/*
 * Preserves no column: both methods return false for every row and name, and the row is never
 * touched.
 */
using System.Data;
using Galdalin.CommonLibrary.Infrastructure.Sync.Pattern;

namespace Galdalin.CommonLibrary.Infrastructure.Sync.Pattern
{
    //
    // PreservePatternNone
    //

    public class PreservePatternNone : IPreservePattern
    {
        public bool PreserveColumn(DataRow row, string columnName)
        {
            return false;
        }

        public bool IsColumnPreserved(string columnName)
        {
            return false;
        }
    }
}
