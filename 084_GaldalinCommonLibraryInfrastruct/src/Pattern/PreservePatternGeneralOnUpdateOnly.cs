/*
 * Reports one column as preserved, matching its name without regard to case, but only for rows
 * that are Modified or Unchanged. It never writes to the row.
 */
using System;
using System.Data;
using Galdalin.CommonLibrary.Infrastructure.Sync.Pattern;

namespace Galdalin.CommonLibrary.Infrastructure.Sync.Pattern
{
    //
    // PreservePatternGeneralOnUpdateOnly
    //

    public class PreservePatternGeneralOnUpdateOnly : IPreservePattern
    {
        private readonly string _columnName;

        public PreservePatternGeneralOnUpdateOnly(string columnName)
        {
            _columnName = columnName;
        }

        public bool PreserveColumn(DataRow row, string columnName)
        {
            if (!IsColumnPreserved(columnName))
                return false;

            // Added, Deleted and Detached rows return false even when the name matches. For
            // example, a Detached row with a matching column gives false, so the column is not
            // kept for new rows.
            if (row.RowState != DataRowState.Modified && row.RowState != DataRowState.Unchanged)
                return false;

            return true;
        }

        public bool IsColumnPreserved(string columnName)
        {
            return String.Compare(_columnName, columnName, StringComparison.InvariantCultureIgnoreCase) == 0;
        }
    }
}
