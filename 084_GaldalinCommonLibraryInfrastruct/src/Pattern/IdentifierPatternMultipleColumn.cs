/*
 * Treats several identifier patterns as one composite key. It compares them in list order and
 * returns the first nonzero result, so rows match only when every part returns 0. Columns joins
 * the inner columns in the same order, and an empty list matches every pair.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Galdalin.CommonLibrary.Infrastructure.Sync.Pattern
{
	public class IdentifierPatternMultipleColumn : IIdentifierPattern
	{
		private readonly List<IIdentifierPattern> _identifierPatterns;

		public List<string> Columns => _identifierPatterns.SelectMany((IIdentifierPattern ip) => ip.Columns).ToList();

		public IdentifierPatternMultipleColumn(List<IIdentifierPattern> identifierPatterns)
		{
			_identifierPatterns = identifierPatterns;
		}

		public int DetermineMatch(DataRow rowSource, DataRow rowDestination)
		{
			foreach (IIdentifierPattern item in _identifierPatterns)
			{
				int result = item.DetermineMatch(rowSource, rowDestination);
				if (result != 0)
				{
					return result;
				}
			}
			return 0;
		}
	}
}
