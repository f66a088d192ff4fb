/*
 * Runs the define-workpaper-properties dialog for one request inside a scope over
 * Context.Instance. The factory builds the view and a presenter that receives this orchestrator,
 * the view and the request. The view is disposed when the presenter's ShowView returns, and the
 * context is disposed after that.
 */
using Galdalin.Engagement.BL;
using Galdalin.Engagement.BL.Features.AddWorkpapers;

namespace Galdalin.Engagement.UI.DefineWorkpaperProperties
{
    public class DefineWorkpaperPropertiesOrchestrator : IDefineWorkpaperPropertiesOrchestrator
    {
        private readonly IDefineWorkpapersPropertiesFactory _factory;
        public DefineWorkpaperPropertiesOrchestrator(IDefineWorkpapersPropertiesFactory factory)
        {
            _factory = factory;
        }

        public void Run(ShowDefineWorkpaperPropertiesRequest request)
        {
            using (Context.Instance)
            {
                using (var view = _factory.CreateView())
                {
                    var presenter = _factory.CreatePresenter(this, view, request);
                    // The presenter is attached before ShowView so the view can forward user
                    // events to it.
                    view.Attach(presenter);
                    presenter.ShowView();
                }
            }
        }
    }
}
