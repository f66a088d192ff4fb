using System.Collections.Generic;
using Galdalin.TrialBalance.BL.CommandQuery.TbCommands;
using Galdalin.TrialBalance.BL.Diagnostics;
using Galdalin.TrialBalance.BL.Entities;
using Xunit;

namespace Galdalin.TrialBalance.BL.CommandQuery.Tests
{
    // Clearing the diagnostics of every trial balance empties the whole cache without opening a trial balance, and
    // returns null (not a list of affected workpapers), which the facade's callers must check for.
    public class ClearDiagnosticCacheCommandTests
    {
        private sealed class RecordingCache : IDiagnosticsCache
        {
            public int ClearedAll;
            public int ClearedOne;
            public List<IDiagnostic> Get(ITrialBalanceEntity trialBalance) { return new List<IDiagnostic>(); }
            public void Clear() { ClearedAll++; }
            public void Clear(ITrialBalanceEntity trialBalance) { ClearedOne++; }
            public List<ITrialBalanceEntity> GetAffectedTrialBalances(ITrialBalanceEntity trialBalance) { return new List<ITrialBalanceEntity>(); }
        }

        [Fact]
        public void ClearAllEmptiesTheCacheAndReturnsNull()
        {
            var cache = new RecordingCache();

            Assert.Null(ClearDiagnosticCacheCommand.Create(cache).Execute());
            Assert.Equal(1, cache.ClearedAll);
            Assert.Equal(0, cache.ClearedOne);
        }
    }
}
