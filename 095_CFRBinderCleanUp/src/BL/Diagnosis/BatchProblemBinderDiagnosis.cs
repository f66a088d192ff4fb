/*
 * Runs a fixed-order diagnosis pipeline over a list of problem binders. Each stage applies one
 * per-binder step to every binder before the next stage starts, so plans are built only after
 * problems are detected on all binders, and are validated only after all plans exist. After
 * messages are updated, the Next button and prompt are enabled when at least one binder has a
 * valid plan, and then every binder is flagged as diagnosed.
 */
using System.Collections.Generic;
using CFRBinderCleanUp.BL.Entity;
using CFRBinderCleanUp.ViewData;

namespace CFRBinderCleanUp.BL.Diagnosis
{
    public static class BatchProblemBinderDiagnosis
    {
        public static void Diagnosis(List<ProblemBinder> binders)
        {
            // Runs first, so the later stages work on binders that have just been reset by
            // ProblemBinderDiagnosis.ClearDiagnosis.
            ClearDiagnosis(binders);
            CheckPhysicalWokpapers(binders); 
            DetectProblems(binders);
            BuildCleanUpPlans(binders);
            ValidateCleanUpPlans(binders);
            UpdateMessages(binders);
            MarkAsHavingBeenDiagnosed(binders);
        }

        private static void MarkAsHavingBeenDiagnosed(List<ProblemBinder> binders)
        {
            binders.ForEach(b => { b.HasBeenDiagnosed = true; });
        }

        public static void ClearDiagnosis(List<ProblemBinder> binders)
        {
            binders.ForEach(ProblemBinderDiagnosis.ClearDiagnosis);
        }

        private static void CheckPhysicalWokpapers(List<ProblemBinder> binders)
        {
            binders.ForEach(ProblemBinderDiagnosis.CheckPhysicalWokpapers);
        }

        private static void DetectProblems(List<ProblemBinder> binders)
        {
            binders.ForEach(ProblemBinderDiagnosis.DetectProblems);
        }

        private static void BuildCleanUpPlans(List<ProblemBinder> binders)
        {
            binders.ForEach(PlanBuilder.BuildCleanUpPlans);
        }

        private static void ValidateCleanUpPlans(List<ProblemBinder> binders)
        {
            binders.ForEach(PlanValidator.ValidateCleanUpPlans);
        }

        private static void UpdateMessages(List<ProblemBinder> binders)
        {
            binders.ForEach(ProblemBinderDiagnosis.UpdateMessages);

            // When no binder holds a valid plan, the button and prompt are left as they were.
            if (!binders.Exists(b => b.HasAValidCleanUpPlan)) return;
            CfrBinderCleanUpViewData.UpdateCleanUpButton("Next >", true);
            CfrBinderCleanUpViewData.UpdateUserAction("Please click the [Next] button to continue", true, 1);
        }
    }
}
