/*
 * Contract for copying a grouping list option from an existing DataRow.
 */
using System.Data;

namespace Galdalin.TrialBalance.BL.Models.GroupingListOptions
{
	public interface ICopyGroupingListOptions
	{
		void CopyRow(DataRow fromRow);
	}
}
