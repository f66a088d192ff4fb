/*
 * Keeps the shared list of problem binders produced by ProblemBinderListBuilder and hands them out
 * to the cleanup window. A scan calls GetProblemBinders(true) to rebuild the list. Lookups by bid
 * then pick binders from that list, reset their status, and rebuild their hosted records from each
 * hosting CFR. Binders marked Cleaned are left out of the unfiltered query but can still be found
 * by bid.
 */
using System.Collections.Generic;
using CFRBinderCleanUp.BL.Entity.Builder.ProblemBinderBuilder;
using CFRBinderCleanUp.BL.Entity.Builder.ProblemBinderListBuilder;
using CFRBinderCleanUp.DataAccess;

namespace CFRBinderCleanUp.BL.Entity.EntityCache
{
    public class ProblemBinderCache
    {
        // The list can be used by scanner, cleanUp or other classes to create ProblemBinderCache
        public ProblemBinderCache()
        {
            // The list is only ever cleared and refilled, never replaced.
            ProblemBinders = new List<ProblemBinder>();
            DataAccess = new DataAccessLayer();
            ProblemBinderListBuilder = new ProblemBinderListBuilder(DataAccess);
            ProblemBinderRecordBuilder = new ProblemBinderRecordBuilder();
        }

        private List<ProblemBinder> ProblemBinders { get; }
        public DataAccessLayer DataAccess { get; }
        private ProblemBinderListBuilder ProblemBinderListBuilder { get; }
        private ProblemBinderRecordBuilder ProblemBinderRecordBuilder { get; }

        //Following code shows the most basic singleton pattern
        private static readonly ProblemBinderCache CacheInstance = new ProblemBinderCache();

        public static ProblemBinderCache GetInstance
        {
            get { return CacheInstance; }
        }

        private void Reload()
        {
            ProblemBinders.Clear();
            ProblemBinders.AddRange(ProblemBinderListBuilder.BuildList());
        }

        public List<ProblemBinder> GetProblemBinders(bool reload = false)
        {
            if (reload)
            {
                Reload();
            }
            // Returns a new list without binders marked Cleaned; with reload false, the last scan
            // is reused.
            return ProblemBinders.FindAll(b => !b.Cleaned);
        }

        public List<ProblemBinder> GetProblemBinders(List<string> bids)
        {
            var problemBinders = new List<ProblemBinder>();
            // Keeps the order of the bids, and each binder returned has freshly reset status and
            // rebuilt records.
            bids.ForEach(b => { problemBinders.Add(GetProblemBinder(b)); });
            return problemBinders;
        }

        public ProblemBinder GetProblemBinder(string bid)
        {
            // The bid is expected to be in the list built by the last reload.
            var problemBinder = ProblemBinders.Find(b => b.Bid == bid);
            // Status is reset before the records are rebuilt, which drops diagnosis and plan state
            // left over from an earlier run.
            problemBinder.ResetStatus();
            ReloadProblemBinderRecords(problemBinder);

            return problemBinder;
        }

        private void ReloadProblemBinderRecords(ProblemBinder problemBinder)
        {
            // The builder's Clear runs first; the records built for each hosting CFR are then
            // appended in HostingCfrs order.
            ProblemBinderRecordBuilder.Clear(problemBinder);
            problemBinder.HostingCfrs.ForEach(c =>
            {
                problemBinder.HostedBinderRecords.AddRange(ProblemBinderRecordBuilder.BuildHostedBinderRecords(c, problemBinder));
            });
        }
    }
}
