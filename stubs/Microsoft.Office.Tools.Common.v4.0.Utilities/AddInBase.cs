// Stands in for Microsoft.Office.Tools.AddInBase (VSTO, Microsoft.Office.Tools.Common.v4.0.Utilities.dll): the base
// of an add-in's entry class. The host calls it through IEntryPoint; host objects come from the host's
// IHostItemProvider. The factory is kept as object here: its type (Microsoft.Office.Tools.Factory) is embedded in
// the add-in itself.
using System;
using Microsoft.VisualStudio.Tools.Applications.Runtime;

namespace Microsoft.Office.Tools
{
    public partial class AddInBase : IEntryPoint
    {
        private IServiceProvider hostContext;

        protected AddInBase(object factory, IServiceProvider serviceProvider, string primaryCookie, string identifier)
        {
            hostContext = serviceProvider;
        }

        public event EventHandler Startup;
        public event EventHandler Shutdown;

        protected virtual void Initialize()
        {
        }

        protected virtual void FinishInitialization()
        {
            OnStartup();
        }

        protected virtual void OnStartup()
        {
            Startup?.Invoke(this, EventArgs.Empty);
        }

        protected virtual void OnShutdown()
        {
            Shutdown?.Invoke(this, EventArgs.Empty);
        }

        protected virtual object RequestComAddInAutomationService()
        {
            return null;
        }

        protected T GetHostItem<T>(Type primaryType, string primaryCookie)
        {
            var provider = hostContext?.GetService(typeof(IHostItemProvider)) as IHostItemProvider;
            return provider == null ? default(T) : (T)provider.GetHostObject(primaryType, primaryCookie);
        }

        void IEntryPoint.Initialize(IServiceProvider context)
        {
            hostContext = context ?? hostContext;
            Initialize();
        }

        void IEntryPoint.FinishInitialization()
        {
            FinishInitialization();
        }

        void IEntryPoint.OnShutdown()
        {
            OnShutdown();
        }
    }
}
