/*
 * Checks whether a given client, binder, trial balance or workpaper GUID exists among the firm's
 * clients. When the debug flag is off, each check returns true at once. Otherwise the checks walk
 * the client list from FirmEntityQueries, then each client's binder list from ClientEntityQueries,
 * taking the GUID from the first column of each row. The binder, trial balance and workpaper
 * checks open a Context per binder and load the binder from the logged-in local file room; the
 * last two then scan that binder's trial balance workpapers.
 */
using System.Linq;
using JetBrains.Annotations;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.BL.Queries;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.BL.Debugging
{
    [UsedImplicitly]
    public class EntityGuidVerifier : IVerifyEntityGuids
    {
        private readonly bool _isDebugMode;
        private readonly IClientEntityQueries _clientEntityQueries;

        public EntityGuidVerifier(IClientEntityQueries clientEntityQueries)
        {
            _clientEntityQueries = clientEntityQueries;
        }

        public bool IsClientId(ClientGuid clientGuid)
        {
            if (!_isDebugMode) return true;

            // Only list membership is tested here; no binder or context is loaded.
            foreach (string[] client in FirmEntityQueries.GetClientList().Values)
            {
                // The first element of each client row is converted to a ClientGuid through the
                // type's explicit conversion from string.
                var g = (ClientGuid) client[0];

                if (clientGuid == g) return true;
            }

            return false;
        }

        public bool IsBinderGuid(BinderGuid binderGuid)
        {
            if (!_isDebugMode) return true;

            foreach (string[] client in FirmEntityQueries.GetClientList().Values)
            {
                var clientGuid = (ClientGuid) client[0];

                foreach (string[] binder in ClientEntityQueries.GetBinderList(clientGuid).Values)
                {
                    var g = (BinderGuid) binder[0];

                    if (binderGuid != g) continue;

                    // A listed binder counts only if the context can load it from the logged-in
                    // local file room; the using declaration disposes the context at the end of
                    // this iteration.
                    using var context = Context.Instance;

                    var binderEntity = context.GetBinder(g, context.LoggedInLocalFileRoom);

                    if (binderEntity != null) return true;
                }
            }

            return false;
        }

        public bool IsTrialBalanceGuid(TrialBalanceGuid trialBalanceGuid)
        {
            if (!_isDebugMode) return true;

            foreach (string[] client in FirmEntityQueries.GetClientList().Values)
            {
                var clientGuid = (ClientGuid) client[0];

                foreach (string[] binder in ClientEntityQueries.GetBinderList(clientGuid).Values)
                {
                    var binderGuid = (BinderGuid) binder[0];

                    using var context = Context.Instance;

                    var binderEntity = context.GetBinder(binderGuid, context.LoggedInLocalFileRoom);

                    // Binders the context cannot load are skipped, and the search goes on with the
                    // next binder.
                    if (binderEntity == null) continue;

                    if (binderEntity.GetTrialBalanceWorkpapers().Any(w => w.TrialBalanceGuid == trialBalanceGuid)) return true;
                }
            }

            return false;
        }

        public bool IsWorkpapaerGuid(WorkpaperGuid workpaperGuid)
        {
            if (!_isDebugMode) return true;

            foreach (string[] client in FirmEntityQueries.GetClientList().Values)
            {
                var clientGuid = (ClientGuid) client[0];

                foreach (string[] binder in ClientEntityQueries.GetBinderList(clientGuid).Values)
                {
                    var binderGuid = (BinderGuid) binder[0];

                    using var context = Context.Instance;

                    var binderEntity = context.GetBinder(binderGuid, context.LoggedInLocalFileRoom);

                    if (binderEntity == null) continue;

                    if (binderEntity.GetTrialBalanceWorkpapers().Any(w => w.WorkpaperGuid == workpaperGuid)) return true;
                }
            }

            return false;
        }
    }
}
