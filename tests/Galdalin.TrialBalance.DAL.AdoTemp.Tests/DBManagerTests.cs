using System.Collections;
using Galdalin.TrialBalance.DAL.AdoTemp;
using Xunit;

namespace Galdalin.TrialBalance.DAL.AdoTemp.Tests
{
    public class DBManagerTests
    {
        // Closing a connection that never opened is harmless, and a stored procedure read whose connection cannot
        // open is traced, not shown: the caller gets null back.
        [Fact]
        public void RecordsetRead_WithoutAReachableServer_ReturnsNull()
        {
            var manager = new DBManager();
            manager.SetAttributeCI("Provider=SQLOLEDB;Data Source=127.0.0.1\\PROFXENGAGEMENT;Initial Catalog=TB_Temp", "se", "x");

            manager.CloseCI();
            manager.CloseCIRtn();

            var fields = new ArrayList { "@i_iTrialBalanceIntID" };
            var values = new ArrayList { 1 };
            Assert.Null(manager.GetRecordsetSetFromStoredProcADODB("USP_TB_Bin_GetGrouping", ref fields, ref values));
        }
    }
}
