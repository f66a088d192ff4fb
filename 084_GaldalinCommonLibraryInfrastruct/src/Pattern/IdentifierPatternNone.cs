/*
 * An identifier pattern that reads no columns and reports a match (0) for every pair of rows.
 */
using System.Collections.Generic;
using System.Data;

namespace Galdalin.CommonLibrary.Infrastructure.Sync.Pattern
{
	public class IdentifierPatternNone : IIdentifierPattern
	{
		public List<string> Columns => new List<string>();

		public int DetermineMatch(DataRow rowSource, DataRow rowDestination)
		{
			return 0;
		}
	}
}
