/*
 * Turns a binder's detected problems into cleanup plans: record-level plans for some hosted
 * records, then one binder-level plan. The number of records flagged
 * HasBinBinderRecordOrIsArchived decides which records get plans and which CFR each plan keeps.
 * Each record-level step marks its problem PlanedToSolve, which PlanValidator reads later. The
 * binder-level plan is built last because its redundant-record step can read the record plans
 * built before it.
 */
using CFRBinderCleanUp.BL.Cleanup.Plan;
using CFRBinderCleanUp.BL.Entity;
using System.Linq;

namespace CFRBinderCleanUp.BL.Diagnosis {
    public static class PlanBuilder {
        public static void BuildCleanUpPlans(ProblemBinder problemBinder) {
            // With no flagged record, only the first record gets a plan; with one, only that
            // record gets a plan; with two, each flagged record gets a plan that keeps its own CFR
            // and treats the other's as remote. Three or more flagged records get no record-level
            // plan here.
            switch (problemBinder.HostedBinderRecords.Count(r => r.HasBinBinderRecordOrIsArchived)) {
                case 0:
                    if (problemBinder.HostedBinderRecords.Any()) {
                        BuildSimpleCleanUpPlan(problemBinder.HostedBinderRecords[0]);
                    }
                    break;
                case 1:
                    BuildSimpleCleanUpPlan(problemBinder.HostedBinderRecords.First(r => r.HasBinBinderRecordOrIsArchived));
                    break;
                case 2:
                    // For flagged A on CFR X and B on CFR Y, A's plan keeps X with remote Y, and
                    // B's plan keeps Y with remote X.
                    BuildCleanUpPlan(problemBinder.HostedBinderRecords.First(r => r.HasBinBinderRecordOrIsArchived), 
                        problemBinder.HostedBinderRecords.Last(r => r.HasBinBinderRecordOrIsArchived));
                    BuildCleanUpPlan(problemBinder.HostedBinderRecords.Last(r => r.HasBinBinderRecordOrIsArchived), 
                        problemBinder.HostedBinderRecords.First(r => r.HasBinBinderRecordOrIsArchived));
                    break;
            }
            BuildBinderLevelCleanUpPlan(problemBinder);
        }

        private static void BuildBinderLevelCleanUpPlan(ProblemBinder problemBinder) {
            problemBinder.BinderLevelCleanupPlan = new CleanUpPlan(problemBinder, CleanUpPlanLevel.Binder);
            problemBinder.BinderLevelCleanupPlan.RequireUserAction = false;
            AddBinderLevelCleanUpPlanSteps(problemBinder, problemBinder.BinderLevelCleanupPlan);
        }

        private static void BuildCleanUpPlan(ProblemBinderRecord localBinderRecord, ProblemBinderRecord remoteBinderRecord) {
            localBinderRecord.CleanUpPlan = new CleanUpPlan(localBinderRecord.ProblemBinder, CleanUpPlanLevel.Record);
            localBinderRecord.CleanUpPlan.ProblemBinderRecord = localBinderRecord;
            localBinderRecord.CleanUpPlan.ProblemBinder = localBinderRecord.ProblemBinder;
            localBinderRecord.CleanUpPlan.RemoteCfr = remoteBinderRecord.Cfr;
            localBinderRecord.CleanUpPlan.RequireUserAction = false;
            localBinderRecord.CleanUpPlan.CfrToKeep = localBinderRecord.Cfr;
            AddRecordLevelCleanUpPlanSteps(localBinderRecord, true);
        }

        private static void BuildSimpleCleanUpPlan(ProblemBinderRecord record) {
            record.CleanUpPlan = new CleanUpPlan(record.ProblemBinder, CleanUpPlanLevel.Record);
            record.CleanUpPlan.ProblemBinderRecord = record;
            record.CleanUpPlan.RequireUserAction = false;
            AddRecordLevelCleanUpPlanSteps(record, true);
        }

        private static void AddRecordLevelCleanUpPlanSteps(ProblemBinderRecord record, bool ignoreUnsolvableProblems) {
            // Both callers pass true, so only solvable problems become steps; unsolvable ones stay
            // unmarked and make the record's plan invalid in PlanValidator.
            record.Problems.FindAll(p => (ignoreUnsolvableProblems && p.Solvable || !ignoreUnsolvableProblems))
                .ForEach(p => {
                    record.CleanUpPlan.Steps.Add(new CleanUpPlanStep(CleanUpPlanActions.Resolve(p.Problem), p));
                    p.PlanedToSolve = true;
              });
        }

        private static void AddBinderLevelCleanUpPlanSteps(ProblemBinder problemBinder, CleanUpPlan plan) {
            problemBinder.Problems.ForEach(p => {
                // A redundant-record problem gets a step only when there is at least one hosted
                // record or at least two hosting CFRs.
                if(p == Problem.RedundantBinderRecordExists) {
                    if (problemBinder.HostedBinderRecords.Any() || problemBinder.HostingCfrs.Count >= 2) {
                        // The CFR to keep is chosen as follows: with no hosted records, the first
                        // hosting CFR; with none flagged, the CFR of the most recently changed
                        // record; with exactly one flagged, that record's CFR.
                        if (!problemBinder.HostedBinderRecords.Any() && problemBinder.HostingCfrs.Count >= 2) {
                            plan.CfrToKeep = problemBinder.HostingCfrs[0];
                        }
                        else if (!problemBinder.HostedBinderRecords.Any(r => r.HasBinBinderRecordOrIsArchived)) {
                            plan.CfrToKeep = problemBinder.HostedBinderRecords.OrderByDescending(r => r.LastChangedDtTm).First().Cfr;
                        }
                        else if (problemBinder.HostedBinderRecords.Count(r => r.HasBinBinderRecordOrIsArchived) == 1) {
                            plan.CfrToKeep = problemBinder.HostedBinderRecords.Find(r => r.HasBinBinderRecordOrIsArchived).Cfr;
                        }
                        else {
                            if (problemBinder.HostedBinderRecords.Count(r => r.HasBinBinderRecordOrIsArchived) < 2) {
                                return;
                            }
                            // With two or more flagged records, the kept CFR is the CfrToKeep of a
                            // record plan that deletes the copy from the remote CFR, or else the
                            // CFR of the most recently changed flagged record. This reads every
                            // record's plan, so each record must already hold a non-null plan.
                            var drHostingDeleteCopy = problemBinder.HostedBinderRecords.Find(r => r.CleanUpPlan.Steps.Exists(s => s.Action == CleanUpPlanAction.DeleteCopyFromRemoteCfr));
                            plan.CfrToKeep = drHostingDeleteCopy != null ? drHostingDeleteCopy.CleanUpPlan.CfrToKeep : problemBinder.HostedBinderRecords.OrderByDescending(r => r.LastChangedDtTm)
                                .First(r => r.HasBinBinderRecordOrIsArchived).Cfr;
                        }
                        // The remote CFR is the first hosting CFR that differs from the kept one,
                        // or the default value if none differs.
                        plan.RemoteCfr = problemBinder.HostingCfrs.Find(c => !c.Equals(plan.CfrToKeep));
                        plan.Steps.Add(new CleanUpPlanStep(CleanUpPlanActions.Resolve(p), null));
                    }
                }
                else {
                    // Other problems go straight into the binder-level plan, with no record
                    // problem attached.
                    problemBinder.BinderLevelCleanupPlan.Steps.Add(new CleanUpPlanStep(CleanUpPlanActions.Resolve(p), null));
                }
            });
        }
    }
}
