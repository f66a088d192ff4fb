/*
 * Compares one int column of a source row and a destination row. By default it returns the
 * CompareTo result, whose sign orders the two values. With the flag set, it returns 1 for any
 * difference and 0 for a match, and never returns a negative value.
 */
using System.Collections.Generic;
using System.Data;

namespace Galdalin.CommonLibrary.Infrastructure.Sync.Pattern
{
	public class ComparisonPatternInt : IComparisonPattern
	{
		private readonly string _columnName;

		private readonly bool _sourceWinsIfDifferent;

		public List<string> Columns => new List<string>
		{
			_columnName
		};

		public ComparisonPatternInt(string columnName, bool sourceWinsIfDifferent)
		{
			_columnName = columnName;
			_sourceWinsIfDifferent = sourceWinsIfDifferent;
		}

		public int DetermineWinner(DataRow rowSource, DataRow rowDestination)
		{
			// The cast requires a boxed int, so DBNull or any other type throws
			// InvalidCastException.
			int sourceValue = (int)rowSource[_columnName];
			int destinationValue = (int)rowDestination[_columnName];
			if (_sourceWinsIfDifferent)
			{
				return (sourceValue != destinationValue) ? 1 : 0;
			}
			return sourceValue.CompareTo(destinationValue);
		}
	}
}
