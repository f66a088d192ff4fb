/*
 * Runs the application-wide startup, then the BL and infrastructure assembly startups, guarded by
 * a flag on a lazily created single instance.
 */
using System;
using Galdalin.CommonLibrary;
using Galdalin.TrialBalance.BL.Config;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.Infrastructure.Config;

namespace Galdalin.TrialBalance.BL.Facade.Config
{
	public class FacadeAssemblyStartup : IStartup
	{
		#region Public Interface

		public static IStartup Instance
		{
			get { return LazyInstance.Value; }
		}

		#endregion

		#region Constructor(s)

		private FacadeAssemblyStartup()
		{
		}
		#endregion

		#region Public Methods

		public void Start()
		{
			if (_started)
				return;

			// Set before the nested startups run, so a Start call made again during them returns
			// at once instead of repeating the sequence.
			_started = true;

			ApplicationStartup.Instance.Start();

			Startup.Start(new IStartup[] {
				BL.Config.AssemblyStartup.Instance,
				Infrastructure.Config.AssemblyStartup.Instance
			});
		}

		#endregion

		#region Private Fields

		static readonly Lazy<IStartup> LazyInstance = new Lazy<IStartup>(() => new FacadeAssemblyStartup());
		bool _started;

		#endregion
	}
}
