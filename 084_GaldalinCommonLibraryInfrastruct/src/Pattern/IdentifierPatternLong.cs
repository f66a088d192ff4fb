/*
 * Matches a source row and a destination row by one long column. Zero means the identifiers are
 * equal, and the sign of the result orders the rows. A DBNull or a non-long value makes the cast
 * throw.
 */
using System.Collections.Generic;
using System.Data;

namespace Galdalin.CommonLibrary.Infrastructure.Sync.Pattern
{
	public class IdentifierPatternLong : IIdentifierPattern
	{
		private readonly string _columnName;

		public List<string> Columns => new List<string>
		{
			_columnName
		};

		public IdentifierPatternLong(string columnName)
		{
			_columnName = columnName;
		}

		public int DetermineMatch(DataRow rowSource, DataRow rowDestination)
		{
			long sourceValue = (long)rowSource[_columnName];
			long destinationValue = (long)rowDestination[_columnName];
			return sourceValue.CompareTo(destinationValue);
		}
	}
}
