/*
 * Compares one DateTime column of a source row and a destination row, with milliseconds removed
 * from both first. By default it returns the sign of the comparison, positive when the source is
 * later. With the flag set, it returns 1 for any difference and 0 for a match, and never returns a
 * negative value.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace Galdalin.CommonLibrary.Infrastructure.Sync.Pattern
{
	public class ComparisonPatternDate : IComparisonPattern
	{
		private readonly string _columnName;

		private readonly bool _sourceWinsIfDifferent;

		public List<string> Columns => new List<string>
		{
			_columnName
		};

		public ComparisonPatternDate(string columnName, bool sourceWinsIfDifferent = false)
		{
			_columnName = columnName;
			_sourceWinsIfDifferent = sourceWinsIfDifferent;
		}

		public int DetermineWinner(DataRow rowSource, DataRow rowDestination)
		{
			DateTime sourceDate = (DateTime)rowSource[_columnName];
			// Only the Millisecond part is removed, so 10:00:00.400 and 10:00:00.000 compare
			// equal. Ticks below one millisecond remain.
			sourceDate = sourceDate.Subtract(new TimeSpan(0, 0, 0, 0, sourceDate.Millisecond));
			DateTime destinationDate = (DateTime)rowDestination[_columnName];
			destinationDate = destinationDate.Subtract(new TimeSpan(0, 0, 0, 0, destinationDate.Millisecond));
			if (_sourceWinsIfDifferent)
			{
				return (sourceDate != destinationDate) ? 1 : 0;
			}
			return sourceDate.CompareTo(destinationDate);
		}
	}
}
