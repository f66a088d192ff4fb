/*
 * Import window: attach a presenter, show, ask for a CSV file path, toggle the wait cursor and
 * show messages.
 */
using System.Windows.Forms;

namespace Galdalin.Engagement.UI.DataMigration.Import
{
    public interface IImportDataView
	{
		void AttachToPresenter(IImportDataPresenter presenter);
		void ShowDialog();
		string GetCsvFile();

		void ShowWaitCursor();
		void HideWaitCursor();
		void ShowMessage(string message, string caption, MessageBoxIcon icon, MessageBoxButtons buttons);
	}
}
