/*
 * Contract for importing grouping list options from a named file into a DataTable.
 */
using System.Data;

namespace Galdalin.TrialBalance.BL.Models.GroupingListOptions
{
	public interface IImportGroupingListOptions
	{
		void Import(string importFileName, DataTable table);
	}
}
