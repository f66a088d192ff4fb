/*
 * Gives the legacy reports assembly a single startup object, created lazily. The first call to
 * Start passes the startup objects of the office business layer, business layer, data and
 * infrastructure assemblies, in that order, to the shared infrastructure Startup.Start. Later
 * calls do nothing because of the _started flag.
 */
using System;
using Galdalin.CommonLibrary;
using Galdalin.TrialBalance.BL.Config;
using Galdalin.TrialBalance.BL.Office.Config;
using Galdalin.TrialBalance.Data.Config;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.LegacyReports.Config;

public class AssemblyStartup : IStartup, IStartup2
{
    /// <summary>
    /// Lazy&lt;T&gt; with only a factory uses thread-safe initialisation, so concurrent first reads
    /// of Instance still get the same object.
    /// </summary>
    private static readonly Lazy<IStartup> LazyInstance = new(() => new AssemblyStartup());

    private bool _started = false;

    private AssemblyStartup()
    {
    }

    public static IStartup Instance
    {
        get { return LazyInstance.Value; }
    }

    public virtual void Start()
    {
        if (!_started)
        {
            // The flag is set before the shared Start runs, so if that call throws, a later call
            // to Start will not try again.
            _started = true;
            Galdalin.TrialBalance.Infrastructure.Startup.Start(new IStartup[]
            {
                Galdalin.TrialBalance.BL.Office.Config.AssemblyStartup.Instance,
                Galdalin.TrialBalance.BL.Config.AssemblyStartup.Instance,
                Galdalin.TrialBalance.Data.Config.AssemblyStartup.Instance,
                Galdalin.TrialBalance.Infrastructure.Config.AssemblyStartup.Instance
            });
        }
    }
}
