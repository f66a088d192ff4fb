/*
 * Preserves one short column, matched by name without regard to case, and can write a fixed value
 * into it. The name-only constructor clears _columnValueSet, so PreserveColumn then only reports
 * whether the name matches.
 */
using System;
using System.Data;

namespace Galdalin.CommonLibrary.Infrastructure.Sync.Pattern
{
    //
    // PreservePatternShort
    //

    public class PreservePatternShort : IPreservePattern
    {
        private readonly string _columnName;
        private readonly short _columnValue;
        /// <summary>
        /// Starts true so the value constructor leaves it set. A fixed value of 0 is still written
        /// because the flag, not the value, decides.
        /// </summary>
        private readonly bool _columnValueSet = true;

        public PreservePatternShort(string columnName)
        {
            _columnName = columnName;
            _columnValueSet = false;
        }

        public PreservePatternShort(string columnName, short columnValue)
        {
            _columnName = columnName;
            _columnValue = columnValue;
        }

        public bool PreserveColumn(DataRow row, string columnName)
        {
            if (!IsColumnPreserved(columnName))
                return false;

            // The value is assigned on every matching row regardless of row state.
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
