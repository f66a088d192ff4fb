/*
 * Provides one lazily created startup object. On its first Start call it starts the
 * application-wide startup, then hands the startup singletons of the commands, UI, reports,
 * import, business and infrastructure assemblies to Infrastructure.Startup.Start.
 */
using System;
using Galdalin.CommonLibrary;
using Galdalin.TrialBalance.Infrastructure.Config;

namespace Galdalin.TrialBalance.Facade.Config;

public class FacadeAssemblyStartup : IStartup, IStartup2
{
        /// <summary>
        /// Lazy builds the instance when Instance is first read, and the private constructor keeps
        /// it the only one.
        /// </summary>
        private static readonly Lazy<IStartup> LazyInstance =
            new Lazy<IStartup>(() => new FacadeAssemblyStartup());

        public static IStartup Instance => LazyInstance.Value;

        private FacadeAssemblyStartup()
        {
        }

        private bool _started;

        public void Start()
        {
            if (!_started)
            {
                // The flag is set before the nested startups run, so a Start call reached again
                // during them returns at once.
                _started = true;
                ((IStartup2)ApplicationStartup.Instance).Start();

                Infrastructure.Startup.Start(new IStartup[]
                {
                    global::Galdalin.TrialBalance.Commands.Office.Config.AssemblyStartup.Instance,
                    global::Galdalin.TrialBalance.Commands.Config.AssemblyStartup.Instance,
                    UI.Config.AssemblyStartup.Instance,
                    LegacyReports.Config.AssemblyStartup.Instance,
                    Import.Config.AssemblyStartup.Instance,

                    BL.Office.Config.AssemblyStartup.Instance,
                    BL.Config.AssemblyStartup.Instance,

                    Infrastructure.Config.AssemblyStartup.Instance,

                });
            }
        }
}
