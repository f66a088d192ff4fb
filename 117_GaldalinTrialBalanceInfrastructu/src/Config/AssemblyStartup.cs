/*
 * Runs the common library's assembly startup once, through a lazily created single instance.
 * ApplicationStartup calls it before it gives the container scope to the service locator.
 */
using Galdalin.CommonLibrary;
using System;

namespace Galdalin.TrialBalance.Infrastructure.Config
{
    public class AssemblyStartup : IStartup, IStartup2
    {
        static readonly Lazy<IStartup> LazyInstance = new Lazy<IStartup>(() => new AssemblyStartup());
        private bool _started;

        private AssemblyStartup()
        {
        }

        public static IStartup Instance
        {
            get { return LazyInstance.Value; }
        }

        public void Start()
        {
            // The flag is set only after the inner start returns, so a start that throws is tried
            // again on the next call.
            if (!_started)
            {
                CommonLibrary.Config.AssemblyStartup.Instance.Start();
                _started = true;
            }
        }
    }
}
