using CFRBinderCleanUp.ViewData;
using System;
using System.Linq;
using System.Collections.Generic;
using CFRBinderCleanUp.BL.Entity.Builder.ProblemBinderBuilder;
using CFRBinderCleanUp.BL.Entity.EntityCache;

using CFRBinderCleanUp.DataAccess;

namespace CFRBinderCleanUp.BL.Entity.Builder.ProblemBinderListBuilder
{
    /// <summary>
    /// Scans all online servers and merges their binder Cfr rows into the list of problem binders.
    /// </summary>
    public class ProblemBinderListBuilder
    {
        private IDataAccessLayer DataAccess { get; }
        private ServerCache ServerCache { get; }

        public ProblemBinderListBuilder(IDataAccessLayer dataAccess)
        {
            DataAccess = dataAccess;
            ServerCache = ServerCache.GetInstance;
        }

        public List<ProblemBinder> BuildList()
        {
            var problemBinders = new List<ProblemBinder>();
            // With no online server there is nothing to scan and an empty list is returned.
            if (!ServerCache.GetOnlineServers().Any()) return problemBinders;

            // Binder Cfr list will be built forward once we finish searching each server. We need to first 
            // find the highest priority server (Primary server at priority 0) and then start building the 
            // Binder Cfr list, and then search other servers and add them to the list, maintaining the list
            // integrity at every step of building. 

            // This is crucially importand, as we will have to have the correct Cfr object built to query each
            // server properly, and also determine if a particular Binder record found on each server is a local
            // record or not. If not, then those non-local CFR_Binder/LFR_Binder records will be removed from 
            // the diagnosis.

            var sourceServer = ServerCache.GetOnlineServers().Exists(s => s.IsPrimary)
                                ? ServerCache.GetOnlineServers().Find(s => s.IsPrimary)
                                : ServerCache.GetOnlineServers().Find(s => s.IsLocalComputer)
                                  ?? ServerCache.GetOnlineServers().First();

            // The source scan seeds the merged queue, so its entries win on equal keys and absorb
            // the flags of later servers.
            var sourceBinderCfrs = ScanServer(sourceServer);
            // Both queues must be sorted before the merge, which relies on that order.
            sourceBinderCfrs.Sort();
            Queue<BinderCfr> mergedBinderCfrQueue = new Queue<BinderCfr>(sourceBinderCfrs);

            ServerCache.GetOnlineServers()
                       .FindAll(s => !s.Equals(sourceServer))
                       .ForEach(targetServer =>
                            {
                                var targetBinderCfrs = ScanServer(targetServer);
                                // A server with no rows, or whose scan failed, leaves the merged
                                // queue unchanged.
                                if (!targetBinderCfrs.Any()) return;

                                targetBinderCfrs.Sort();
                                Queue<BinderCfr> targetBinderCfrQueue = new Queue<BinderCfr>(targetBinderCfrs);
                                mergedBinderCfrQueue = MergeBinderCfrQueues.Merge(mergedBinderCfrQueue, targetBinderCfrQueue);
                            });

            problemBinders = SearchProblemBinders.GetProblemBinders(mergedBinderCfrQueue);

            DataAccess.GetClients(ref problemBinders);
            return problemBinders;
        }

        /// <summary>
        /// Errors are reported to the diagnostics view and the scan returns an empty list, so one
        /// failing server does not stop the others.
        /// </summary>
        private List<BinderCfr> ScanServer(Server server)
        {
            CfrBinderCleanUpViewData.AddSingleLineToDiagnostics("Scanning Server [" + server.Name + "]", 0, false);
            var collector = new List<BinderCfr>();

            try
            {
                collector = DataAccess.GetAllBinderCfrs(server.Name);
                IdentityDuplicatedBinderRecordsOnTheSameServer(server, collector);
                RemoveNonLocalBinderCfrs(collector);
                CfrBinderCleanUpViewData.AddSingleLineToDiagnostics("Completed.", 0, false);
            }
            catch (Exception ex)
            {
                CfrBinderCleanUpViewData.AddSingleLineToDiagnostics("Failed.", 0, false);
                CfrBinderCleanUpViewData.UpdateDiagnostics("Error: " + ex.Message, false, 1, false);
            }

            return collector;
        }

        private void IdentityDuplicatedBinderRecordsOnTheSameServer(Server server, List<BinderCfr> binderCfrs)
        {
            binderCfrs.FindAll(b => b.HasDuplicatesOnSameServer).ForEach(bc => { bc.RecordHostingServer = server; });
        }

        private void RemoveNonLocalBinderCfrs(List<BinderCfr> binderCfrs)
        {
            // Non-local rows are dropped unless they are duplicates on the same server, which are
            // kept for diagnosis.
            binderCfrs.RemoveAll(b => !b.IsLocal && !b.HasDuplicatesOnSameServer);
        }

    }
}
