/*
 * Presenter for a sync conflict detail view; its one member refreshes the view.
 */
namespace Galdalin.Engagement.UI.Features.Sync.Binder
{
	public interface IConflictDetailPresenter
	{
		void RefreshView();
	}
}
