/*
 * Answers questions about a source and a destination trial balance so that accounts and balances
 * can be moved from one to the other, and adds or deletes accounts in a trial balance. Each method
 * opens its own Context.Instance in a using block and keeps no state between calls. Methods either
 * filter loaded entities with LINQ, or fill a data request, pass it to
 * TBDataContext.RequestSink.Handle and return that request's Results.
 * GetSelectedPriorPeriodsAccountId produces the MinMax that GetImportPriorPeriodBalanceInfo takes
 * as its column range. AddAccountToTrialBalance relies on BuildNewAccountDataModel for the row it
 * inserts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.BL.Enums;
using Galdalin.TrialBalance.Data.Requests;
using Galdalin.TrialBalance.Data.DataModels.TbBin;
using Galdalin.TrialBalance.Data.Requests.ImportEngagementTb;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.Infrastructure.Enums;

namespace Galdalin.TrialBalance.BL.ImportEngagementTb
{
    public class ImportEngagementQueries : IImportEngagementQueries
    {
        /// <summary>
        /// Looks up the trial balance by binder and workpaper guid and returns its FilePath; the
        /// context is disposed before the caller uses the string.
        /// </summary>
        public string GetWorkpaperFilePath(BinderGuid binderGuid, WorkpaperGuid workpaperGuid)
        {
            try
            {
                using (var context = Context.Instance)
                {
                    return context.GetTrialBalance(binderGuid, workpaperGuid).FilePath;
                }
            }
            catch (Exception ex)
            {
                // A bare throw rethrows the original exception with its stack trace kept, so
                // callers see the same error as without the try block; every method in this class
                // follows this pattern.
                throw;
            }
        }

        /// <summary>
        /// Returns the trial-balance workpapers that the binder entity reports, as loaded through a
        /// context that is disposed on return.
        /// </summary>
        public List<IWorkpaperEntity> AllTrialBalances(BinderGuid binderGuid)
        {
            try
            {
                using (var context = Context.Instance)
                {
                    return context.GetBinder(binderGuid).GetTrialBalanceWorkpapers();
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Picks the current-period balance columns that can serve as an import source, with rules
        /// that depend on the trial balance type; the result is always ordered by column Id.
        /// </summary>
        public List<IColumnEntity> GetSourceCurrentPeriodColumns(BinderGuid binderGuid,
            TrialBalanceGuid trialBalanceGuid)
        {
            try
            {
                using (var context = Context.Instance)
                {
                    var trialBalance = context.GetTrialBalance(binderGuid, trialBalanceGuid);

                    switch (trialBalance.TrialBalanceType)
                    {
                        // For both one-column and three-column trial balances, a column qualifies
                        // when it is in the Balance category, has no prior period (a null
                        // PriorPeriodNumber counts as 0), and has an Id above 2. Ids 1 and 2 are
                        // never returned in this branch.
                        case TrialBalanceType.OneColumnVersion:
                        case TrialBalanceType.ThreeColumnVersion:
                            return trialBalance.Columns.Where(c => c.BalanceType.Category == BalanceTypeCategory.Balance)
                                .Where(c => (c.PriorPeriodNumber ?? 0) == 0)
                                .Where(c => c.Id > 2)
                                .OrderBy(c => c.Id)
                                .ToList();

                        // Consolidated trial balances also accept the Consolidated category, and
                        // add the prior-period columns whose balance type id is 103.
                        case TrialBalanceType.Consol:
                            var consolColumns = trialBalance.Columns.Where(c =>
                                    c.BalanceType.Category == BalanceTypeCategory.Balance ||
                                    c.BalanceType.Category == BalanceTypeCategory.Consolidated)
                                .Where(c => (c.PriorPeriodNumber ?? 0) == 0);

                            // These columns need a PriorPeriodNumber above 0, while consolColumns
                            // needs 0, so the two sets cannot share a column and Union only merges
                            // them.
                            var prePeriodColumns = trialBalance.Columns.Where(c => c.BalanceType.BalanceTypeIntId == 103)
                                .Where(c =>
                                    c.BalanceType.Category == BalanceTypeCategory.Balance ||
                                    c.BalanceType.Category == BalanceTypeCategory.Consolidated)
                                .Where(c => (c.PriorPeriodNumber ?? 0) > 0);

                            return consolColumns.Union(prePeriodColumns).OrderBy(c => c.Id).ToList();

                        // Same as the one- and three-column rule but without the Id above 2
                        // filter, so the lowest balance columns are included too.
                        case TrialBalanceType.ThreeColumnVersionWithPriorYears:
                            return trialBalance.Columns.Where(c => c.BalanceType.Category == BalanceTypeCategory.Balance)
                                .Where(c => (c.PriorPeriodNumber ?? 0) == 0)
                                .OrderBy(c => c.Id)
                                .ToList();

                        // Any other type throws NotSupportedException, which the catch rethrows
                        // unchanged.
                        default:
                            throw new NotSupportedException("Unknown trial balance type");
                    }
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Returns the source accounts whose AccountCharNo matches no destination account,
        /// comparing the strings exactly, case and spaces included. An empty destination returns
        /// every source account, and a source account already in the destination is left out.
        /// </summary>
        public List<IAccountEntity> GetImportAccountInfo(BinderGuid sourceBinderGuid,
            WorkpaperGuid sourceWorkpaperGuid,
            BinderGuid destinationBinderGuid,
            WorkpaperGuid destinationWorkpaperGuid)
        {
            try
            {
                using (var context = Context.Instance)
                {
                    var sourceTb = context.GetTrialBalance(sourceBinderGuid, sourceWorkpaperGuid);
                    var destinationTb = context.GetTrialBalance(destinationBinderGuid, destinationWorkpaperGuid);
                    return sourceTb.Accounts.Where(sa => destinationTb.Accounts.All(da => da.AccountCharNo != sa.AccountCharNo)).ToList();
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Fetches per-account balance differences over a range of prior-period columns between the
        /// source and destination trial balances.
        /// </summary>
        public List<PriorPeriodAccountBalanceDifferenceModel> GetImportPriorPeriodBalanceInfo(
            BinderGuid sourceBinderGuid,
            WorkpaperGuid sourceWorkpaperGuid,
            BinderGuid destinationBinderGuid,
            WorkpaperGuid destinationwWorkpaperGuid, MinMax accountIds)
        {
            try
            {
                // Without a prior-period column range there is nothing to compare.
                if (accountIds == null)
                    return new List<PriorPeriodAccountBalanceDifferenceModel>();
                // Both trial balances are loaded only to read their guids and internal ids for the
                // data request.
                using (var context = Context.Instance)
                {
                    var sourceTb = context.GetTrialBalance(sourceBinderGuid, sourceWorkpaperGuid);
                    var destinationTb = context.GetTrialBalance(destinationBinderGuid, destinationwWorkpaperGuid);
                    // The range is widened by one on each side before it is sent; for example Min
                    // 5 and Max 7 give StartColumnId 4 and EndColumnId 8.
                    var startColumnId = accountIds.Min - 1;
                    var endColumnId = accountIds.Max + 1;

                    var priorBalanceDataRequest = new GetImportTbPriorPeriodAccountBalanceInfoDataRequest
                    {
                        SourceTrialBalanceGuid = sourceTb.TrialBalanceGuid,
                        SourceTrialBalanceIntId = sourceTb.DataModel.TrialBalanceIntId,
                        DestinationTrialBalanceGuid = destinationTb.TrialBalanceGuid,
                        DestinationTrialBalanceIntId = destinationTb.DataModel.TrialBalanceIntId,
                        StartColumnId = startColumnId,
                        EndColumnId = endColumnId
                    };

                    // The sink fills the request's Results, so the list is read only after Handle
                    // returns.
                    context.TBDataContext.RequestSink.Handle(priorBalanceDataRequest);
                    return priorBalanceDataRequest.Results.AccountBalanceInfos;
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Finds the prior-period columns that share the balance type of a chosen current-period
        /// column and returns their lowest and highest Id.
        /// </summary>
        public MinMax GetSelectedPriorPeriodsAccountId(BinderGuid sourceBinderGuid, WorkpaperGuid sourceWorkpaperGuid,
            int columnId)
        {
            try
            {
                using (var context = Context.Instance)
                {
                    var trialBalance = context.GetTrialBalance(sourceBinderGuid, sourceWorkpaperGuid);
                    if (trialBalance == null)
                        throw new Exception("trial balance not found");

                    // The column must both match columnId and be a current-period column; a
                    // prior-period column with that Id is not accepted.
                    var column =
                        trialBalance.Columns.FirstOrDefault(c => (c.PriorPeriodNumber ?? 0) == 0 && c.Id == columnId);
                    if (column != null)
                    {
                        var columnIds = new List<short>();
                        columnIds.Add(column.Id);

                        // For example, if column 4 has balance type X and prior-period columns 7
                        // and 9 also have type X, the result is Min 7 and Max 9.
                        var priorColumnIds = trialBalance.Columns
                            .Where(c => (c.PriorPeriodNumber ?? 0) > 0 &&
                                        c.BalanceType.BalanceTypeIntId == column.BalanceType.BalanceTypeIntId)
                            .Select(c => c.Id).ToList();

                        columnIds.AddRange(priorColumnIds);

                        // The range covers only the prior-period columns with the same balance
                        // type. The selected current column is not part of Min or Max.
                        if (priorColumnIds.Count == 0)
                            return null;
                        return new MinMax {Min = priorColumnIds.Min(), Max = priorColumnIds.Max()};
                    }

                    // Null means the given columnId is absent, is not a current-period column, or
                    // has no prior-period column with its balance type.
                    return null;
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }


        /// <summary>
        /// Picks the column to use as a journal-entry source for a given column, working only from
        /// column Ids lower than columnId.
        /// </summary>
        public int GetJournalEntrySourceColumnId(BinderGuid binderGuid, WorkpaperGuid workpaperGuid, int columnId)
        {
            try
            {
                using (var context = Context.Instance)
                {
                    var trialBalance = context.GetTrialBalance(binderGuid, workpaperGuid);
                    if (trialBalance == null)
                        throw new Exception("trial balance not found");

                    // The query reads only column Ids, so columnId itself does not have to exist
                    // in the trial balance.
                    var priorPeriodColIds =
                        trialBalance.Columns.Where(c => c.Id < columnId).Select(c => (int) c.Id).ToList();
                    // When more than one lower Id exists, 3 joins the candidates. With lower Ids
                    // 1, 2 and 5 the list becomes 5, 3, 2, 1 and 5 is returned. With only 1 and 2
                    // it becomes 3, 2, 1 and 3 is returned. A single lower Id is returned as is,
                    // and no lower Id returns 0.
                    if (priorPeriodColIds.Count > 1)
                        priorPeriodColIds.Add(3);

                    priorPeriodColIds = priorPeriodColIds.OrderByDescending(c => c).ToList();
                    return priorPeriodColIds.FirstOrDefault();
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Fetches account balance differences between one source column and one destination
        /// column, using a different data request when a journal entry is involved.
        /// </summary>
        public List<AccountBalanceDifferenceModel> GetImportTbAccountBalanceInfo(BinderGuid sourceBinderGuid,
            TrialBalanceGuid sourceTrialBalanceGuid,
            int sourceColumnId,
            BinderGuid destinationBinderGuid,
            TrialBalanceGuid destinationTrialBalanceGuid,
            int targetColumnId, int journalEntryId)
        {
            try
            {
                using (var context = Context.Instance)
                {
                    var sourceTb = context.GetTrialBalance(sourceBinderGuid, sourceTrialBalanceGuid);
                    var destinationTb = context.GetTrialBalance(destinationBinderGuid, destinationTrialBalanceGuid);

                    // A positive journalEntryId selects the multi request, which takes the source
                    // column as a string; zero or a negative value selects the single request with
                    // an integer column id.
                    if (journalEntryId > 0)
                    {
                        var request = new GetImportTbAccountBalanceInfoMultiDataRequest
                        {
                            SourceTrialBalanceGuid = sourceTrialBalanceGuid,
                            SourceTrialBalanceIntId = sourceTb.DataModel.TrialBalanceIntId,
                            SourceTrialBalanceTypeId = sourceTb.DataModel.TrialBalanceTypeIntId,
                            SourceColumn = sourceColumnId.ToString(),
                            DestinationTrialBalanceGuid = destinationTrialBalanceGuid,
                            DestinationTrialBalanceIntId = destinationTb.DataModel.TrialBalanceIntId,
                            DestinationTrialBalanceTypeId = destinationTb.DataModel.TrialBalanceTypeIntId,
                            DestinationColumnId = targetColumnId
                        };
                        context.TBDataContext.RequestSink.Handle(request);
                        return request.Results.AccountBalanceInfos;
                    }
                    else
                    {
                        // This request takes the type ids as int, so they are cast here, while the
                        // multi request receives them as they are.
                        var request = new GetImportTbAccountBalanceInfoDataRequest
                        {
                            SourceTrialBalanceGuid = sourceTrialBalanceGuid,
                            SourceTrialBalanceIntId = sourceTb.DataModel.TrialBalanceIntId,
                            SourceTrialBalanceTypeId = (int) sourceTb.DataModel.TrialBalanceTypeIntId,
                            SourceColumnId = sourceColumnId,
                            DestinationTrialBalanceGuid = destinationTrialBalanceGuid,
                            DestinationTrialBalanceIntId = destinationTb.DataModel.TrialBalanceIntId,
                            DestinationTrialBalanceTypeId = (int) destinationTb.DataModel.TrialBalanceTypeIntId,
                            DestinationColumnId = targetColumnId
                        };
                        context.TBDataContext.RequestSink.Handle(request);
                        return request.Results.AccountBalanceInfos;
                    }
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Sends a request to delete every account of the trial balance found by binder and
        /// workpaper guid.
        /// </summary>
        public void DeleteAllAccounts(BinderGuid binderGuid, WorkpaperGuid workpaperGuid)
        {
            try
            {
                using (var context = Context.Instance)
                using (var binContext = Context.Instance)
                {
                    // The trial balance is read through binContext, while the delete request goes
                    // through context's sink; both come from Context.Instance and are disposed in
                    // reverse order when the block ends.
                    var trialBalance = binContext.GetTrialBalance(binderGuid, workpaperGuid);

                    var request = new AccountDeleteAllDataRequest
                    {
                        TrialBalanceId = trialBalance.DataModel.TrialBalanceIntId
                    };

                    context.TBDataContext.RequestSink.Handle(request);
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Inserts one new account into the trial balance and returns its AccountIntId.
        /// </summary>
        public int AddAccountToTrialBalance(BinderGuid binderGuid, WorkpaperGuid workpaperGuid, string accountCharNo,
            string description)
        {
            try
            {
                using (var context = Context.Instance)
                {
                    var tb = context.GetTrialBalance(binderGuid, workpaperGuid);
                    var request = new AccountInsertDataRequest
                    {
                        Model = BuildNewAccountDataModel(tb.DataModel.TrialBalanceIntId, accountCharNo, description)
                    };
                    context.TBDataContext.RequestSink.Handle(request);
                    // The model starts with AccountIntId 0, and the value returned is whatever the
                    // model holds after the sink has handled the insert request.
                    return request.Model.AccountIntId;
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Builds the account row for a new account, with fixed default flags and a default
        /// description.
        /// </summary>
        public AccountDataModel BuildNewAccountDataModel(long trialBalanceIntId, string accountCharNo, string description)
        {
            try
            {
                // A null, empty or whitespace description becomes "description " followed by the
                // untrimmed number, so " 1000 " gives "description  1000 " while AccountCharNo is
                // stored as "1000". A null accountCharNo makes the Trim below throw.
                description = string.IsNullOrWhiteSpace(description) ? $"description {accountCharNo}" : description;
                return new AccountDataModel
                {
                    TrialBalanceIntId = trialBalanceIntId,
                    AccountIntId = 0,
                    AccountCharNo = accountCharNo.Trim(),
                    Description = description,
                    AllowDeleteFlg = "F",
                    IsRoundingAccount = "F",
                    CurrencySymbol = "$",
                    SignFlg = "-",
                    FlipDisplayFlg = "F",
                    InactiveFlg = "F",
                    IsRetainedEarningAccountFlg = "F"
                };
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Returns the IsConflict value of the trial balance found by binder and trial balance
        /// guid.
        /// </summary>
        public bool IsWorkpaperContainConflict(BinderGuid binderGuid, TrialBalanceGuid trialBalanceGuid)
        {
            try
            {
                using (var context = Context.Instance)
                {
                    return context.GetTrialBalance(binderGuid, trialBalanceGuid).IsConflict;
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Returns the binder entity loaded through a context that is disposed before the caller
        /// uses the entity.
        /// </summary>
        public IBinderEntity GetBinder(BinderGuid sourceBinderGuid)
        {
            try
            {
                using (var context = Context.Instance)
                {
                    return context.GetBinder(sourceBinderGuid);
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }
    }
}
