/*
 * Starts up the UI assembly once through a lazily created singleton. It hands the startup objects
 * of the other program assemblies to the infrastructure startup routine, starts two shared library
 * startups, then fills the shared delegate slots with UI form launchers and a progress bar
 * factory.
 */
using System;
using Galdalin.CommonLibrary;
using Galdalin.TrialBalance.Infrastructure;
using static Galdalin.TrialBalance.Infrastructure.Delegates;

namespace Galdalin.TrialBalance.UI.Config
{
    public class AssemblyStartup : IStartup, IStartup2
    {
        /// <summary>
        /// The private constructor leaves this Lazy as the only creator, so Instance always returns
        /// the same object.
        /// </summary>
        private static readonly Lazy<IStartup> LazyInstance =
            new Lazy<IStartup>(() => new AssemblyStartup());

        private bool _started;

        private AssemblyStartup()
        {
        }

        public static IStartup Instance => LazyInstance.Value;

        public virtual void Start()
        {
            // The flag is set only after every step, so an exception earlier leaves it false and a
            // later call reruns all steps.
            if (_started) return;

            Galdalin.TrialBalance.Infrastructure.Startup.Start(new IStartup[]
            {
                LegacyReports.Config.AssemblyStartup.Instance,
                Import.Config.AssemblyStartup.Instance,
                BL.Office.Config.AssemblyStartup.Instance,
                BL.Config.AssemblyStartup.Instance,
                Data.Config.AssemblyStartup.Instance,
                Infrastructure.Config.AssemblyStartup.Instance,
            });

            Galdalin.CommonLibrary.Office.Config.AssemblyStartup.Instance.Start();
            Galdalin.CommonLibrary.Config.AssemblyStartup.Instance.Start();

            // Code that sees only DelegateInstances can open these UI error forms through the
            // slots.
            DelegateInstances.Custom1ButtonError = UI.Forms.FormCustom1ButtonError.Launch;
            DelegateInstances.Custom2ButtonError = UI.Forms.FormCustom2ButtonError.Launch;
            DelegateInstances.Custom3ButtonError = UI.Forms.FormCustom3ButtonError.Launch;

            // Each call of the factory builds a fresh orchestrator.
            DelegateInstances.ProgressBarFactory = () => new MVP.Orchestrators.ProgressBarOrchestrator();

            _started = true;
         }
   }
}
