/*
 * Runs startup for this layer once, through a single lazily created instance, and then gives the
 * dependency container's top-level scope to the service locator.
 */
using Galdalin.CommonLibrary;
using System;

namespace Galdalin.TrialBalance.Infrastructure.Config
{
    public class ApplicationStartup : IStartup, IStartup2
    {
        static readonly Lazy<IStartup> LazyInstance = new Lazy<IStartup>(() => new ApplicationStartup());
        private bool _started;

        private ApplicationStartup()
        {
        }

        public static IStartup Instance
        {
            get { return LazyInstance.Value; }
        }

        public void Start()
        {
            if (!_started)
            {
                AssemblyStartup.Instance.Start();
                // Reading TopLevelScope here builds the container on first access. The locator
                // throws until this call has run.
                DependencyContainerServiceLocator.DoNotUseMeUnlessYouHaveNoChoice.SetTopLevelScope(DependencyContainer.Instance.TopLevelScope);
                _started = true;
            }
        }
    }
}
