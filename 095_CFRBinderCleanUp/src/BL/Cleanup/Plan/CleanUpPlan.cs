/*
 * Holds the state of one cleanup plan. This covers the binder and record it targets, the CFR to
 * keep and the remote CFR, an ordered list of steps, and the step being worked on. Each step pairs
 * an action with the optional record problem it answers and carries its own execution status.
 */
using System;
using System.Collections.Generic;
using CFRBinderCleanUp.BL.Cleanup.PlanExecutor;
using CFRBinderCleanUp.BL.Entity;

namespace CFRBinderCleanUp.BL.Cleanup.Plan
{
	public class CleanUpPlanStep
	{
		public CleanUpPlanAction Action { get; set; }
		public BinderRecordProblem BinderRecordProblem { get; set; }
		public PlanExecutionStatus Status { get; set; }

		/// <summary>
		/// A new step always starts as NotStarted.
		/// </summary>
		public CleanUpPlanStep(CleanUpPlanAction action, BinderRecordProblem binderRecordProblem = null)
		{
			Action = action;
			BinderRecordProblem = binderRecordProblem;
			Status = PlanExecutionStatus.NotStarted;
		}
	}

	public class CleanUpPlan
	{
		public ProblemBinder ProblemBinder { get; set; }
		public ProblemBinderRecord ProblemBinderRecord { get; set; }
		public Cfr CfrToKeep { get; set; }
		public Cfr RemoteCfr { get; set; }
		public List<CleanUpPlanStep> Steps { get; set; }
		public CleanUpPlanStep CurrentStep { get; set; }
		public PlanExecutionStatus Status { get; set; }
		public CleanUpPlanLevel CleanUpPlanLevel { get; set; }
		public bool Valid { get; set; }
		public bool RequireUserAction { get; set; }

		/// <summary>
		/// A new plan starts invalid, requires user action and has an empty step list.
		/// </summary>
		public CleanUpPlan()
		{
			Valid = false;
			RequireUserAction = true;
			Steps = new List<CleanUpPlanStep>();
			Status = PlanExecutionStatus.NotStarted;
		}

		/// <summary>
		/// The level defaults to Record, which makes CleanUpAction's reset methods work only on the
		/// record's server.
		/// </summary>
		public CleanUpPlan(ProblemBinder problemBinder, CleanUpPlanLevel cleanUpPlanLevel = CleanUpPlanLevel.Record) :
			this()
		{
			this.ProblemBinder = problemBinder;
			CleanUpPlanLevel = cleanUpPlanLevel;
		}
	}
}
