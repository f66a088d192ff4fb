/*
 * Matches a source row and a destination row by one int column. Zero means the identifiers are
 * equal, and the sign of the result orders the rows. A DBNull or a non-int value makes the cast
 * throw.
 */
using System.Collections.Generic;
using System.Data;

namespace Galdalin.CommonLibrary.Infrastructure.Sync.Pattern
{
	public class IdentifierPatternInt : IIdentifierPattern
	{
		private readonly string _columnName;

		public List<string> Columns => new List<string>
		{
			_columnName
		};

		public IdentifierPatternInt(string columnName)
		{
			_columnName = columnName;
		}

		public int DetermineMatch(DataRow rowSource, DataRow rowDestination)
		{
			int sourceValue = (int)rowSource[_columnName];
			int destinationValue = (int)rowDestination[_columnName];
			return sourceValue.CompareTo(destinationValue);
		}
	}
}
