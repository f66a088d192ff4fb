/*
 * Pairs a Problem with whether it can be solved and whether the cleanup plan builder chose to
 * solve it; PlanedToSolve starts false.
 */
namespace CFRBinderCleanUp.BL.Entity
{
    public class BinderRecordProblem
    {
        public Problem Problem { get; set; }
        public bool Solvable { get; set; }

        /// <summary>
        ///     Set by clean plan builder.
        /// </summary>
        public bool PlanedToSolve { get; set; }

        public BinderRecordProblem(Problem problem, bool solvable)
        {
            Problem = problem;
            Solvable = solvable;

            PlanedToSolve = false;
        }
    }
}
