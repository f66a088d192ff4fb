/*
 * Preserves one long column, matched by name without regard to case, and can force a fixed value
 * into it. PreserveColumn returns true for a matching name and false otherwise, whether or not a
 * value is written.
 */
using System;
using System.Data;
using Galdalin.CommonLibrary.Infrastructure.Sync.Pattern;

namespace Galdalin.CommonLibrary.Infrastructure.Sync.Pattern
{
    //
    // PreservePatternLong
    //

    public class PreservePatternLong : IPreservePattern
    {
        private readonly string _columnName;
        private readonly long _columnValue;
        /// <summary>
        /// Starts true so only the name-only constructor has to clear it. The flag, not the value,
        /// tells "no value" apart from a fixed value of zero.
        /// </summary>
        private readonly bool _columnValueSet = true;

        public PreservePatternLong(string columnName)
        {
            _columnName = columnName;
            _columnValueSet = false;
        }

        public PreservePatternLong(string columnName, long columnValue)
        {
            _columnName = columnName;
            _columnValue = columnValue;
        }

        public bool PreserveColumn(DataRow row, string columnName)
        {
            if (!IsColumnPreserved(columnName))
                return false;

            // The value is written regardless of row state; for example, with 5 every matching row
            // ends up holding 5 in that column.
            if (_columnValueSet)
                row[columnName] = _columnValue;

            return true;
        }

        public bool IsColumnPreserved(string columnName)
        {
            return String.Compare(_columnName, columnName, StringComparison.InvariantCultureIgnoreCase) == 0;
        }
    }
}
