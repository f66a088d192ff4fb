/*
 * Provides one lazily created startup object per process through Instance. The first call to Start
 * sets a flag and hands the startup instances of four other assemblies to
 * Infrastructure.Startup.Start, and later calls do nothing.
 */
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.IoC;
using Galdalin.TrialBalance.BL.Office.Config;
using Galdalin.TrialBalance.Infrastructure;
using IStartup = Galdalin.CommonLibrary.IStartup;
using IStartup2 = Galdalin.CommonLibrary.IStartup2;

namespace Galdalin.TrialBalance.Import.Config
{
    public class AssemblyStartup : IStartup, IStartup2
    {
        private static readonly System.Lazy<IStartup> LazyInstance =
            new System.Lazy<IStartup>(() => new AssemblyStartup());

        private bool _started;

        /// <summary>
        /// The constructor is private, so the instance can only be reached through Instance.
        /// </summary>
        private AssemblyStartup()
        {
        }

        public static IStartup Instance
        {
            get
            {
                return LazyInstance.Value;
            }
        }

        public virtual void Start()
        {
            // The flag is set before the nested starts run, so a repeated Start call on this
            // instance made during them returns at once.
            if (!_started)
            {
                _started = true;
                Infrastructure.Startup.Start(new IStartup[]
                {
                    BL.Office.Config.AssemblyStartup.Instance,
                    BL.Config.AssemblyStartup.Instance,
                    TrialBalance.Data.Config.AssemblyStartup.Instance,
                    Infrastructure.Config.AssemblyStartup.Instance
                });
            }
        }
    }
}
