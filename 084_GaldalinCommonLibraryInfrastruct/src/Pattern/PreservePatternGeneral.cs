/*
 * Marks one column as preserved, matching its name without regard to case, and can supply a
 * default for rows not yet in a table. PreserveColumn checks the name through IsColumnPreserved
 * first. It writes the default only when the two-argument constructor was used.
 */
using System;
using System.Data;
using Galdalin.CommonLibrary.Infrastructure.Sync.Pattern;

namespace Galdalin.CommonLibrary.Infrastructure.Sync.Pattern
{
    //
    // PreservePatternGeneral
    //

    public class PreservePatternGeneral : IPreservePattern
    {
        private readonly string _columnName;
        private readonly object _columnValueOnAdd;
        /// <summary>
        /// Tells the two constructors apart, so a null default passed explicitly is still written.
        /// </summary>
        private readonly bool _columnValueOnAddSet;

        public PreservePatternGeneral(string columnName)
        {
            _columnName = columnName;
            _columnValueOnAddSet = false;
        }

        public PreservePatternGeneral(string columnName, object defaultValueOnAdd)
        {
            _columnName = columnName;
            _columnValueOnAdd = defaultValueOnAdd;
            _columnValueOnAddSet = true;
        }

        public bool PreserveColumn(DataRow row, string columnName)
        {
            if (!IsColumnPreserved(columnName))
                return false;

            if (_columnValueOnAddSet)
            {
                // Only a Detached row, one not yet in a table, receives the default. Rows already
                // in a table keep their value, yet the method still returns true for them.
                if (row.RowState == DataRowState.Detached)
                    row[columnName] = _columnValueOnAdd;
            }
            return true;
        }

        public bool IsColumnPreserved(string columnName)
        {
            return String.Compare(_columnName, columnName, StringComparison.InvariantCultureIgnoreCase) == 0;
        }
    }
}
