/*
 * Compares a nullable DateTime column of two rows, reading DBNull as null and removing
 * milliseconds from any value that is present. Without the flag, two dates compare normally. A
 * source date against a null returns 1, a null source against a date returns -1, and two nulls
 * return 0.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace Galdalin.CommonLibrary.Infrastructure.Sync.Pattern
{
	public class ComparisonPatternNullableDate : IComparisonPattern
	{
		private readonly string _columnName;

		private readonly bool _sourceWinsIfDifferent;

		public List<string> Columns => new List<string>
		{
			_columnName
		};

		public ComparisonPatternNullableDate(string columnName, bool sourceWinsIfDifferent = false)
		{
			_columnName = columnName;
			_sourceWinsIfDifferent = sourceWinsIfDifferent;
		}

		public int DetermineWinner(DataRow rowSource, DataRow rowDestination)
		{
			DateTime? sourceDate = (rowSource[_columnName] == DBNull.Value) ? ((DateTime?)null) : ((DateTime?)rowSource[_columnName]);
			// The null-conditional operator skips the millisecond removal when the value is null,
			// so .Value is read only for a value that exists.
			sourceDate = sourceDate?.Subtract(new TimeSpan(0, 0, 0, 0, sourceDate.Value.Millisecond));
			DateTime? destinationDate = (rowDestination[_columnName] == DBNull.Value) ? ((DateTime?)null) : ((DateTime?)rowDestination[_columnName]);
			destinationDate = destinationDate?.Subtract(new TimeSpan(0, 0, 0, 0, destinationDate.Value.Millisecond));
			if (_sourceWinsIfDifferent)
			{
				// Lifted != treats two nulls as equal, so null against null returns 0. A null
				// against a date, or a date against a null, returns 1.
				return (sourceDate != destinationDate) ? 1 : 0;
			}
			if (sourceDate.HasValue && destinationDate.HasValue)
			{
				return sourceDate.Value.CompareTo(destinationDate.Value);
			}
			if (sourceDate.HasValue)
			{
				return 1;
			}
			if (destinationDate.HasValue)
			{
				return -1;
			}
			return 0;
		}
	}
}
