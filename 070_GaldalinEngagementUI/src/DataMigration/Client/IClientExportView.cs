/*
 * Client export window: it receives its presenter and the client grid rows, and toggles the wait
 * cursor. It shows messages through two methods and asks the user for an export path, starting
 * from a default file name.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace Galdalin.Engagement.UI.DataMigration.Client
{
	public interface IClientExportView
	{
		void AttachToPresenter(IClientExportPresenter presenter);
		void SetClients(List<ClientExportGridModel> clients);
		void ShowWaitCursor();
		void HideWaitCursor();
		void Message(string text, string caption);

		void ShowDialog();
		void Close();

		string GetExportFilePath(string defaultExportFileName);

		void ShowMessage(string message, string caption, MessageBoxIcon icon, MessageBoxButtons buttons);
	}
}
