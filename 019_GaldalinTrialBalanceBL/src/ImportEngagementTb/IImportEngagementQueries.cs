/*
 * Reads and writes the data an engagement trial-balance import works on. That data covers the
 * current-period columns of a source trial balance and accounts and balances compared between a
 * source and a destination binder and workpaper. It also covers journal entry column lookups,
 * trial balance and binder lookups, and the destination's account list. Most calls name a
 * workpaper by WorkpaperGuid, but column, conflict and balance-difference calls use
 * TrialBalanceGuid.
 */
using System.Collections.Generic;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.Data.DataModels.TbBin;
using Galdalin.TrialBalance.Data.Requests.ImportEngagementTb;
using Galdalin.TrialBalance.Infrastructure;
using TrialBalanceGuid = Galdalin.TrialBalance.Infrastructure.TrialBalanceGuid;

namespace Galdalin.TrialBalance.BL.ImportEngagementTb
{
    public interface IImportEngagementQueries
    {
        List<IColumnEntity> GetSourceCurrentPeriodColumns(BinderGuid binderGuid, TrialBalanceGuid trialBalanceGuid);

        List<IAccountEntity> GetImportAccountInfo(BinderGuid sourceBinderGuid,
           WorkpaperGuid sourceWorkpaperGuid,
           BinderGuid destinationBinderGuid,
           WorkpaperGuid destinationWorkpaperGuid);

        /// <summary>
        /// Takes the account-id range as a MinMax, the same type GetSelectedPriorPeriodsAccountId
        /// returns for one column, so that result can be passed straight in.
        /// </summary>
        List<PriorPeriodAccountBalanceDifferenceModel> GetImportPriorPeriodBalanceInfo(
           BinderGuid sourceBinderGuid,
           WorkpaperGuid sourceWorkpaperGuid,
           BinderGuid destinationBinderGuid,
           WorkpaperGuid destinationwWorkpaperGuid,
           MinMax accountIds);

        MinMax GetSelectedPriorPeriodsAccountId(BinderGuid sourceBinderGuid,
           WorkpaperGuid sourceWorkpaperGuid,
           int columnId);

        /// <summary>
        /// Maps a column id in a workpaper to another int column id, looked up per binder and
        /// workpaper.
        /// </summary>
        int GetJournalEntrySourceColumnId(BinderGuid binderGuid, WorkpaperGuid workpaperGuid, int columnId);

        /// <summary>
        /// Clears every account of the workpaper, while AddAccountToTrialBalance adds one account
        /// per call and returns an int for it.
        /// </summary>
        void DeleteAllAccounts(BinderGuid binderGuid, WorkpaperGuid workpaperGuid);
        int AddAccountToTrialBalance(BinderGuid binderGuid, WorkpaperGuid workpaperGuid, string accountCharNo, string description);
        bool IsWorkpaperContainConflict(BinderGuid binderGuid, TrialBalanceGuid trialBalanceGuid);
        string GetWorkpaperFilePath(BinderGuid binderGuid, WorkpaperGuid workpaperGuid);

        List<IWorkpaperEntity> AllTrialBalances(BinderGuid binderGuid);

        /// <summary>
        /// Compares account balances between one source column and one target column of two trial
        /// balances, narrowed by a journal entry id.
        /// </summary>
        List<AccountBalanceDifferenceModel> GetImportTbAccountBalanceInfo(
         BinderGuid sourceBinderGuid,
         TrialBalanceGuid sourceTrialBalanceGuid,
         int sourceColumnId,
         BinderGuid destinationBinderGuid,
         TrialBalanceGuid destinationTrialBalanceGuid,
         int targetColumnId,
         int journalEntryId);

        IBinderEntity GetBinder(BinderGuid sourceBinderGuid);

        /// <summary>
        /// Takes the trial balance's long integer id, not a guid, along with the account character
        /// number and description.
        /// </summary>
        AccountDataModel BuildNewAccountDataModel(long trialBalanceIntId, string accountCharNo, string description);
    }
}
