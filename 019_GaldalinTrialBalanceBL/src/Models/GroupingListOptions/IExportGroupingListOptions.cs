/*
 * Contract that builds an export file name for a row and exports that row to a named file.
 */
using System.Data;

namespace Galdalin.TrialBalance.BL.Models.GroupingListOptions
{
	public interface IExportGroupingListOptions
	{
		string BuildExportFileName(DataRow activeRow);
		void ProcessExporting(string fileName, DataRow activeRow);
	}
}
