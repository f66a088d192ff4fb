using System.Collections.Generic;
using Galdalin.TrialBalance.Import.Common;
using Galdalin.TrialBalance.Import.Csa;
using Galdalin.TrialBalance.Import.Groupings;

namespace Galdalin.TrialBalance.Import.Syvofen
{
	/// <summary>
	/// Records the results of an import.
	/// </summary>
	public class SyvofenImportResult : ISyvofenImportResult, IBaseImportResult, IRoundingImportResult
	{
		/// <summary>
		/// The name of the tax groupings list, if imported, or null if no tax grouping list was imported.
		/// </summary>
		public string TaxGroupingListName { get; set; }
		/// <summary>
		/// The grouping list name pairs that were imported.
		/// </summary>
		public List<GroupingListNamePair> GroupingListNamePairs { get; set; }
		/// <summary>
		/// The number of the rounding account, or null.
		/// </summary>
		public string RoundingAccountNumber { get; set; }
		/// <summary>
		/// The description of the rounding account, or null if it is not set.
		/// </summary>
		public string RoundingAccountDescription { get; set; }
		/// <summary>
		/// The value of the rounding amount, or null if it is not set.
		/// </summary>
		public string RoundingAmount { get; set; }
		/// <summary>
		/// The number of accounts imported.
		/// </summary>
		public int NumberOfAccountsImported { get; set; }
	}
}
