/*
 * Facade contract for the grouping list options grid. It supplies the grid DataView and takes the
 * active DataRow for copy, delete, export, and for name, id, sequence and M3 edits. Validate
 * methods take the proposed text, separately from Save methods that take only the row. The CanEdit
 * methods decide per row whether its id, name or M3 selection may be edited. Here
 * ValidateM3StatusChanges takes a string value.
 */
using System.Data;

namespace Galdalin.TrialBalance.BL.Models.GroupingListOptions
{
	public interface IGroupingListOptionsModel
	{
		DataView GetGridData();
		void Copy(DataRow fromRow);
		void Delete(DataRow activeRow);
		CreateResult Create(DataTable dataTable);
		bool IsM3Applicable(DataTable table);
		void SaveM3StatusChanges(DataRow activeRow);

		void Import(string importFileName, DataTable table);
		void ProcessExporting(string fileName, DataRow activeRow);
		string ReplaceExportFileName(DataRow activeRow);

		bool ValidateNameChange(DataRow activeRow, string newName, bool suppressMessages);
		void SaveNameChanges(DataRow activeRow);
		void SaveIdChanges(DataRow activeRow);
		int IsAnyUSTaxExist();
		void SaveSequenceChanges(DataRow activeRow);
		bool ValidateIdChanges(DataRow activeRow, string newId);
		bool ValidateM3StatusChanges(DataRow activeRow, string newValue);
		bool IsM3StatusProcessable(DataRow row);
		void CancelNameEdit(DataRow row);
		bool CanEditId(DataRow row);
		bool CanEditM3Selected(DataRow row);
		bool CanEditName(DataRow row);
	}
}
