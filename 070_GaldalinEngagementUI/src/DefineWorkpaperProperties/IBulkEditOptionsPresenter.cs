/*
 * Bulk-edit options presenter: show, refresh, set an OK or Cancel result, show help for a handle,
 * and react to roll-forward and tab changes.
 */
using Galdalin.Engagement.BL.Entities.Enums;

namespace Galdalin.Engagement.UI.DefineWorkpaperProperties
{
	public interface IBulkEditOptionsPresenter
	{
		void ShowView();
		void RefreshView();
		void SetResultsOk();
		void SetResultsCancel();
		void ShowHelp(nint handle);

		void SelectedRollForwardChanged();

		void SelectedTabChanged();
	}
}
