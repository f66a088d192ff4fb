/*
 * Contract that adds an M3IsSelected column, with its values, to a query result table.
 */
using System.Data;

namespace Galdalin.TrialBalance.BL.Models.GroupingListOptions
{
	public interface ITranslateSelectAllQueryResult
	{
		void AddM3IsSelectedColumnAndValues(DataTable table);
	}
}
