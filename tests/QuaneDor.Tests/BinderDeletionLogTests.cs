using System;
using System.IO;
using QuaneDor.Business;
using Xunit;

namespace QuaneDor.Tests
{
    public class BinderDeletionLogTests : IDisposable
    {
        private readonly string _file = Path.Combine(Path.GetTempPath(), "QuaneDorTest_" + Guid.NewGuid().ToString("N") + ".log");

        /// <summary>
        /// LogStream is static, so it is cleared here to keep later tests from writing into a
        /// deleted file.
        /// </summary>
        public void Dispose()
        {
            BinderDeletionLog.LogStream = null;
            if (File.Exists(_file)) File.Delete(_file);
        }

        [Fact]
        public void DeletionLog_WritesHeaderAndOneLinePerBinder_AppendingToEarlierRuns()
        {
            // This earlier content must survive. LogInit appends, starting with a blank line.
            File.WriteAllText(_file, "earlier run" + Environment.NewLine);
            BinderDeletionLog.LogStream = new FileLogStream(_file);

            Assert.True(BinderDeletionLog.LogInit());
            Assert.True(BinderDeletionLog.LogLoginName("Smith, Ann"));
            Assert.True(BinderDeletionLog.LogBinderCount(2));
            // CR LF, lone LF and lone CR in the reason each become a space, so one binder stays on
            // one line.
            Assert.True(BinderDeletionLog.LogBinderDeletion("Failed", "locked\r\nby\nanother\ruser", "Acme", "C1", "cg", "No",
                                                            "Audit 2025", "B1", "bg", "12/31/2025", "0", "1", "0", "0"));

            string[] lines = File.ReadAllLines(_file);
            Assert.Equal(new[] { "earlier run", "", "Login name:\tSmith, Ann", "Binders to be deleted :\t2" }, new[] { lines[0], lines[1], lines[2], lines[3] });
            Assert.Equal(5, lines.Length);
            Assert.StartsWith("\t\tFailed - Failure_Reason: locked by another user\tClient_Name: Acme\tClient_ID: C1", lines[4]);
            // The time stamp changes on every run, so only the text up to it is checked.
            Assert.Contains("\tBinder_Name: Audit 2025\tBinder_ID: B1\tBinder_GUID: bg\tPeriod_End_Date: 12/31/2025|Date_Time_Stamp: ", lines[4]);
        }

        [Fact]
        public void DeletionLog_SuccessLineHasNoFailureReason()
        {
            BinderDeletionLog.LogStream = new FileLogStream(_file);
            Assert.True(BinderDeletionLog.LogBinderDeletion("Success", null, "Acme", "C1", "cg", "Yes", "Audit", "B1", "bg", "", "1", "0", "1", "0"));
            Assert.StartsWith("\t\tSuccess - Client_Name: Acme", File.ReadAllText(_file));
        }

        [Fact]
        public void DeletionLog_WithoutStream_WritesNothingAndReportsFailure()
        {
            BinderDeletionLog.LogStream = null;
            Assert.False(BinderDeletionLog.LogInit());
        }

        [Fact]
        public void FileLogStream_SecondOpenAndUnopenedCallsFail()
        {
            // WriteLine and Close fail before Open, and a second Open fails while the stream is
            // open.
            FileLogStream stream = new FileLogStream(_file);
            Assert.False(stream.WriteLine("x"));
            Assert.False(stream.Close());
            Assert.True(stream.Open());
            Assert.False(stream.Open());
            Assert.True(stream.WriteLine("x"));
            Assert.True(stream.Close());
            Assert.Equal("x" + Environment.NewLine, File.ReadAllText(_file));
        }
    }
}
