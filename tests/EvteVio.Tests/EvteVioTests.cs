using System;
using System.Data;
using System.IO;
using Xunit;

namespace EvteVio.Tests
{
    /// <summary>
    /// The directory import's staff records read from the admin database's rows (made here), and its import log
    /// file.
    /// </summary>
    public class EvteVioTests
    {
        [Fact]
        public void StaffRowBecomesAStaffRecordWithDefaultsForEmptyColumns()
        {
            DataTable staff = new DataTable();
            foreach (string c in new[] { "staffguid", "personaltitle", "firstname", "lastname", "middlename", "staffinitial", "login",
                                         "stafftitle", "department", "workemail", "phone", "AD_staffguid" })
                staff.Columns.Add(c);
            staff.Columns.Add("AD_LastModifiedDate", typeof(DateTime));
            staff.Columns.Add("LocalLastModifiedDate", typeof(DateTime));
            staff.Columns.Add("active", typeof(bool));
            // Values are in column order. The DBNull columns are the ones expected to read as
            // defaults.
            DataRow row = staff.Rows.Add("g1", DBNull.Value, "Ann", "Lee", DBNull.Value, "AL", "alee", DBNull.Value, "Tax", "a@x", DBNull.Value,
                                         DBNull.Value, new DateTime(2024, 5, 1), DBNull.Value, false);

            var info = new StaffInfo(row);

            Assert.Equal("Ann", info.m_strFirstName);
            Assert.Equal("alee", info.m_strLogin);
            // A null text column reads as "". homeemail is not in the table at all and still reads
            // as "".
            Assert.Equal("", info.m_strPersonalTitle);
            Assert.Equal("", info.m_strHomeEmail);
            Assert.Equal("{00000000-0000-0000-0000-000000000000}", info.m_strADGuid);
            Assert.Equal(new DateTime(2024, 5, 1), info.m_dtADLastModified);
            // A null LocalLastModifiedDate reads as 1 January 1900.
            Assert.Equal(new DateTime(1900, 1, 1), info.m_dtLocalLastModified);
            // active false gives m_bDisabled true.
            Assert.True(info.m_bDisabled);
        }

        [Fact]
        public void ImportLogGoesToOneFileInTheGivenFolderWhateverItsFrequency()
        {
            string folder = Path.Combine(Path.GetTempPath(), "evtevio-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                using (var log = new ADLogMgr())
                {
                    // Log returns false until Init has succeeded.
                    Assert.False(log.Log("before"));
                    Assert.True(log.Init(folder, "import", ADLogMgr.LogFileFrequency.daily));
                    Assert.True(log.Log("after"));
                    log.CloseXmlWriter();
                }
                // Exactly one file with a fixed name is written. Neither the "import" argument nor
                // the frequency changes it.
                Assert.Equal(new[] { "Active Directory Import Log.html" }, Array.ConvertAll(Directory.GetFiles(folder), Path.GetFileName));

                // Init returns false for a folder that does not exist.
                using (var log = new ADLogMgr())
                    Assert.False(log.Init(Path.Combine(folder, "missing"), "import", ADLogMgr.LogFileFrequency.yearly));
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }
    }
}
