/*
 * Preserves one Guid column, matched by name without regard to case. It can write a fixed Guid on
 * every call, or a new Guid for rows not yet in a table. The constructor used sets _columnValueSet
 * and _generateValueForNewRows, which choose between these. PreserveColumn returns true whenever
 * the name matches, whether or not it writes.
 */
using System;
using System.Data;
using Galdalin.CommonLibrary.Infrastructure.Sync.Pattern;

namespace Galdalin.CommonLibrary.Infrastructure.Sync.Pattern
{
    //
    // PreservePatternGuid
    //

    public class PreservePatternGuid : IPreservePattern
    {
        private readonly string _columnName;
        private readonly Guid _columnValue = Guid.Empty;
        /// <summary>
        /// Starts true so the fixed-value constructor needs no assignment; the other two
        /// constructors clear it.
        /// </summary>
        private readonly bool _columnValueSet = true;
        private readonly bool _generateValueForNewRows;

        public PreservePatternGuid(string columnName)
        {
            _columnName = columnName;
            _columnValueSet = false;
        }

        public PreservePatternGuid(string columnName, Guid columnValue)
        {
            _columnName = columnName;
            _columnValue = columnValue;
        }

        public PreservePatternGuid(string columnName, bool generateValueForNewRows)
        {
            _columnName = columnName;
            _generateValueForNewRows = generateValueForNewRows;
            _columnValueSet = false;
        }

        public bool PreserveColumn(DataRow row, string columnName)
        {
            if (!IsColumnPreserved(columnName))
                return false;

            if (_columnValueSet)
            {
                // The fixed value overwrites the column on every matching row, whatever its state.
                row[columnName] = _columnValue;
            }
            else
            {
                // New Guids go only to Detached rows, and only when the third constructor received
                // true. With the name-only constructor nothing is ever written.
                if (_generateValueForNewRows && row.RowState == DataRowState.Detached)
                    row[columnName] = Guid.NewGuid();
            }
            return true;
        }

        public bool IsColumnPreserved(string columnName)
        {
            return String.Compare(_columnName, columnName, StringComparison.InvariantCultureIgnoreCase) == 0;
        }
    }
}
