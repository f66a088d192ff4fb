/*
 * Clears cached diagnostics, either the whole cache or only the trial balances affected by one
 * workpaper, and reports which workpapers were cleared. One of the two Create factories picks the
 * mode by setting a clear-all flag, and Execute branches on that flag. In the targeted mode, the
 * trial balance is looked up inside a context scope and the cache supplies the affected set. Each
 * member of that set is cleared, and the members' workpaper guids are returned.
 */
using Galdalin.CommonLibrary;
using Galdalin.TrialBalance.BL.Diagnostics;
using Galdalin.TrialBalance.Infrastructure;
using System.Collections.Generic;
using System.Linq;

namespace Galdalin.TrialBalance.BL.CommandQuery.TbCommands
{
    public class ClearDiagnosticCacheCommand
    {

        #region Constructors and Private Members

        private readonly bool _clearAll;
        private readonly BinderGuid _binderGuid;
        private readonly WorkpaperGuid _workpaperGuid;
        private readonly IDiagnosticsCache _cache;

        /// <summary>
        /// Chains to the flag constructor with clearAll false, so a command built this way always
        /// takes the targeted path.
        /// </summary>
        private ClearDiagnosticCacheCommand(BinderGuid binderGuid, WorkpaperGuid workpaperGuid, IDiagnosticsCache cache):this(cache, false)
        {
            _binderGuid = binderGuid;
            _workpaperGuid = workpaperGuid;
        }

        private ClearDiagnosticCacheCommand(IDiagnosticsCache cache, bool clearAll)
        {
            _cache = cache;
            _clearAll = clearAll;
        }

        #endregion


        #region Public API

        public List<WorkpaperGuid> Execute()
        {
            if (_clearAll)
            {
                ExecuteForAll();
                // The clear-all path returns null, not an empty list, so callers must check for
                // null before using the result.
                return null;
            }

            return ExecuteForSingleTrialBalance();
        }

        void ExecuteForAll()
        {
            _cache.Clear();
        }

        [FunctionTrace]
        List<WorkpaperGuid> ExecuteForSingleTrialBalance()
        {
            using (IContext context = Context.Instance)
            {
                var tb = context.GetTrialBalance(_binderGuid, _workpaperGuid);
                var affectedTb = _cache.GetAffectedTrialBalances(tb);
                foreach (var t in affectedTb)
                {
                    _cache.Clear(t);
                }

                // The returned guids come from the affected set, which the cache may extend beyond
                // the requested workpaper.
                return affectedTb.Select(affected => affected.WorkpaperGuid).ToList();
            }
        }


        public static ClearDiagnosticCacheCommand Create(IDiagnosticsCache cache)
        {
            return new ClearDiagnosticCacheCommand(cache, true);
        }

        public static ClearDiagnosticCacheCommand Create(BinderGuid binderGuid, WorkpaperGuid workpaperGuid, IDiagnosticsCache cache)
        {
            return new ClearDiagnosticCacheCommand(binderGuid, workpaperGuid, cache);
        }
        #endregion
    }
}
