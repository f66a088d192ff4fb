using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Threading.Tasks;
using MELRILIX.BackupRestoreUtil;
using MELRILIX.BackupRestoreUtil.BL.Restore;
using MELRILIX.BackupRestoreUtil.FileAccess;
using Xunit;
using H = MELRILIX.BackupRestoreUtil.Helper.Helper;

namespace BackupRestoreUtil.Tests
{
    public class RestoreTests
    {
        /// <summary>
        /// One family GUID shared by every row makes all sets of a file belong to the same backup
        /// family.
        /// </summary>
        static readonly Guid Family = Guid.NewGuid();

        // A RESTORE HEADERONLY table as SMO's ReadBackupHeader returns it (the columns the utility reads).
        static DataTable Header()
        {
            var t = new DataTable();
            t.Columns.Add("BackupName", typeof(string));
            t.Columns.Add("BackupType", typeof(byte));
            t.Columns.Add("Position", typeof(short));
            t.Columns.Add("DatabaseName", typeof(string));
            t.Columns.Add("FirstLSN", typeof(decimal));
            t.Columns.Add("LastLSN", typeof(decimal));
            t.Columns.Add("DatabaseBackupLSN", typeof(decimal));
            t.Columns.Add("ForkPointLSN", typeof(decimal));
            t.Columns.Add("BackupFinishDate", typeof(DateTime));
            t.Columns.Add("BackupSize", typeof(decimal));
            t.Columns.Add("FamilyGUID", typeof(Guid));
            t.Columns.Add("BackupSetGUID", typeof(Guid));
            t.Columns.Add("FirstRecoveryForkID", typeof(Guid));
            t.Columns.Add("RecoveryForkID", typeof(Guid));
            return t;
        }

        static void Row(DataTable t, string name, byte type, short pos, decimal first, decimal last, decimal baseLsn)
        {
            Guid fork = new Guid("11111111-1111-1111-1111-111111111111");
            // The same fork GUID as first and current recovery fork, and a null ForkPointLSN, mean
            // no fork change.
            t.Rows.Add(name, type, pos, "CentralAdmin", first, last, baseLsn, DBNull.Value, new DateTime(2024, 7, 3), 2048m, Family, Guid.NewGuid(), fork, fork);
        }

        [Fact]
        public void A_backup_file_header_gives_its_sets_and_the_chain_back_to_the_full_backup()
        {
            DataTable header = Header();
            // The full set covers 100 to 200. The first log has DatabaseBackupLSN 100, the full's
            // FirstLSN. The second log starts at 300, the first log's LastLSN, so the chain is
            // unbroken.
            Row(header, "CentralAdmin", 1, 1, 100, 200, 0);
            Row(header, "MarkedTran_1", 2, 2, 150, 300, 100);
            Row(header, "MarkedTran_1", 2, 3, 300, 400, 100);
            var file = new BackupFile(@"Full 20240703.bak", ExternalBackupType.Full, header);

            file.ProcessBackupHeader();

            Assert.Equal(3, file.BackupSets.Count);
            Assert.Equal("MarkedTran_1", file.TransactionMarkName);
            List<BackupSet> logs = file.TransactionLogBackupSets();
            Assert.Equal(2, logs.Count);

            BackupSet previous = null;
            // The second log's FirstLSN of 300 equals the first log's LastLSN, so the first log
            // precedes it.
            Assert.True(file.FindBackupSet(logs[1], BackupSetSearchType.ImmediatePrevious, ref previous));
            Assert.Same(logs[0], previous);
            Assert.True(file.FindBackupSet(logs[0], BackupSetSearchType.ImmediatePrevious, ref previous));
            Assert.Equal(InternalBackupType.Full, previous.InternalBackupType);
            Assert.True(file.HasFullBackupSet(logs[1]));
            Assert.Same(previous, logs[1].FullBackupSet);

            // The chain builder's own filter for a candidate full backup (FindCandidateFullBackupFile).
            BackupSet log = logs[0];
            // The leading spaces and the double space are kept as the builder writes them.
            // FirstLSN = 100 selects the full set at Position 1.
            string search = "     DatabaseName = '" + log.DatabaseName + "' AND FamilyGUID = '" + log.FamilyGuid + "' AND BackupType = 1  AND FirstLSN = " + log.DatabaseBackupLSN;
            BackupSet full = null;
            Assert.True(file.FindBackupSet(search, ref full));
            Assert.Equal(1, full.Position);
        }

        [Fact]
        public void A_full_backup_has_no_previous_set_and_a_broken_log_chain_is_not_bridged()
        {
            DataTable header = Header();
            Row(header, "CentralAdmin", 1, 1, 100, 200, 0);
            // LSNs 500 to 600 on base 999 match neither the full set's LastLSN of 200 nor any full
            // FirstLSN.
            Row(header, "MarkedTran_2", 2, 2, 500, 600, 999);
            var file = new BackupFile(@"x.bak", ExternalBackupType.Full, header);
            file.ProcessBackupHeader();

            BackupSet previous = null;
            Assert.False(file.FindBackupSet(file.BackupSets[0], BackupSetSearchType.ImmediatePrevious, ref previous));
            Assert.False(file.FindBackupSet(file.BackupSets[1], BackupSetSearchType.ImmediatePrevious, ref previous));
            // No search succeeded, so previous is still null.
            Assert.Null(previous);
        }

        [Theory]
        [InlineData("CentralAdmin_Full 07032024 14 05 09.bak.3.Transaction_Log 07032024 15 00 00.bak", "CentralAdmin_Full 07032024 14 05 09.bak")]
        [InlineData("FAILED - CentralAdmin_Full 07032024 14 05 09.bak.12.Transaction_Log 07032024 15 00 00.bak", "CentralAdmin_Full 07032024 14 05 09.bak")]
        [InlineData("CentralAdmin_Full 07032024 14 05 09.bak", "")]
        public void The_full_backup_name_is_inferred_from_a_log_backup_name(string logName, string expected)
        {
            Assert.Equal(expected, H.InferFullBackupFileNameFromLogBackup(logName));
        }

        [Theory]
        [InlineData("a_Full 07032024 14 05 09.bak.3.Transaction_Log 07032024 15 00 00.bak", "a_Full 07032024 14 05 09.bak.7.Transaction_Log 07032024 16 00 00.bak", true, "[3-7]")]
        [InlineData("a_Full 07032024 14 05 09.bak.4.Transaction_Log 07032024 15 00 00.bak", "a_Full 07032024 14 05 09.bak.4.Transaction_Log 07032024 16 00 00.bak", true, "4")]
        [InlineData("a_Full 07032024 14 05 09.bak.8.Transaction_Log 07032024 15 00 00.bak", "a_Full 07032024 14 05 09.bak.2.Transaction_Log 07032024 16 00 00.bak", false, "")]
        [InlineData("other.bak", "a_Full 07032024 14 05 09.bak.5.Transaction_Log 07032024 16 00 00.bak", true, "[1-5]")]
        public void Log_backup_suffixes_give_a_range(string first, string second, bool ok, string range)
        {
            string result;
            Assert.Equal(ok, H.TryToGetLogbackupFileNameSuffixRange(first, second, out result));
            Assert.Equal(range, result);
        }

        [Theory]
        [InlineData("CentralAdmin_Full 10202009 15 02 54.bak", true, 2009, 10, 20)]
        [InlineData("CentralAdmin_Full 13202009 15 02 54.bak", false, 1, 1, 1)]
        public void The_backup_date_is_read_from_a_full_backup_name(string name, bool ok, int y, int m, int d)
        {
            DateTime when;
            Assert.Equal(ok, H.TryToInferBackupDateFromFullBackupFileName(name, out when));
            if (ok) Assert.Equal(new DateTime(y, m, d, 15, 2, 54), when);
        }

        // A bin's chain whose newest file is not in the main chain, merged into a main chain with only its full file.
        [Fact]
        public void A_chain_whose_newest_file_is_not_in_the_main_chain_is_merged_ahead_of_it()
        {
            // GetUninitializedObject skips the constructor, so the merge runs on an object whose
            // fields are all at their defaults.
            var builder = (BackupChainBuilder)FormatterServices.GetUninitializedObject(typeof(BackupChainBuilder));
            var full = new BackupFile("CentralAdmin_Full 07032024 14 05 09.bak", ExternalBackupType.Full, null) { Status = BackupFileStatus.CanBeRestored };
            var log = new BackupFile("CentralBin_1 log.bak", ExternalBackupType.TransactionLog, null) { Status = BackupFileStatus.CanBeRestored };
            // The private method is found by name: renaming it leaves merge null and fails the
            // test at Invoke.
            MethodInfo merge = typeof(BackupChainBuilder).GetMethod("MergeSingleBackupChainIntoMainBackupFileChain", BindingFlags.Instance | BindingFlags.NonPublic);

            var merged = (Queue<BackupFile>)merge.Invoke(builder, new object[] { new Queue<BackupFile>(new[] { full }), new Queue<BackupFile>(new[] { log }), new List<BackupSet>() });

            // The bin chain's file goes ahead of the main chain's full file.
            Assert.Equal(new[] { log, full }, merged.ToArray());
        }

        // The selected log backup is deleted before the chains are built again: the search queue is left as it is.
        [Fact]
        public void Resetting_the_search_queue_ends_when_the_selected_file_has_been_deleted()
        {
            string folder = Path.Combine(Path.GetTempPath(), "brtests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                string selected = Path.Combine(folder, "a.bak");
                System.IO.File.WriteAllText(selected, "");
                System.IO.File.WriteAllText(Path.Combine(folder, "b.bak"), "");
                var files = new FilesInFolder(null, selected, null);
                // The selected file is deleted after FilesInFolder has seen it but before
                // Changefolder, so ResetQueue never finds it again.
                System.IO.File.Delete(selected);
                files.Changefolder(selected);

                // The 10-second wait turns a ResetQueue that never returns into a failure instead
                // of a hung run.
                Assert.True(Task.Run(() => files.ResetQueue()).Wait(10000));
                Assert.Equal(new[] { "b.bak" }, files.FileQueue.Select(f => f.Name).ToArray());
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }
    }
}
