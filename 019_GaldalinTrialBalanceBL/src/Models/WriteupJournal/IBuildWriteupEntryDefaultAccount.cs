/*
 * Contract picking a new entry's account, possibly none, from trial balance, journal type and last
 * account.
 */
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.BL.Models.WriteupJournal
{
	public interface IBuildWriteupEntryDefaultAccount
	{
		int? GetNewEntryAccount(TrialBalanceGuid trialBalanceGuid, int journalTypeId, int? mostRecentAccount);
	}
}
