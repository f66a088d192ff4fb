/*
 * Matches a source row and a destination row by one byte column. Zero means the identifiers are
 * equal, and the sign of the result orders the rows. A DBNull or a non-byte value makes the cast
 * throw.
 */
using System.Collections.Generic;
using System.Data;

namespace Galdalin.CommonLibrary.Infrastructure.Sync.Pattern
{
	public class IdentifierPatternByte : IIdentifierPattern
	{
		private readonly string _columnName;

		public List<string> Columns => new List<string>
		{
			_columnName
		};

		public IdentifierPatternByte(string columnName)
		{
			_columnName = columnName;
		}

		public int DetermineMatch(DataRow rowSource, DataRow rowDestination)
		{
			byte sourceValue = (byte)rowSource[_columnName];
			byte destinationValue = (byte)rowDestination[_columnName];
			return sourceValue.CompareTo(destinationValue);
		}
	}
}
