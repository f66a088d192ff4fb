/*
 * Presenter answering the message dialog's OK and Cancel.
 */
namespace Galdalin.Engagement.UI.DoubleClickCFRBinderMessage
{
	public interface IDoubleClickCfrBinderMessagePresenter
	{
		void Ok();
		void Cancel();
	}
}
