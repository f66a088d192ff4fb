/*
 * Runs the binder content view and opens workpaper property definition for a given request.
 */
using Galdalin.Engagement.BL.Features.AddWorkpapers;

namespace Galdalin.Engagement.UI.BinderContentView
{
	public interface IBinderContentViewOrchestrator
	{
		void Run();
		void ShowDefineWorkpaperProperties(ShowDefineWorkpaperPropertiesRequest request);
	}
}
