/*
 * Combines several comparison patterns into one. It checks them in list order and returns the
 * first nonzero result, so earlier patterns decide and later ones only break ties. Columns joins
 * every inner pattern's columns in the same order, and an empty list always yields 0.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Galdalin.CommonLibrary.Infrastructure.Sync.Pattern
{
	public class ComparisonPatternMultipleColumn : IComparisonPattern
	{
		private readonly List<IComparisonPattern> _comparisonPatterns;

		public List<string> Columns => _comparisonPatterns.SelectMany((IComparisonPattern ip) => ip.Columns).ToList();

		public ComparisonPatternMultipleColumn(List<IComparisonPattern> comparisonPatterns)
		{
			_comparisonPatterns = comparisonPatterns;
		}

		public int DetermineWinner(DataRow rowSource, DataRow rowDestination)
		{
			foreach (IComparisonPattern item in _comparisonPatterns)
			{
				int result = item.DetermineWinner(rowSource, rowDestination);
				if (result != 0)
				{
					return result;
				}
			}
			return 0;
		}
	}
}
