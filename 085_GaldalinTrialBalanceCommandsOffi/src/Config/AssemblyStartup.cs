/*
 * Gives this assembly one shared startup object, built on first read of Instance. Start is guarded
 * by a flag so that it runs Startup.Start only once per instance. It passes the startup singletons
 * of seven assemblies in a fixed order, from commands to infrastructure.
 */
using Galdalin.CommonLibrary;
using Galdalin.TrialBalance.BL.Office.Config;
using Galdalin.TrialBalance.Infrastructure;
using System;

namespace Galdalin.TrialBalance.Commands.Office.Config
{
	public class AssemblyStartup : IStartup, IStartup2
	{
		//Double-Checked Locking Singleton Pattern (Lazy<T>)
		//https://msdn.microsoft.com/en-us/library/ff650316.aspx
		//http://www.codeproject.com/Articles/189700/Singleton-Pattern
		private static readonly Lazy<IStartup> LazyInstance = new Lazy<IStartup>(() => new AssemblyStartup());
		private bool _started;

		private AssemblyStartup()
		{
		}

		public static IStartup Instance => LazyInstance.Value;

		public virtual void Start()
		{
			if (_started) return;
			// The flag is set before Startup.Start runs, so a repeated or re-entrant call to Start
			// returns at once, even if the inner startup throws.
			_started = true;
			Startup.Start(new IStartup[] {
				Galdalin.TrialBalance.Commands.Config.AssemblyStartup.Instance,
				Galdalin.TrialBalance.UI.Config.AssemblyStartup.Instance,
				Galdalin.TrialBalance.LegacyReports.Config.AssemblyStartup.Instance,
				Galdalin.TrialBalance.Import.Config.AssemblyStartup.Instance,
				Galdalin.TrialBalance.BL.Office.Config.AssemblyStartup.Instance,
				Galdalin.TrialBalance.BL.Config.AssemblyStartup.Instance,
				Galdalin.TrialBalance.Infrastructure.Config.AssemblyStartup.Instance });
		}
	}
}
