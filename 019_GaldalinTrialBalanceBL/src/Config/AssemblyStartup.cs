/*
 * Provides a single, lazily created startup object. Its Start runs the data and infrastructure
 * startups once, then points the shared context getter at Context.Instance.
 */
using System;
using Galdalin.CommonLibrary;
using Galdalin.TrialBalance.Data.Config;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.BL.Config
{
    public class AssemblyStartup : IStartup, IStartup2
    {
        private static readonly Lazy<IStartup> LazyInstance = new Lazy<IStartup>(() => new AssemblyStartup());

        private bool _started;

        private AssemblyStartup()
        {
        }

        public static IStartup Instance => LazyInstance.Value;

        public void Start()
        {
            if (!_started)
            {
                // The flag is set before the nested startups run, so any later call, even one made
                // while they run, does nothing.
                _started = true;

                Infrastructure.Startup.Start(new IStartup[] { Data.Config.AssemblyStartup.Instance, Infrastructure.Config.AssemblyStartup.Instance });
                Infrastructure.DelegateInstances.ContextContainerInstanceGetter = () => Context.Instance;
            }
        }
    }
}
