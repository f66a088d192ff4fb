/*
 * Builds the multi-line text shown to the user during binder clean-up: a diagnosis of a problem
 * binder, the instructions for a plan's current manual step, the caption of the matching
 * confirmation check box, and a grouped list of binders awaiting a sync test. Every composing
 * method except the check box caption shares one static text buffer. Each one calls Clear first,
 * appends lines through AddLine at a given tab depth, and returns the buffer through Value.
 * Because the buffer is shared, the returned string must be taken before another compose or Clear
 * call overwrites it.
 */
using CFRBinderCleanUp.BL.Cleanup.Plan;
using CFRBinderCleanUp.BL.Cleanup.Plan.Step;
using CFRBinderCleanUp.BL.Entity;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CFRBinderCleanUp.Helper
{
    public static class TextComposer
    {
        /// <summary>
        /// Problems that are left out of the per-server section of the diagnosis, so that only the
        /// other problems appear under each hosted record.
        /// </summary>
        private static List<Problem> _binderLevelProblems = GetBinderLevelProblems();
        /// <summary>
        /// Shared buffer that Clear resets, AddLine appends to and Value returns.
        /// </summary>
        private static string Text { get; set; }

        private static List<Problem> GetBinderLevelProblems()
        {
            return new List<Problem>
            {
                Problem.RedundantBinderRecordExists,
                Problem.RedundantCopyExists,
                Problem.CfrLfrOutOfSync,
                Problem.InTransit
            };
        }

        /// <summary>
        /// Lists the binder's own problems at one tab. Then, for each hosted record that has any
        /// problem, it writes a server header at one tab with the record's remaining problems at
        /// two tabs. It ends with a note when the binder has no valid clean-up plan.
        /// </summary>
        public static string ComposeDiagnosticsText(ProblemBinder binder)
        {
            Clear();
            AddLine($"Diagnosis binder with ");
            AddLine($"Bid = {binder.Bid}");
            AddLine($"Name = {binder.BinderName}");
            AddLine($"Index ={binder.BinderIndex}");
            AddLine($"");
            binder.Problems.ForEach(p =>
            {
                AddLine(p.GetEnumDescription(), 1);
            });
            binder.HostedBinderRecords.ForEach(r =>
            {
                // The header is printed whenever the record has any problem, even if every one of
                // them is filtered out below as binder-level, so a server line can appear with
                // nothing under it.
                if (r.Problems.Any())
                {
                    AddLine($"On Server [{r.CfrServerName}]", 1);
                    r.Problems.FindAll(p => !_binderLevelProblems.Contains(p.Problem)).ForEach(p =>
                    {
                        // Problems whose description is empty or only whitespace are skipped;
                        // GetEnumDescription falls back to the enum name when no Description
                        // attribute is present.
                        if(p.Problem.GetEnumDescription().Trim().Any())
                            AddLine(p.Problem.GetEnumDescription(), 2);
                    });
                }
            });
            AddLine("");
            if(!binder.HasAValidCleanUpPlan)
                AddLine("No valid plan is available to clean up this binder.");
            return Value();
        }


        public static string ComposeUserActionText(CleanUpPlan plan)
        {
            Clear();
            AddLine($"Waiting for response...");
            var record = plan.ProblemBinderRecord;
            // Only the four manual actions produce instructions; for any other action the result
            // is just the waiting line.
            switch (plan.CurrentStep.Action)
            {
                case CleanUpPlanAction.UserActionCopyBinderDirectoryFromBackup:
                    AddLine($"Locate a backup of the binder's workpaper directory and copy it to");
                    AddLine();
                    AddLine($"[{plan.ProblemBinderRecord.CfrServerName}]");
                    AddLine(plan.ProblemBinderRecord.Path);
                    AddLine();
                    AddLine("If a backup can not be found, create the above directory manually, ");
                    AddLine("Then check the check box below and click Next to continue");
                    break;
                case CleanUpPlanAction.UserActionCopyWorkpapersFromBackup:
                    AddLine($"Locate backup of the following workpapers");
                    AddLine();
                    // Lists only documents whose physical file is reported missing and that were
                    // not found on a remote server. Each is written as its id in braces, then its
                    // extension and .szp, so Did X with extension docx gives {X}.docx.szp.
                    record.Docs.FindAll(d => d.PhysicalFileIsMissing() && !d.PhysicalFileFoundOnRemoteServer).ForEach(d =>
                    {
                        AddLine($"{{{d.Did.ToString()}}}.{d.Extension}.szp",1);
                    });
                    AddLine();
                    // Doubled braces in an interpolated string emit literal braces, so the binder
                    // id appears wrapped in { }.
                    AddLine($"in binder {{{record.Bid}}}   and copy them to");
                    AddLine();
                    AddLine($"[{plan.ProblemBinderRecord.CfrServerName}]\t\t{plan.ProblemBinderRecord.Path}");
                    AddLine();
                    AddLine("If a backup of the workpaper(s) cannot be found the utility can create replacement workpapers to continue cleaning the binder");
                    AddLine();
                    AddLine("Check the check box below and click Next to continue");
                    break;
                case CleanUpPlanAction.UserActionTestLfrCfrSync:
                    AddLine($"Log into Workpaper Management.");
                    AddLine($"Delete {{{record.BinderName}}} from LFR.");
                    AddLine();
                    AddLine($"Sync binder          {record.BinderIndex}       {record.BinderName}");
                    AddLine();
                    AddLine($"From");
                    AddLine();
                    AddLine($"{record.CfrName} ({record.CfrServerName})          {record.ProblemBinder.Client.ClientId}    -   {record.ProblemBinder.Client.Name}");
                    AddLine();
                    AddLine($"If sync is successful, open binder to verify content. Once content is verified check the below checkbox and click Next to continue.");
                    break;
                case CleanUpPlanAction.UserActionUnarchiveBinder:
                    AddLine();
                    AddLine($"Log into Admin from [{record.CfrServerName}], ");
                    AddLine($"Unarchive the binder: [{record.ProblemBinder.Client.ClientId}] - [{record.ProblemBinder.Client.Name}] - [{record.BinderName}] - [{record.BinderIndex}] from the corresponding file location.");
                    AddLine();
                    AddLine($"Check the below checkbox and click Next to continue.");
                    break;
            }
            return Value();
        }

        /// <summary>
        /// Gives the caption for the confirmation check box paired with each manual action handled
        /// in ComposeUserActionText; any other action yields an empty string. It does not touch the
        /// shared buffer.
        /// </summary>
        public static string ComposeConfirmationCheckBoxText(CleanUpPlanAction action)
        {
            string value = string.Empty;
            switch (action)
            {
                case CleanUpPlanAction.UserActionTestLfrCfrSync:
                    value = "I successfully synchronized and have verified the above binder’s content.";
                    break;
                case CleanUpPlanAction.UserActionCopyBinderDirectoryFromBackup:
                    value = "I successfully copied the binder directory to the above CFR directory";
                    break;
                case CleanUpPlanAction.UserActionCopyWorkpapersFromBackup:
                    value = "I have restored missing workpapers from backup. For the workpapers that are still missing, the utility may create replacement workpapers.";
                    break;
                case CleanUpPlanAction.UserActionUnarchiveBinder:
                    value = "I have unarchived the binder to the CFR.";
                    break;
            }
            return value;
        }

        public static string ComposeSyncTestMessage(List<BL.Cleanup.PlanExecutor.SingleBinderPlanExecutor> executors)
        {
            Clear();
            AddLine($"Waiting for response...");
            AddLine();
            AddLine($"Log into Workpaper Management and Sync the following binder(s) to LFR          ");
            AddLine();

            // Only executors paused while waiting for other binders' sync test are listed. Their
            // binders are then grouped by the CFR being kept and, within each CFR, by client.
            var toBeTestedBinders = executors.FindAll(b => b.CleanUpStatus == BL.Cleanup.PlanExecutor.PlanExecutionStatus.PausedWaitingOtherBindersForSyncTest).Select(b => b.Binder).ToList();
            // GroupBy followed by Select of the key gives the distinct CFRs in first-seen order;
            // which CFRs count as the same depends on the Equals and hash code of the CFR type.
            toBeTestedBinders.GroupBy(b => b.CurrentRecordLevelCleanupPlan.CfrToKeep).Select(b => b.Key).ToList().ForEach(c =>
            {
                AddLine($"{c.Name} ({c.Server.Name})",1);

                toBeTestedBinders.FindAll(b => b.CurrentRecordLevelCleanupPlan.CfrToKeep.Equals(c)).GroupBy(b => b.Client).Select(b => b.Key).ToList().ForEach(cl =>
                {
                    AddLine($"{cl.ClientId}   -   {cl.Name}",2);
                    toBeTestedBinders.FindAll(b => b.CurrentRecordLevelCleanupPlan.CfrToKeep.Equals(c) && b.Client.Equals(cl)).ForEach(cb =>
                    {
                        // Aligns names in a column by trimming the index at its end and padding it
                        // to 20 characters. Index A1 with name Tax gives A1, 18 spaces, then Tax.
                        // An index longer than 20 is not cut and pushes the name to the right.
                        AddLine(cb.BinderIndex.TrimEnd().PadRight(20) + cb.BinderName.TrimStart(), 6);
                    });
                });
            });

            AddLine();
            AddLine($"If sync is successful, open binder to verify content. Once content is verified check the below checkbox and click Next to continue.");
            return Value();
        }

        public static void Clear()
        {
            Text = string.Empty;            
        }

        /// <summary>
        /// Writes the tab indent, then the line and a newline, so AddLine() with no arguments adds
        /// an empty line.
        /// </summary>
        public static void AddLine(string line = "", int numberOfTabs = 0)
        {
            Text += Tabs(numberOfTabs);
            Text += line + Environment.NewLine;
        }

        /// <summary>
        /// A count of zero or less gives an empty string.
        /// </summary>
        private static string Tabs(int numberOfTabs)
        {
            var t = new System.Text.StringBuilder();
            for (var i = 0; i < numberOfTabs; i++)
            {
                t.Append('\t');
            }
            return t.ToString();
        }

        public static string Value() => Text;
    }
}
