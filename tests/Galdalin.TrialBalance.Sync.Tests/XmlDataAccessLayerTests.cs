using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using Galdalin.CommonLibrary.Infrastructure.Sync.Pattern;
using Galdalin.TrialBalance.Sync.DataAccessLayer;
using Xunit;

namespace Galdalin.TrialBalance.Sync.Tests
{
    /// <summary>
    /// Each test gets its own temp folder, deleted in Dispose, so XML files never carry over
    /// between tests.
    /// </summary>
    public class XmlDataAccessLayerTests : IDisposable
    {
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "tbsync-" + Guid.NewGuid().ToString("N"));
        private const string First = "11111111-1111-1111-1111-111111111111";
        private const string Second = "22222222-2222-2222-2222-222222222222";

        public XmlDataAccessLayerTests() { Directory.CreateDirectory(_folder); }

        public void Dispose() { Directory.Delete(_folder, true); }

        [Fact]
        public void AdminRecordsGetTheNextIdSurviveACommitAndAreDeletedByGuid()
        {
            // Records created in one transaction get ids 1, 2 in creation order, so Second reads
            // back as 2.
            XmlTbAdminDataAccessLayer admin = new XmlTbAdminDataAccessLayer(_folder);
            admin.BeginTransaction();
            admin.CreateTrialBalanceAdminRecord(First);
            admin.CreateTrialBalanceAdminRecord(Second);
            admin.CommitTransaction();

            // A fresh instance reads only what the commit wrote to disk.
            XmlTbAdminDataAccessLayer reread = new XmlTbAdminDataAccessLayer(_folder);
            reread.GetTrialBalanceInfo(Second, out long id, out string binDatabase);
            Assert.Equal(2, id);
            Assert.Equal("TB_Bin_2", binDatabase);
            // A new record reports sync version -1, and UpdateSyncVersion returns false for it.
            Assert.Equal(-1, reread.GetSyncVersion(Second));
            Assert.False(reread.UpdateSyncVersion(Second));

            reread.DeleteTrialBalanceAdminRecords(First);
            reread.GetTrialBalanceInfo(First, out long deletedId, out string _);
            // A deleted guid reads back as id 0 and sync version 0 rather than throwing.
            Assert.Equal(0, deletedId);
            Assert.Equal(0, reread.GetSyncVersion(First));
        }

        [Fact]
        public void ASharedBinFileServesEveryTrialBalance()
        {
            // When a single shared TB_Bin.xml exists, every guid maps to it with id 0, even one
            // never created.
            File.WriteAllText(Path.Combine(_folder, "TB_Bin.xml"), "<NewDataSet />");

            new XmlTbAdminDataAccessLayer(_folder).GetTrialBalanceInfo(First, out long id, out string binDatabase);

            Assert.Equal(0, id);
            Assert.Equal("TB_Bin", binDatabase);
        }

        [Fact]
        public void DeletingATrialBalanceFromTheBinKeepsTheOtherTrialBalances()
        {
            DataSet bin = new DataSet();
            foreach (string name in new[] { "TrialBalance", "Account" })
            {
                DataTable table = bin.Tables.Add(name);
                table.Columns.Add("TrialBalanceIntID", typeof(long));
                table.Columns.Add("Name", typeof(string));
                table.Rows.Add(1L, name + " of 1");
                table.Rows.Add(2L, name + " of 2");
            }
            // WriteSchema stores the column types with the data, so TrialBalanceIntID is read back
            // as long.
            bin.WriteXml(Path.Combine(_folder, "TB_Bin_1.xml"), XmlWriteMode.WriteSchema);

            XmlTbBinDataAccessLayer binDal = (XmlTbBinDataAccessLayer)new XmlTbAdminDataAccessLayer(_folder).GetBinDalByDatabaseName("TB_Bin_1");
            // Only rows with id 1 go, in every table; the commit writes the file back for the
            // reread.
            binDal.DeleteTrialBalanceBinRecords(1);
            binDal.CommitTransaction();

            XmlTbBinDataAccessLayer reread = new XmlTbBinDataAccessLayer(_folder, "TB_Bin_1");
            foreach (string name in new[] { "TrialBalance", "Account" })
            {
                DataTable left = reread.GetData(name, new SubsetPattern(), null, new List<string>());
                Assert.Equal(new[] { name + " of 2" }, left.Rows.Cast<DataRow>().Select(r => (string)r["Name"]).ToArray());
            }
        }

        [Theory]
        [InlineData("CommonBalance", false, 1)]
        [InlineData("CommonBalance", true, 10)]
        [InlineData("MapAccountGrouping", false, 1)]
        [InlineData("MapAccountGrouping", true, 10)]
        [InlineData("Account", true, 1)]
        public void BalanceTablesAreReadInTenSectionsOnlyOnceSectionFilesExist(string table, bool sectionFiles, int sections)
        {
            // One _0 section file switches the two balance tables to ten sections; Account stays
            // at one even with it.
            if (sectionFiles)
                File.WriteAllText(Path.Combine(_folder, "TB_Bin_1_" + table + "_0.xml"), "<NewDataSet />");

            Assert.Equal(sections, new XmlTbBinDataAccessLayer(_folder, "TB_Bin_1").GetSectionCount(table, new SubsetPattern()));
        }
    }
}
