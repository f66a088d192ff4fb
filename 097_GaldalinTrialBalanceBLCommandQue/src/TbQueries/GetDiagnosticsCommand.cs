/*
 * Reads the cached diagnostics for one trial balance. Create stores the binder and workpaper guids
 * along with the cache. Execute resolves the trial balance from those guids inside a context
 * scope, then asks the cache for its diagnostics list.
 */
using Galdalin.CommonLibrary;
using Galdalin.TrialBalance.BL.Diagnostics;
using Galdalin.TrialBalance.Infrastructure;
using System.Collections.Generic;

namespace Galdalin.TrialBalance.BL.CommandQuery.TbQueries
{
    public class GetDiagnosticsCommand
    {

        #region Constructors and Private Members

        readonly BinderGuid _binderGuid;
        readonly WorkpaperGuid _workpaperGuid;
        readonly IDiagnosticsCache _cache;

        private GetDiagnosticsCommand(BinderGuid binderGuid, WorkpaperGuid workpaperGuid, IDiagnosticsCache cache)
        {
            _binderGuid = binderGuid;
            _workpaperGuid = workpaperGuid;
            _cache = cache;
        }

        #endregion

        #region Public API

        public List<IDiagnostic> Execute()
        {
            using (IContext context = Context.Instance)
            {
                var tb = context.GetTrialBalance(_binderGuid, _workpaperGuid);

                // The cache lookup stays inside the using block, so the trial balance is both
                // fetched and queried while the context is still open.
                return _cache.Get(tb);
            }
        }

        public static GetDiagnosticsCommand Create(BinderGuid binderGuid, WorkpaperGuid workpaperGuid, IDiagnosticsCache cache)
        {
            return new GetDiagnosticsCommand(binderGuid, workpaperGuid, cache);
        }

        #endregion
    }
}
