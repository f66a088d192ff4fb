/*
 * Starts this command assembly once per process by passing a fixed list of other assemblies'
 * startup singletons to Startup.Start. The one instance is created lazily through Instance, and a
 * flag makes every Start call after the first do nothing.
 */
using Galdalin.CommonLibrary;
using Galdalin.TrialBalance.Infrastructure;
using System;

namespace Galdalin.TrialBalance.Commands.Config
{
    public class AssemblyStartup : IStartup, IStartup2
    {
        /// <summary>
        /// Lazy with its default mode builds the instance only once, even when several threads read
        /// Instance first.
        /// </summary>
        private static readonly Lazy<IStartup> LazyInstance = new Lazy<IStartup>(() => new AssemblyStartup());

        private Boolean _started = false;

        private AssemblyStartup()
        {
        }

        public static IStartup Instance
        {
            [ExceptionTrace]
            get { return LazyInstance.Value; }
        }

        [ExceptionTrace]
        public virtual void Start()
        {
            if (!_started)
            {
                // The flag is set before the nested startups run, so a re-entrant Start call
                // during them returns at once.
                _started = true;

                Startup.Start
                (
                    new IStartup[]
                    {
                        TrialBalance.UI. Config.AssemblyStartup.Instance,
                        TrialBalance.LegacyReports.Config.AssemblyStartup.Instance,
                        TrialBalance.Import.Config.AssemblyStartup.Instance,
                        TrialBalance.BL.    Office.Config.AssemblyStartup.Instance,
                        TrialBalance.BL.                Config.AssemblyStartup.Instance,
                        TrialBalance.Infrastructure.    Config.AssemblyStartup.Instance
                    }
                );
            }
        }
    }
}
