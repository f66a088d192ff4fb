using System.IO;
using System.Linq;
using CFRBinderCleanUp.DataAccess;

namespace CFRBinderCleanUp.BL.Entity.Builder.ProblemBinderBuilder
{
    using System.Collections.Generic;
    using EntityCache;

    /// <summary>
    /// Builds the local binder records and their workpapers for one hosting Cfr of a problem
    /// binder.
    /// </summary>
    public class ProblemBinderRecordBuilder
    {
        private IDataAccessLayer DataAccess { get; }
        /// <summary>
        /// A separate cache from the shared instance, so it loads the server list again on first
        /// use.
        /// </summary>
        private ServerCache ServerCache { get; } // Buffer servers that are online

        public ProblemBinderRecordBuilder()
        {
            DataAccess = new DataAccessLayer();
            ServerCache = new ServerCache();
        }

        public List<ProblemBinderRecord> BuildHostedBinderRecords(Cfr hostingCfr, ProblemBinder problemBinder)
        {
            var hostedBinderRecords = new List<ProblemBinderRecord>();
            // An offline hosting server yields an empty list rather than an error.
            if (!hostingCfr.Server.IsOnline()) return hostedBinderRecords;

            // Search the server that contains the currently diagnosing ProblemBinder and get the records 
            // from it, and the guid is of the same with the currently diagnosing ProblemBinder. This is 
            // to make sure that we get the correct ProblemBinder records.
            DataAccess.GetProblemBinderRecords(hostingCfr.Server.Name, problemBinder.Bid, hostingCfr.Guid)
                .FindAll(r => r.IsLocal).ForEach(r =>
                {
                    // Find returns null when no online server holds a Cfr with this LfrGuid, and
                    // such a record is skipped.
                    r.Cfr = ServerCache.GetOnlineServers()
                        .Find(s =>
                            s.CfRs.Exists(c => c.Guid == r.LfrGuid))
                        ?.CfRs.Find(c => c.Guid == r.LfrGuid); // Find the CFR
                    if (r.Cfr == null) return;

                    // The record path is the Cfr folder plus the Bid in braces, for example
                    // "{1234}" under the Cfr path.
                    r.Path = Path.Combine(r.Cfr.Path, @"{" + r.Bid + @"}");
                    r.ProblemBinder = problemBinder;
                    hostedBinderRecords.Add(r);
                    r.Docs = DataAccess.GetDocRecords(hostingCfr.Server.Name, r.Bid, r.LfrGuid);
                    ProcessDocRecords(r);
                });

            return hostedBinderRecords;
        }

        private void ProcessDocRecords(ProblemBinderRecord r)
        {
            r.Docs.ForEach(d =>
            {
                // Determine if a workpaper is associated with a physical file on the hard disk.
                // It is needed to check a number of references if the binder is damaged
                d.AssociatedWithPhysicalFile = d.Type != (int) Doc.doc_type.internal_doc
                                                && d.Type != (int) Doc.doc_type.masterfile;

                // A workpaper counts as a trial balance if it carries any trial balance guid or
                // has the trial balance type.
                d.IsTrialBalance = d.TrialBalanceGuid.Any() || d.Type == (int) Doc.doc_type.trial_balance;
                // Workpapers that are not trial balances always pass; a trial balance passes only
                // with a nonzero internal id.
                d.TrialBalanceRecordExists = !d.IsTrialBalance || d.TrialBalanceIntId != 0;
            });
        }

        public void Clear(ProblemBinder binder)
        {
            binder.HostedBinderRecords.Clear();
        }
    }
}
