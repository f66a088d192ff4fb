/*
 * Queries for the writeup journal, keyed by binder GUID and, below the binder, by trial balance
 * GUID and journal type id. They return entity interfaces for journal types, writeup trial
 * balances, accounts, entries, type options and the binder. Checks cover whether an entry date is
 * valid for a binder, whether an account id exists, and whether a journal type abbreviation
 * exists. The abbreviation check takes a nullable journal type id alongside the new abbreviation.
 */
using System;
using System.Collections.Generic;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.BL.Models.WriteupJournal
{
	public interface IWriteupJournalQueries
	{
		List<IWriteUpJournalTypeEntity> AllJournalTypes(BinderGuid binderGuid, TrialBalanceGuid trialBalanceGuid);
		List<IWorkpaperEntity> AllWriteupTrialBalances(BinderGuid binderGuid);
		IWorkpaperEntity GetDefaulTrialBalance(BinderGuid binderGuid, WorkpaperGuid workpaperGuid);
		List<IAccountEntity> AllAccounts(BinderGuid binderGuid, TrialBalanceGuid trialBalanceGuid);
		List<IWriteUpJournalEntryEntity> GetWriteUpJournalEntries(BinderGuid binderGuid, TrialBalanceGuid trialBalanceGuid, int journalTypeId);
		IWriteUpJournalSettingEntity JournalTypeOptions(BinderGuid binderGuid, TrialBalanceGuid trialBalanceGuid, int journalTypeId);
		IBinderEntity GetBinder(BinderGuid binderGuid);
		bool IsValidEntryDate(BinderGuid binderGuid, DateTime date);
		WorkpaperGuid GetInitialTrialBalanceWorkpaperGuid(BinderGuid binderGuid, WorkpaperGuid commandContextWorkpaperGuid);
		bool AccountExists(BinderGuid binderGuid, TrialBalanceGuid trialBalanceGuid, int? newId);
		/// <summary>
		/// Has the same parameters and return type as AllJournalTypes.
		/// </summary>
		List<IWriteUpJournalTypeEntity> GetAllJournalTypes(BinderGuid binderGuid, TrialBalanceGuid trialBalanceGuid);
		bool JournalTypeAbbreviationExists(BinderGuid binderGuid, TrialBalanceGuid trialBalanceGuid, int? journalTypeId, string newValue);
	}
}
