using Galdalin.TrialBalance.Infrastructure;
using Xunit;

namespace Galdalin.TrialBalance.Data.Tests
{
    // The state conflict check that 019's TBStateMgr makes before a TB process starts while another location holds one:
    // the matrix shipped with 107 has no entries, so no conflict is disabled and the running process still prevents the
    // requested one (TBStateMgr itself locks its state files through kernel32, which is not here).
    public class TbMatrixTests
    {
        [Fact]
        public void AConflictWithNoMatrixEntryStaysInForce()
        {
            Assert.False(TbMatrix.IsConflictDisabled(TBLocation.eTBExcel, TBProcess.eInsertTBLink, TBLocation.eTBWord, TBProcess.eQuickView));
        }
    }
}
