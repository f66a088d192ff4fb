/*
 * Matches a source row and a destination row by one Guid column. Zero means the identifiers are
 * equal. Otherwise the sign follows Guid.CompareTo's ordering. A DBNull or a non-Guid value makes
 * the cast throw.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace Galdalin.CommonLibrary.Infrastructure.Sync.Pattern
{
	public class IdentifierPatternGuid : IIdentifierPattern
	{
		private readonly string _columnName;

		public List<string> Columns => new List<string>
		{
			_columnName
		};

		public IdentifierPatternGuid(string columnName)
		{
			_columnName = columnName;
		}

		public int DetermineMatch(DataRow rowSource, DataRow rowDestination)
		{
			Guid sourceValue = (Guid)rowSource[_columnName];
			Guid destinationValue = (Guid)rowDestination[_columnName];
			return sourceValue.CompareTo(destinationValue);
		}
	}
}
