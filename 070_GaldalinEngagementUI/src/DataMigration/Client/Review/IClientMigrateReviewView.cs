/*
 * Client migration review window: shows engagement clients and candidate matches in two grids and
 * updates each grid separately. It sets a status line, a default match filter type and a list of
 * match filters, and returns the user's DialogResult from message prompts.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace Galdalin.Engagement.UI.DataMigration.Client.Review
{
	public interface IClientMigrateReviewView
	{
		void AttachToPresenter(IClientMigrateReviewPresenter clientMigrateReviewPresenter);
		void ShowWaitCursor();
		void HideWaitCursor();
		DialogResult ShowMessage(string message, string caption, MessageBoxIcon icon, MessageBoxButtons buttons);
		void SetClients(List<EngagementClientGridModel> clients);
		void SetMatches(ICollection<AxcessClientGridModel> modelAxcessClients);
		void UpdateClientGrid();
		void UpdateMatchGrid();
		void SetStatus(string text);
		void SetMatchFilterTypeDefault();
		void SetMatchFilters(List<object> filters);
	}
}
