/*
 * Marks each record plan valid when every problem of its record was planned to solve, and collects
 * the valid plans on the binder. It then sets HasAValidCleanUpPlan from those plans and from the
 * binder-level steps.
 */
using System.Linq;
using CFRBinderCleanUp.BL.Entity;

namespace CFRBinderCleanUp.BL.Diagnosis {

    public static class PlanValidator {
        public static void ValidateCleanUpPlans(ProblemBinder binder) {
            binder.HasAValidCleanUpPlan = false;
            binder.HostedBinderRecords.FindAll(r => r.Problems.Any()).ForEach(r => {
                if(ValidateCleanUpPlan(r)) {
                    binder.RecordLevelCleanupPlans.Add(r.CleanUpPlan);
                }
            });     
            if(binder.HostedBinderRecords.Any()) {
                // If every hosted record has problems and an invalid plan, the binder has no valid
                // plan, even when its binder-level plan has steps.
                if (!binder.HostedBinderRecords.Exists(r => !r.Problems.Any() || r.CleanUpPlan.Valid)) {
                    return;
                }
            }
            
            if(binder.BinderLevelCleanupPlan.Steps.Any() || binder.HostedBinderRecords.Exists(r => r.CleanUpPlan.Valid)) {
                binder.HasAValidCleanUpPlan = true;
            }
        }

        private static bool ValidateCleanUpPlan(ProblemBinderRecord record) {
            record.CleanUpPlan.Valid = !record.Problems.Exists(p => !p.PlanedToSolve);
            return record.CleanUpPlan.Valid;
        }
    }
}
