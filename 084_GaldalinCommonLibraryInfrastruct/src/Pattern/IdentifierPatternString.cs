/*
 * Compares one named column between a source row and a destination row as text. Columns returns
 * that single column in a new one-item list on each read.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Galdalin.CommonLibrary.Infrastructure.Sync.Pattern;

namespace Galdalin.CommonLibrary.Infrastructure.Sync.Pattern
{
    //
    // IdentifierPatternString
    //

    public class IdentifierPatternString : IIdentifierPattern
    {
        private readonly string _columnName;

        public IdentifierPatternString(string columnName)
        {
            _columnName = columnName;
        }

        public List<string> Columns { get { return new List<string> {_columnName}; } }

        public int DetermineMatch(DataRow rowSource, DataRow rowDestination)
        {
            var sourceValue = rowSource[_columnName].ToString();
            var destinationValue = rowDestination[_columnName].ToString();
            // Both values pass through ToString, so a DBNull becomes an empty string. The
            // culture-sensitive compare returns negative, zero or positive; for example, "a"
            // against "b" gives a negative number.
            return String.Compare(sourceValue, destinationValue, StringComparison.CurrentCulture);
        }
    }
}
