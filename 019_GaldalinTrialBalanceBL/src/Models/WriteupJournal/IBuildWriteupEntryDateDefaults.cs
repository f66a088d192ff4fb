/*
 * Contract picking a new entry's date from trial balance, journal type and an optional most recent
 * date.
 */
using System;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.BL.Models.WriteupJournal
{
	public interface IBuildWriteupEntryDateDefaults
	{
		DateTime GetNewEntryDate(TrialBalanceGuid trialBalanceGuid, int journalTypeId, DateTime? mostRecentDate);
	}
}
