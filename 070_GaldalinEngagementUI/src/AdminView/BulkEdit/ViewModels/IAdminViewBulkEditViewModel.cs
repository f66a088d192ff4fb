/*
 * Supplies a bulk-edit form's title, text, column captions and rows, then runs the bulk action on
 * the rows the caller passes as selected.
 */
using System.Collections.Generic;

namespace Galdalin.Engagement.UI.AdminView.BulkEdit.ViewModels
{
	public interface IAdminViewBulkEditViewModel
	{
		string FormTitle { get; }
		string FormText { get; }
		List<string> ColumnCaptions { get; }
		List<IAdminViewBulkEditRowViewModel> RowViewModels { get; }

		bool ExecuteBulkAction(List<IAdminViewBulkEditRowViewModel> selectedRows);
	}
}
