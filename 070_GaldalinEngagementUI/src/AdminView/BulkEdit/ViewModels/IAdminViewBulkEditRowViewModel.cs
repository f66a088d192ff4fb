/*
 * One bulk-edit grid row: text, an Avail count, an item id and a settable selection flag.
 */
using DevExpress.XtraEditors.Controls;

namespace Galdalin.Engagement.UI.AdminView.BulkEdit.ViewModels
{
	public interface IAdminViewBulkEditRowViewModel
	{
		string DisplayText { get; }

		int Avail { get; }

		string ItemId { get; }

		bool IsSelected { get; set; }
		
	}
}
