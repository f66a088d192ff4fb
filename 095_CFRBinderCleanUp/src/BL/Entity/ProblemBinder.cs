using System;
using System.Collections.Generic;
using CFRBinderCleanUp.BL.Cleanup.Plan;
using CFRBinderCleanUp.BL.Cleanup.PlanExecutor;

namespace CFRBinderCleanUp.BL.Entity
{
    /// <summary>
    /// Identity is the Id generated at construction, not Bid, so two instances built for the same
    /// Bid are never equal.
    /// </summary>
    public sealed class ProblemBinder : IEquatable<ProblemBinder>
    {
        /// <summary>
        /// This Guid is Not the binder's Guid.
        /// </summary>
        public string Bid { get; set; }
        public Client Client { get; set; }

        public string BinderName { get; set; }

        public string BinderIndex { get; set; }

        public DateTime YearEndDtTm { get; set; }

        public int DuplicateCount { get; set; }

        public Guid Id { get; }

        //This flag is TRUE after plan has been executed for the binder successfully (regardless of the state of LFR and Bins, which should cover EVERYTHING!)
        public bool Cleaned { get; set; }

        public List<ProblemBinderRecord> HostedBinderRecords { get; set; }

        /// <summary>
        ///     It's declarative (not set in scanner).
        /// </summary>
        public List<Server> ServersHostingMultipleRecords { get; set; }
        public List<ProblemBinderRecord> ProblemBinderRecords { get; set; }

        public List<Cfr> HostingCfrs { get; set; }

        public string DiagnosisText { get; set; }

        public List<Problem> Problems { get; set; }

        /// <summary>
        /// Constructed by the DTO.
        /// </summary>
        public List<CleanUpPlan> RecordLevelCleanupPlans { get; set; }
        /// <summary>
        ///     Crafted by
        ///     <see cref="CleanupPlanBuilder.ProblemBinderCleanUpBuilder" />
        /// </summary>
        public CleanUpPlan CurrentRecordLevelCleanupPlan { get; set; }

        /// <summary>
        ///     Several plans can be introduced here for the time being. The currently used plan
        ///     Should be set.
        ///     Crafted by
        ///     <see cref="CleanupPlanBuilder.ProblemBinderCleanUpBuilder" />
        /// </summary>
        public CleanUpPlan BinderLevelCleanupPlan { get; set; }

        /// <summary>
        /// Status for the whole binder, as opposed to the per-record plans.
        /// </summary>
        public PlanExecutionStatus CleanUpStatus { get; set; }//for the complate binder

        /// <summary>
        ///     This flag is set as TRUE by the Cleanup plan builder only if all records hosting copies of the Problem
        ///     binder can be fixed. If this flag is FALSE, it doesn't mean all records are not-fixable. Please use
        ///     "AtLeastOneRecordIsFixable()" instead.
        /// </summary>
        public bool HasAValidCleanUpPlan { get; set; }

        /// <summary>
        ///     This flag is set to true only if the ProblemBinder is selected in the GUI
        /// </summary>
        public bool HasBeenDiagnosed { get; set; }

        /// <summary>
        /// Only selected problem binders will be diagnosed/cleaned-up.
        /// </summary>
        public bool Selected { get; set; }

        public ProblemBinder()
        {
            // A new Id on every construction means a rebuilt binder is a different key in any
            // hashed collection.
            Id = Guid.NewGuid();
            DiagnosisText = string.Empty;

            ProblemBinderRecords = new List<ProblemBinderRecord>();
            HostingCfrs = new List<Cfr>();
            HostedBinderRecords = new List<ProblemBinderRecord>();
            ServersHostingMultipleRecords = new List<Server>();
            RecordLevelCleanupPlans = new List<CleanUpPlan>();
            Cleaned = false;
            Problems = new List<Problem>();
            // The binder level plan is created with Record level, the same level as the record
            // plans.
            BinderLevelCleanupPlan = new CleanUpPlan(this, CleanUpPlanLevel.Record);
            HasAValidCleanUpPlan = false;
            Selected = false;
            HasBeenDiagnosed = false;
            Client = new Client();
        }

        /// <summary>
        /// Clears diagnosis and cleanup state but keeps the records, problems and plans;
        /// GetProblemBinder calls this before rebuilding records.
        /// </summary>
        public void ResetStatus()
        {
            DiagnosisText = string.Empty;
            Cleaned = false;
            HasAValidCleanUpPlan = false;
            HasBeenDiagnosed = false;
            CleanUpStatus = PlanExecutionStatus.NotStarted;
        }

        public bool Equals(ProblemBinder other)
        {
            if (other is null)
            {
                return false;
            }

            //Check whether the compared object reference is the same.
            if (ReferenceEquals(this, other))
            {
                return true;
            }

            return Id.Equals(other.Id);
        }

        public override bool Equals(object obj)
        {
            if (obj is null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            if (obj.GetType() != GetType())
            {
                return false;
            }

            return Equals((ProblemBinder)obj);
        }

        public override int GetHashCode()
        {
            return Id.GetHashCode();
        }
    }
}
