/*
 * Declares a per-row check and a per-column check, both returning bool, on preserving a column.
 */
using System.Data;

namespace Galdalin.CommonLibrary.Infrastructure.Sync.Pattern
{
    public interface IPreservePattern
    {
        bool PreserveColumn(DataRow row, string columnName);
        bool IsColumnPreserved(string columnName);
    }
}
