/*
 * Login presenter that handles load and OK and exposes whether login succeeded.
 */
namespace Galdalin.Engagement.UI.Login
{
	public interface ILoginPresenter
	{
		void HandleOk();
		void HandleOnLoad();

		bool Success { get; }
	}
}
