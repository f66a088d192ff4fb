using System;
using System.Data;
using System.IO;
using Galdalin.Engagement.DataAccess;
using Xunit;

namespace Galdalin.Engagement.DataAccess.Tests
{
    public class DBAccessMgrTests
    {
        [Fact]
        public void BinderGuidIsTheNameOfTheDocumentsFolder()
        {
            var binder = Guid.NewGuid();
            var mgr = new DBAccessMgr();
            Guid found = Guid.Empty;
            string error;

            Assert.True(mgr.GetBinderGuidFromDocPath(Path.Combine(Path.GetTempPath(), binder.ToString(), "wp.xls"), ref found, out error));
            Assert.Equal(binder, found);

            // A folder name shorter than a GUID is no binder and no error.
            Assert.False(mgr.GetBinderGuidFromDocPath(Path.Combine(Path.GetTempPath(), "docs", "wp.xls"), ref found, out error));
            Assert.Equal(Guid.Empty, found);
            Assert.Equal("", error);
        }

        // A folder name as long as a GUID that is none is an error: false, with the parse error's message (its
        // GENERIC_EXCEPTION text is read on the way; with no string table that read threw to the caller).
        [Fact]
        public void AFolderNameAsLongAsAGuidThatIsNoneIsReportedAsAnError()
        {
            var mgr = new DBAccessMgr();
            Guid found = Guid.NewGuid();
            string error;

            Assert.False(mgr.GetBinderGuidFromDocPath(Path.Combine(Path.GetTempPath(), new string('x', 36), "wp.xls"), ref found, out error));
            Assert.Equal(Guid.Empty, found);
            Assert.NotEqual("", error);
        }

        private class Converter : DBAccessMgr
        {
            public void Convert(DataSet dataSet)
            {
                ConvertDateTimeToLocal(dataSet);
            }
        }

        [Fact]
        public void ServerTimesBecomeLocalButCalendarDatesStay()
        {
            var utc = new DateTime(2024, 6, 1, 12, 0, 0, DateTimeKind.Unspecified);
            var table = new DataTable();
            table.Columns.Add("ModifiedDate", typeof(DateTime));
            table.Columns.Add("PeriodEndDate", typeof(DateTime));
            table.Columns.Add("DCD", typeof(DateTime));
            table.Rows.Add(utc, utc, DBNull.Value);
            var dataSet = new DataSet();
            dataSet.Tables.Add(table);

            new Converter().Convert(dataSet);

            Assert.Equal(utc.ToLocalTime(), table.Rows[0]["ModifiedDate"]);
            Assert.Equal(utc, table.Rows[0]["PeriodEndDate"]);
            Assert.Equal(DBNull.Value, table.Rows[0]["DCD"]);
        }
    }
}
