/*
 * Builds and runs the binder content viewer as a modal dialog. Run opens the shared context,
 * creates the view, both tree view model builders and a presenter that is handed this
 * orchestrator, attaches the presenter to the view and shows it. The view and the context are
 * disposed once the dialog closes. The presenter calls back into ShowDefineWorkpaperProperties to
 * run the workpaper properties flow, and reads request.Results once that call returns.
 */
using Galdalin.Engagement.BL;
using Galdalin.Engagement.BL.Features.AddWorkpapers;
using Galdalin.Engagement.BL.Features.BinderContentView;
using Galdalin.Engagement.UI.DefineWorkpaperProperties;
using PostSharp.Patterns.Diagnostics;

namespace Galdalin.Engagement.UI.BinderContentView
{
    /// <summary>
    /// Orchestrates the UI implementation of BinderContentView.
    /// </summary>
    [Log(AttributeExclude = true)]
    public class BinderContentViewOrchestrator : IBinderContentViewOrchestrator
    {
        readonly SelectedBinder _binder;

        public BinderContentViewOrchestrator(SelectedBinder selectedBinder)
        {
            _binder = selectedBinder;
        }

        public void Run()
        {
            using (var context = Context.Instance)
            {
                using (IBinderContentViewerView view = new BinderContentViewerView())
                {
                    IBinderTreeViewModelBuilder binderTreeViewModelBuilder = new BinderTreeViewModelBuilder();
                    INoteTreeViewModelBuilder noteTreeViewModelBuilder = new NoteTreeViewModelBuilder();

                    IBinderContentViewPresenter presenter =
                        new BinderContentViewPresenter(this, view, _binder, binderTreeViewModelBuilder, noteTreeViewModelBuilder);
                    // The presenter already holds the view from its constructor, but the view also
                    // needs the presenter, so the two are linked here before ShowView, which
                    // blocks until the dialog closes.
                    view.Attach(presenter);
                    presenter.ShowView();
                }
            }
        }

        public void ShowDefineWorkpaperProperties(ShowDefineWorkpaperPropertiesRequest request)
        {
            // A new factory and orchestrator are created for each request rather than kept on this
            // instance.
            new DefineWorkpapersPropertiesFactory().CreateOrchestrator().Run(request);
        }
    }
}
