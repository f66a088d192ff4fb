using System.Collections.Generic;
using System.Linq;
using CFRBinderCleanUp.BL.Cleanup.Plan;
using CFRBinderCleanUp.BL.Diagnosis;
using CFRBinderCleanUp.BL.Entity;
using Xunit;

namespace CFRBinderCleanUp.Tests
{
    public class CleanUpPlanTests
    {
        // A binder recorded in two central file rooms; each record is hosted on its own server.
        private static (ProblemBinder binder, ProblemBinderRecord local, ProblemBinderRecord remote) Binder()
        {
            var binder = new ProblemBinder { Bid = "B1", BinderName = "Audit 2024", BinderIndex = "A1" };
            var local = new ProblemBinderRecord { ProblemBinder = binder, LfrGuid = "CFR-1", CfrId = "CFR-1", HasBinBinderRecord = true, BinderDirectoryExists = true };
            var remote = new ProblemBinderRecord { ProblemBinder = binder, LfrGuid = "CFR-2", CfrId = "CFR-2", HasBinBinderRecord = true, BinderDirectoryExists = true };
            binder.HostedBinderRecords.AddRange(new[] { local, remote });
            return (binder, local, remote);
        }

        private static Doc Wp(string did, bool fileExists) =>
            new Doc(did) { AssociatedWithPhysicalFile = true, PhysicalFileExists = fileExists };

        private static List<Problem> Problems(ProblemBinderRecord r) => r.Problems.Select(p => p.Problem).ToList();

        // Mono's enum arrays compare as int[] against xunit's collection comparer: compare the names.
        private static string Names<T>(IEnumerable<T> items) => string.Join(", ", items);

        [Fact]
        public void Diagnosis_and_plan_copy_the_missing_workpaper_and_keep_one_copy()
        {
            var (binder, local, remote) = Binder();
            local.Docs.AddRange(new[] { Wp("D1", true), Wp("D2", false) });
            remote.Docs.AddRange(new[] { Wp("D1", true), Wp("D2", true) });

            ProblemBinderRecordDiagnosis.DetectProblems(local, binder);
            ProblemBinderRecordDiagnosis.DetectProblems(remote, binder);
            PlanBuilder.BuildCleanUpPlans(binder);
            PlanValidator.ValidateCleanUpPlans(binder);

            Assert.True(local.Docs[1].PhysicalFileFoundOnRemoteServer);
            Assert.Equal("CopyWorkpapersFromRemoteServer, UserActionTestLfrCfrSync, DeleteCopyFromRemoteCfr", Names(local.CleanUpPlan.Steps.Select(s => s.Action)));
            Assert.Equal("UserActionTestLfrCfrSync, DeleteCopyFromRemoteCfr", Names(remote.CleanUpPlan.Steps.Select(s => s.Action)));
            Assert.True(binder.HasAValidCleanUpPlan);
            Assert.Equal(2, binder.RecordLevelCleanupPlans.Count);
        }

        [Fact]
        public void Files_missing_everywhere_need_the_backup_and_a_missing_directory_covers_its_files()
        {
            var (binder, local, remote) = Binder();
            remote.HasBinBinderRecord = false;
            local.Docs.Add(Wp("D1", false));
            remote.Docs.Add(Wp("D1", false));
            ProblemBinderRecordDiagnosis.DetectProblems(local, binder);
            Assert.Equal("WorkpaperFilesMissingFromBothServers, BackupOfMissingWorkpapersMightNotExist", Names(Problems(local)));

            (binder, local, remote) = Binder();
            local.BinderDirectoryExists = false;
            local.Docs.Add(Wp("D1", false));
            remote.Docs.Add(Wp("D1", true));
            ProblemBinderRecordDiagnosis.DetectProblems(local, binder);
            Assert.Equal(Problem.BinderDirectoryMissingFromThisServer, Problems(local)[0]);
            Assert.DoesNotContain(Problem.WorkpaperFilesMissingFromThisServer, Problems(local));
            Assert.DoesNotContain(Problem.WorkpaperFilesMissingFromBothServers, Problems(local));
        }

        [Fact]
        public void Record_state_problems_and_unsolvable_ones_leave_the_plan_invalid()
        {
            var (binder, local, remote) = Binder();
            local.HasBinBinderRecord = false;
            local.IsArchived = true;
            local.CfrId = "CFR-9";
            local.DestCfrGuid = "D-1";
            ProblemBinderRecordDiagnosis.DetectProblems(local, binder);
            Assert.Equal("BinderIsArchived, CfrLfrOutOfSyncLocally, InTransitLocally, BinderRecordIntegrityUnknown, RedundantCopyExists",
                Names(Problems(local)));

            (binder, local, remote) = Binder();
            remote.Docs.Add(new Doc("D1"));
            ProblemBinderRecordDiagnosis.DetectProblems(local, binder);
            Assert.Contains(Problem.MissingDocRecords, Problems(local));
            PlanBuilder.BuildCleanUpPlans(binder);
            PlanValidator.ValidateCleanUpPlans(binder);
            Assert.False(local.CleanUpPlan.Valid);
        }
    }
}
