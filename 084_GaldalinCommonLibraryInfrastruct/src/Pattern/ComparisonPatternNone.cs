/*
 * A comparison pattern that reads no columns and returns 0 for every pair of rows.
 */
using System.Collections.Generic;
using System.Data;

namespace Galdalin.CommonLibrary.Infrastructure.Sync.Pattern
{
	public class ComparisonPatternNone : IComparisonPattern
	{
		public List<string> Columns => new List<string>();

		public int DetermineWinner(DataRow rowSource, DataRow rowDestination)
		{
			return 0;
		}
	}
}
