/*
 * Creates the bulk-edit options view, then a presenter bound to that view and a request, so the
 * view must exist first.
 */
namespace Galdalin.Engagement.UI.DefineWorkpaperProperties
{
	public interface IBulkEditOptionsFactory
	{
		IBulkEditOptionsPresenter CreatePresenter(IBulkEditOptionsView view, ShowBulkEditOptionsRequest request);
		IBulkEditOptionsView CreateView();
	}
}
