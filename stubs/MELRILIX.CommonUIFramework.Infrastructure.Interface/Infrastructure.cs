// Stands in for MELRILIX.CommonUIFramework.Infrastructure.Interface: the work item that owns a module controller,
// the controller and presenter bases, and the shell's authentication and user options window services.
using System;
using Microsoft.Practices.CompositeUI;

namespace MELRILIX.CommonUIFramework.Infrastructure.Interface
{
    /// <summary>A work item that builds its controller when it is added.</summary>
    public sealed class ControlledWorkItem<TController> : WorkItem
    {
        private TController _controller;

        public TController Controller
        {
            get { return _controller; }
        }

        public override void OnBuiltUp(string id)
        {
            base.OnBuiltUp(id);
            _controller = (TController)ObjectFactory.BuildNew(typeof(TController), this, null);
            Items.Add(_controller, Guid.NewGuid().ToString());
        }
    }

    /// <summary>Base of a module controller; the builder injects its work item.</summary>
    public abstract class WorkItemController : IDisposable
    {
        private WorkItem _workItem;

        [ServiceDependency]
        public WorkItem WorkItem
        {
            get { return _workItem; }
            set { _workItem = value; }
        }

        public virtual void Run()
        {
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
        }
    }

    /// <summary>Base of a view's presenter; the builder injects its work item and the view sets itself.</summary>
    public abstract class Presenter<TView> : IDisposable
    {
        private TView _view;
        private WorkItem _workItem;

        public TView View
        {
            get { return _view; }
            set
            {
                _view = value;
                OnViewSet();
            }
        }

        [ServiceDependency]
        public WorkItem WorkItem
        {
            get { return _workItem; }
            set { _workItem = value; }
        }

        protected virtual void OnViewSet()
        {
        }

        public virtual void OnViewReady()
        {
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
        }
    }
}

namespace MELRILIX.CommonUIFramework.Infrastructure.Interface.Services
{
    /// <summary>The signed-in user as the shell knows them.</summary>
    public interface IAuthenticationService
    {
        string UserGUID { get; }

        Guid FirmGuid { get; }
    }

    /// <summary>The user options window's title and save state.</summary>
    public interface IUserOptionsWindowService
    {
        string UserOptionsWindowTitle { get; set; }

        bool IsSaveFailed { get; set; }
    }
}
