/*
 * Builds ProblemBinder entities from BinderCfr scan results and reloads their per-server binder
 * records on demand. Build copies the binder identity, resolves each hosting Cfr guid through a
 * CfrCache, and turns the flags on the BinderCfr into Problem entries. GetProblemBinder looks up a
 * binder already held in the list given to the constructor, resets its status and rebuilds its
 * hosted records from each hosting Cfr.
 */
using System;
using CFRBinderCleanUp.BL.Entity.EntityCache;
using CFRBinderCleanUp.DataAccess;

namespace CFRBinderCleanUp.BL.Entity.Builder.ProblemBinderBuilder
{
    using System.Collections.Generic;

    public class ProblemBinderBuilder
    {
        private List<ProblemBinder> ProblemBinders { get; }
        public DataAccessLayer Access { get; }

        private ProblemBinderRecordBuilder ProblemBinderRecordBuilder { get; }
        private CfrCache CfrCache { get; }

        /// <summary>
        /// Keeps a reference to the caller's list, so GetProblemBinder also finds binders the
        /// caller adds to it later.
        /// </summary>
        public ProblemBinderBuilder(List<ProblemBinder> problemBinders)
        {
            ProblemBinders = problemBinders;
            Access = new DataAccessLayer();
            ProblemBinderRecordBuilder = new ProblemBinderRecordBuilder();
            CfrCache = new CfrCache();
        }

        // New empty list of problem binders
        public ProblemBinderBuilder()
        {
            ProblemBinders = new List<ProblemBinder>();
            Access = new DataAccessLayer();
            ProblemBinderRecordBuilder = new ProblemBinderRecordBuilder();
            CfrCache = new CfrCache();
        }

        public ProblemBinder Build(BinderCfr binderCfr, List<Guid> cfrGuids)
        {
            var problemBinder = new ProblemBinder {Bid = binderCfr.Bid.ToString(), BinderName = binderCfr.Name,
                BinderIndex = binderCfr.BinderIndex};
            // Each guid adds one hosting Cfr, so the two guids passed for a Bid found under two
            // Cfrs give two HostingCfrs and, below, a RedundantBinderRecordExists problem.
            cfrGuids.ForEach(cfrGuid => { AddCfr(problemBinder, cfrGuid); });

            if (cfrGuids.Count > 1) problemBinder.Problems.Add(Problem.RedundantBinderRecordExists);
            if (binderCfr.InIntransitState) problemBinder.Problems.Add(Problem.InTransit);
            if (binderCfr.HasInconsistentLfrCfr) problemBinder.Problems.Add(Problem.CfrLfrOutOfSync);
           
            if (binderCfr.HasDuplicatesOnSameServer)
            {
                if (!problemBinder.Problems.Contains(Problem.MultipleBinderRecordsOnSameServer))
                    problemBinder.Problems.Add(Problem.MultipleBinderRecordsOnSameServer);
                // Records the server holding the duplicated records, as tagged on the BinderCfr
                // when its server was scanned.
                problemBinder.ServersHostingMultipleRecords.Add(binderCfr.RecordHostingServer);
            }

            return problemBinder;
        }

        private void AddCfr(ProblemBinder problemBinder, Guid cfrGuid)
        {
            var cfr = CfrCache.GetCfr(cfrGuid);
            problemBinder.HostingCfrs.Add(cfr);
        }

        public List<ProblemBinder> GetProblemBinders(List<string> bids)
        {
            var problemBinders = new List<ProblemBinder>();
            bids.ForEach(b => { problemBinders.Add(GetProblemBinder(b)); });
            return problemBinders;
        }

        public ProblemBinder GetProblemBinder(string bid)
        {
            // The Bid must already be in the list; otherwise Find returns null and ResetStatus is
            // called on null.
            var pb = ProblemBinders.Find(b => b.Bid == bid);
            pb.ResetStatus();
            ReloadProblemBinderRecords(pb);
            return pb;
        }

        private void ReloadProblemBinderRecords(ProblemBinder problemBinder)
        {
            // Clearing before refilling keeps records from an earlier load from being added a
            // second time.
            ProblemBinderRecordBuilder.Clear(problemBinder);
            problemBinder.HostingCfrs.ForEach(c =>
            {
                // A hosting Cfr whose server is offline contributes no records, and only records
                // marked local that resolve to an online Cfr are added.
                problemBinder.HostedBinderRecords
                    .AddRange(ProblemBinderRecordBuilder.BuildHostedBinderRecords(c, problemBinder));
            });
        }
    }
}
