/*
 * Exposes one lazily created startup object whose first Start call starts the infrastructure
 * assembly's startup instance, while later calls return without doing anything.
 */
using System;
using Galdalin.CommonLibrary;

namespace Galdalin.TrialBalance.Data.Config
{
    public class AssemblyStartup : IStartup, IStartup2
    {
        public static IStartup Instance => LazyInstance.Value;

        private static readonly Lazy<IStartup> LazyInstance = new Lazy<IStartup>(() => new AssemblyStartup());

        private bool _started = false;

        AssemblyStartup()
        {

        }

        /// <summary>
        /// Starts this assembly's dependencies
        /// </summary>
        public void Start()
        {
            if (!_started)
            {
                // Set before the dependencies start, so a Start call that is reached again while
                // they are starting returns at once.
                _started = true;
                Infrastructure.Startup.Start(new IStartup[] { Infrastructure.Config.AssemblyStartup.Instance });
            }
        }
    }
}
