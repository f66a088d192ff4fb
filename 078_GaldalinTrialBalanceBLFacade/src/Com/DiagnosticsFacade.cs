/*
 * Exposes diagnostics queries and cache clearing to COM callers, each call building a command over
 * one shared diagnostics cache and running it through Invoke. The two binder/workpaper calls run
 * their command on a new thread, block until it joins, then return what the thread stored.
 * Clearing for all trial balances runs on the calling thread. Query results are copied into
 * ComDiagnostic objects and workpaper identifiers into strings, so COM receives arrays rather than
 * the commands' own types.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using Galdalin.CommonLibrary.Threading;
using Galdalin.TrialBalance.BL.CommandQuery;
using Galdalin.TrialBalance.BL.Diagnostics;
using Galdalin.TrialBalance.BL.Facade.Com.Trace;
using Galdalin.TrialBalance.BL.Facade.Config;
using Galdalin.TrialBalance.Infrastructure;
using PostSharp.Patterns.Diagnostics;
using static Galdalin.TrialBalance.Infrastructure.ApplicationEntryPoint;
using static Galdalin.TrialBalance.Infrastructure.ConfigurableExceptionHandler;
using TbQueries = Galdalin.TrialBalance.BL.CommandQuery.TbQueries;
using TbCommands = Galdalin.TrialBalance.BL.CommandQuery.TbCommands;

namespace Galdalin.TrialBalance.BL.Facade.Com
{
    [Guid("C574CDFA-B4CE-4FD2-8058-DDEB9421295C")]
    [ComVisible(true)]
    [ComDefaultInterface(typeof (IDiagnosticsFacade))]
    public class DiagnosticsFacade : MarshalByRefObject, IDiagnosticsFacade
    {
        #region Private Fields

        private readonly IDiagnosticsCache _cache;

        #endregion

        #region Constructor(s)

        /// <summary>
        /// The chained constructor runs first, so the cache exists before the assembly startup
        /// sequence is triggered; this no-argument form is the one COM activation uses.
        /// </summary>
        public DiagnosticsFacade() : this(new DiagnosticsFactory().CreateDiagnosticsCache())
        {
            FacadeAssemblyStartup.Instance.Start();
        }

        public DiagnosticsFacade(IDiagnosticsCache cache)
        {
            _cache = cache;
        }
        #endregion

        #region Public Interface

        [Trace]
        public IComDiagnostic[] GetDiagnostics(string binderGuid, string workpaperGuid)
        {
            // Stays null unless the worker thread assigns it before the join returns.
            IComDiagnostic[] result = null;
            var thread = new Thread(() =>
            {
                var command = TbQueries.GetDiagnosticsCommand.Create((BinderGuid) binderGuid, (WorkpaperGuid) workpaperGuid, _cache);
                result = Invoke(() => command.Execute()
                    .Select(d => new ComDiagnostic {Type = d.Type, Description = d.Description})
                    .ToArray(), new IComDiagnostic[] { });
            });

            thread.Start();
            thread.JoinSafely();

            return result;
        }

		[Trace]
        public string[] ClearDiagnosticsCache(string binderGuid, string workpaperGuid)
        {
            string[] result = null;

            // run in separate thread
            var thread = new Thread(() =>
            {
                var command = TbCommands.ClearDiagnosticCacheCommand.Create((BinderGuid) binderGuid, (WorkpaperGuid) workpaperGuid, _cache);
                // Each affected workpaper identifier is cast back to a string for the caller.
                result = Invoke(() => command.Execute().Select(affectedTBworkpaperGuid => (string) affectedTBworkpaperGuid).ToArray(), new string[] { });
            });
            thread.Start();
            thread.JoinSafely();

            return result;
        }

		[Trace]
        public void ClearDiagnosticsCacheForAllTbs()
        {
            var command = TbCommands.ClearDiagnosticCacheCommand.Create(_cache);

            Invoke(() => command.Execute());
        }
        #endregion
    }
}
