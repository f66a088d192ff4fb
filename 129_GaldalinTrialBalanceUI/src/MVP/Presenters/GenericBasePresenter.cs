/*
 * Base presenter that holds a model, a view and a command context, gives subclasses read-only
 * access to the model and view, and forwards lifetime-scope creation and dependency resolution to
 * the command context.
 */
using Autofac;
using LanteLio.RefactoringTask;
using Galdalin.TrialBalance.BL;

namespace Galdalin.TrialBalance.UI.MVP.Presenters
{
    [DoAsDescribed("Rename and use interfaces")]
    public class GenericBasePresenter<TModel, TView>
    {
        protected readonly TModel _model;
        protected readonly TView _view;

        /// <summary>
        /// The Command Context to be used to resolve all instances and all dependencies
        /// </summary>
        public ICommandContext CommandContext { get; private set; }

        #region Constructor (1)
        protected GenericBasePresenter(ICommandContext commandContext, TModel model, TView view)
        {
            CommandContext = commandContext;
            _model = model;
            _view = view;
        }
        #endregion

        #region Protected Properties (2)
        protected TModel Model { get { return _model; } }
        protected TView View { get { return _view; } }
        #endregion

        /// <summary>
        /// The returned scope is disposable and is not tracked by the presenter.
        /// </summary>
        public ILifetimeScope BeginLifetimeScope()
        {
            return CommandContext.BeginLifetimeScope();
        }

        public T Resolve<T>()
        {
            // Resolves from the context's current LifetimeScope, not from a scope returned by
            // BeginLifetimeScope.
            return CommandContext.LifetimeScope.Resolve<T>();
        }
    }
}
