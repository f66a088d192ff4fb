/*
 * Staff export window: attach a presenter, show staff rows and ask for an export path from a
 * default name. It also fills filter options, sets a mode string, enables or disables export, and
 * shows the wait cursor and messages.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace Galdalin.Engagement.UI.DataMigration.Staff
{
	public interface IStaffExportView
	{
		void AttachToPresenter(IStaffExportPresenter presenter);

		void ShowDialog();
		void SetStaff(List<ExportStaffGridModel> staff);
		string GetExportFilePath(string defaultExportFileName);

		void HideWaitCursor();
		void ShowWaitCursor();
		void Close();

		void SetFilter(List<string>options);

		void SetMode(string mode);

		void EnableExport();

		void DisableExport();

		void ShowMessage(string message, string caption, MessageBoxIcon icon, MessageBoxButtons buttons);
	}
}
