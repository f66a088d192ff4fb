using System;
using System.Data;
using System.Data.SqlClient;
using Xunit;

namespace DBAccessLib.Tests
{
    /// <summary>
    /// The data access helper with no SQL Server here: a query stops at the connection, and the dates of a result
    /// are turned to local time by the helper's own rule.
    /// </summary>
    public class DBAccessMgrTests
    {
        private class ResultReader : DBAccessMgr
        {
            public void ToLocal(DataSet ds) { ConvertDateTimeToLocal(ds); }
        }

        [Fact]
        public void QueryStopsAtTheConnectionWhenNoServerAnswers()
        {
            var mgr = new DBAccessMgr { TimeOutSecond = 2 };
            var ds = new DataSet();
            string err = null;

            Assert.ThrowsAny<SqlException>(() => mgr.ExecuteGenericSQL("127.0.0.1", "LocalAdmin", "select 1", ref ds, out err));
            Assert.Empty(ds.Tables);
        }

        [Fact]
        public void DatesOfTheFirstTableTurnLocalExceptTheCalendarColumns()
        {
            string tz = Environment.GetEnvironmentVariable("TZ");
            Environment.SetEnvironmentVariable("TZ", "America/Toronto");
            TimeZoneInfo.ClearCachedData();
            try
            {
                var stored = new DateTime(2020, 1, 2, 3, 4, 5);
                var ds = new DataSet();
                DataTable t = ds.Tables.Add();
                t.Columns.Add("Modified", typeof(DateTime));
                t.Columns.Add("PeriodEndDate", typeof(DateTime));
                t.Columns.Add("EndDate", typeof(DateTime));
                t.Columns.Add("Name", typeof(string));
                t.Rows.Add(stored, stored, stored, "a");
                t.Rows.Add(DBNull.Value, stored, DBNull.Value, "b");
                DataTable second = ds.Tables.Add();
                second.Columns.Add("Modified", typeof(DateTime));
                second.Rows.Add(stored);

                new ResultReader().ToLocal(ds);

                var local = new DateTime(2020, 1, 1, 22, 4, 5);
                Assert.Equal(new object[] { local, stored, local, "a" }, t.Rows[0].ItemArray);
                Assert.Equal(new object[] { DBNull.Value, stored, DBNull.Value, "b" }, t.Rows[1].ItemArray);
                Assert.Equal(stored, second.Rows[0][0]);
            }
            finally
            {
                Environment.SetEnvironmentVariable("TZ", tz);
                TimeZoneInfo.ClearCachedData();
            }
        }
    }
}
