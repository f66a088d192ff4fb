using System;
using System.IO;
using System.Reflection;
using System.Threading;
using Xunit;

namespace DCDScheduledReport.Tests
{
    /// <summary>
    /// The scheduled report's file header and default dates from filters set here (the filters and records come
    /// from the admin database, which is not here), and its check for a running admin sync.
    /// </summary>
    public class DCDScheduledReportTests
    {
        /// <summary>
        /// Writes a private field by name. If the field is renamed, GetField returns null and
        /// SetValue throws NullReferenceException.
        /// </summary>
        private static void Set(ReportManager report, string field, object value)
        {
            typeof(ReportManager).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(report, value);
        }

        private static object Call(ReportManager report, string method, params object[] args)
        {
            return typeof(ReportManager).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(report, args);
        }

        [Fact]
        public void HeaderNamesTheFiltersAndDateRangeOfTheReport()
        {
            var report = new ReportManager();
            Set(report, "m_bIncludeBndTypes", true);
            Set(report, "m_iDateRange", (int)DCDReportLib.eDateRange.YearEnd);
            // The dates must be worked out before the header is written, because the header prints
            // the start and end dates held on the report.
            Assert.True((bool)Call(report, "CalculateStartEndDates", (int)DCDReportLib.eDateRange.YearEnd));

            var stream = new MemoryStream();
            using (var writer = new StreamWriter(stream))
            {
                Assert.True((bool)Call(report, "WriteFileHeader", writer));
                // The header is read back and split on CRLF. A leading byte order mark, if one is
                // written, is dropped so the first line starts with its label.
                string[] lines = System.Text.Encoding.UTF8.GetString(stream.ToArray()).TrimStart('\uFEFF').Split(new[] { "\r\n" }, StringSplitOptions.None);

                Assert.StartsWith("Date of report:,", lines[0]);
                Assert.Equal("Binder types:,Only DCD binders", lines[1]);
                Assert.Equal("Finalized binders:,No", lines[2]);
                Assert.Equal("Date range:,Year End", lines[3]);
                // Year End runs from 1 January to 31 December of the current year, in the current
                // culture's short date format.
                Assert.Equal("Start date:," + new DateTime(DateTime.Now.Year, 1, 1).ToShortDateString(), lines[4]);
                Assert.Equal("End date:," + new DateTime(DateTime.Now.Year, 12, 31).ToShortDateString(), lines[5].TrimEnd());
            }
        }

        [Fact]
        public void DefaultDatesFollowTheDateRangeKind()
        {
            var report = new ReportManager();
            FieldInfo start = typeof(ReportManager).GetField("m_dtStart", BindingFlags.NonPublic | BindingFlags.Instance);
            FieldInfo end = typeof(ReportManager).GetField("m_dtEnd", BindingFlags.NonPublic | BindingFlags.Instance);

            Call(report, "CalculateStartEndDates", (int)DCDReportLib.eDateRange.RetentionPeriod);
            // RetentionPeriod starts 12 months back and ends 60 days ahead, both at midnight.
            Assert.Equal(DateTime.Now.AddMonths(-12).Date, start.GetValue(report));
            Assert.Equal(DateTime.Now.AddDays(60).Date, end.GetValue(report));

            // With an unknown kind (-1) the end date is still 60 days ahead. The start date is not
            // checked.
            Call(report, "CalculateStartEndDates", -1);
            Assert.Equal(DateTime.Now.AddDays(60).Date, end.GetValue(report));

            // NoDateRange puts both dates on today.
            Call(report, "CalculateStartEndDates", (int)DCDReportLib.eDateRange.NoDateRange);
            Assert.Equal(DateTime.Today, start.GetValue(report));
            Assert.Equal(DateTime.Today, end.GetValue(report));
        }

        [Fact]
        public void RunningAdminSyncBlocksTheReport()
        {
            var exec = new ExecutionManager(new ReportManager());
            string msg;

            // With no sync holding the mutex, the check returns false and an empty message.
            Assert.False(exec.IsAdminSyncRunning(out msg));
            Assert.Equal("", msg);

            // Owning the mutex under the admin sync's name makes the check see a sync running. It
            // is released on this thread before disposal so it is not left abandoned.
            using (var sync = new Mutex(true, "fensaTia!AdminCFRSyncMutex"))
            {
                Assert.True(exec.IsAdminSyncRunning(out msg));
                Assert.Equal(exec.m_resMgr.GetString("MSG_FAILED") + ": " + exec.m_resMgr.GetString("MSG_ADMIN_SYNC_RUNNING"), msg);
                sync.ReleaseMutex();
            }
        }
    }
}
