/*
 * Conflict presenter: refresh and view details; OK and Cancel each return a bool.
 */
namespace Galdalin.Engagement.UI.Features.Sync.Binder
{
	public interface IConflictPresenter
	{
		void RefreshView();
		void HandleViewDetails();
		bool HandleOk();
		bool HandleCancel();
	}
}
