/*
 * Contract picking a new entry's reference number from trial balance, journal type and the most
 * recent reference.
 */
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.BL.Models.WriteupJournal
{
	public interface IBuildWriteupEntryReferenceDefault
	{
		string GetNewReferenceNumber(TrialBalanceGuid trialBalanceGuid, int journalTypeId, string mostRecentReferenceNumber);
	}
}
