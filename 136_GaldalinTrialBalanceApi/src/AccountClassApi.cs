using System;
using System.Collections.Generic;
using System.Linq;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.Api
{
    /// <summary>
    /// Serves account class data and balances for one trial balance. Every public method first
    /// confirms the trial balance exists and the caller's staff is assigned to it, and only then
    /// reads anything.
    /// </summary>
    internal class AccountClassApi : IAccountClassApi
    {
        private readonly IApiInvoker _apiInvoker;

        public AccountClassApi(IApiInvoker apiInvoker)
        {
            // Every public call runs through this invoker together with the caller's api context.
            _apiInvoker = apiInvoker;
        }

        #region IAccountClassApi Implementation

        /// <summary>
        /// Returns collection of all AccountClass entity which are defined on server
        /// </summary>
        /// <param name="apiContext">IApiContext containing machine, staff guid and token info for security</param>
        /// <param name="tbGuid"> Guid of Trial Balance Binder</param>
        /// <returns>List of all AccountClass entity</returns>
        public List<AccountClassDto> GetAll(IApiContext apiContext, TrialBalanceGuid tbGuid)
        {
            return _apiInvoker.Invoke(apiContext, () =>
            {
                // Both contexts are opened per call and disposed when the lambda returns, so the
                // entities read here must not be used after the method exits.
                using (var trialBalanceContext = Context.Instance)
                using (var engagementContext = Engagement.BL.Context.Instance)
                {
                    ITrialBalanceEntity tb = trialBalanceContext.GetTrialBalance(tbGuid);

                    // A missing trial balance shows up as an entity with a null DataModel rather
                    // than as a null entity, so the check has to be on DataModel.
                    if (tb.DataModel == null)
                    {
                        throw new ArgumentOutOfRangeException("tbGuid", "The requested TrialBalance does not exist.");
                    }
                    // Assignment is checked only after existence. An unknown guid therefore gives
                    // ArgumentOutOfRangeException rather than UnauthorizedAccessException.
                    var userAccessRightsProvider = new UserAccessRightsForApis(tb, apiContext, engagementContext);

                    if (!userAccessRightsProvider.IsStaffAssigned)
                        throw new UnauthorizedAccessException(
                            Properties.Resource.StaffNotAssignedToBinder);

                    // The list keeps the order of tb.AccountClasses. An empty trial balance yields
                    // an empty list, not an error.
                    return tb.AccountClasses.Select(Translate).ToList();
                }
            }, true);
        }
        /// <summary>
        /// Return AccounClass entity based on specified paramaters.
        /// </summary>
        /// <param name="apiContext">IApiContext containing machine, staff guid and token info for security</param>
        /// <param name="tbGuid">AccountClass Guid to be retrieved </param>
        /// <param name="accountClassIntId">account class int id </param>
        /// <returns>AccountClass entity matching all parameters</returns>
        public AccountClassDto Get(IApiContext apiContext, TrialBalanceGuid tbGuid, int accountClassIntId)
        {
            return _apiInvoker.Invoke(apiContext, () =>
            {
                using (var trialBalanceContext = Context.Instance)
                using (var engagementContext = Engagement.BL.Context.Instance)
                {
                    ITrialBalanceEntity tb = trialBalanceContext.GetTrialBalance(tbGuid);

                    if (tb.DataModel == null)
                    {
                        throw new ArgumentOutOfRangeException("tbGuid", "The requested TrialBalance does not exist.");
                    }
                    var userAccessRightsProvider = new UserAccessRightsForApis(tb, apiContext, engagementContext);

                    if (!userAccessRightsProvider.IsStaffAssigned)
                        throw new UnauthorizedAccessException(
                            Properties.Resource.StaffNotAssignedToBinder);

                    // Only the first class with a matching AccountClassIntId is returned, so a
                    // duplicate id would hide any later entries.
                    IAccountClassEntity accountClassEntity =
                        tb
                            .AccountClasses
                            .FirstOrDefault(a => a.AccountClassIntId == accountClassIntId);

                    //validate if account class exist
                    if (accountClassEntity == null)
                    {
                        throw new ArgumentException("The requested Account Class does not exist", "accountClassEntity");
                    }

                    return Translate(accountClassEntity);
                }
            }, true);
        }

        /// <summary>
        /// Returns account class dto from entity.
        /// </summary>
        /// <param name="entity">account class entity to be translated</param>
        /// <returns>account class dto</returns>
        private AccountClassDto Translate(IAccountClassEntity entity)
        {
            // Neither caller here passes null, but an explicit null still fails with a named
            // argument rather than a NullReferenceException.
            if (entity == null)
            {
                throw new ArgumentNullException("entity", "AccountClass does not exist");
            }
            return new AccountClassDto()
            {
                AccountClassIntId = entity.AccountClassIntId,
                AccountTypeIntId = entity.AccountTypeIntId,
                Abbreviation = entity.Abbreviation,
                Description = entity.Description,
                Sequence = entity.Sequence
            };
        }

        /// <summary>
        /// Returns balance for trial balance on the basis o specified parameters.
        /// </summary>
        /// <param name="apiContext">IApiContext containing machine, staff guid and token info for security</param>
        /// <param name="tbGuid">TrialBalance GUID</param>
        /// <param name="periodBalanceType">columns.ColumnId</param>
        /// <param name="groupingListIntId">GroupingListIntID</param>
        /// <param name="accountClassIntId">Account Class Entity</param>
        /// <returns>balance</returns>
        public decimal? GetBalance(IApiContext apiContext, TrialBalanceGuid tbGuid,
                            PeriodBalanceTypeDto periodBalanceType, int groupingListIntId, int accountClassIntId)
        {
            return _apiInvoker.Invoke(apiContext, () =>
            {
                using (var trialBalanceContext = Context.Instance)
                using (var engagementContext = Engagement.BL.Context.Instance)
                {
                    ITrialBalanceEntity tb = trialBalanceContext.GetTrialBalance(tbGuid);

                    if (tb.DataModel == null)
                    {
                        throw new ArgumentOutOfRangeException("tbGuid", "The requested TrialBalance does not exist.");
                    }
                    var userAccessRightsProvider = new UserAccessRightsForApis(tb, apiContext, engagementContext);

                    if (!userAccessRightsProvider.IsStaffAssigned)
                        throw new UnauthorizedAccessException(
                            Properties.Resource.StaffNotAssignedToBinder);

                    // All three lookups run before any validation. Validation then reports the
                    // first missing item in this order: column, then grouping list, then account
                    // class.
                    IColumnEntity columnEntity = tb.Columns.FirstOrDefault(cl => cl.Id == periodBalanceType.Id);

                    IGroupingListEntity groupingListEntity =
                        tb.GroupingLists.FirstOrDefault(gl => gl.Id == groupingListIntId);

                    IAccountClassEntity accountClassEntity =
                        tb.AccountClasses.FirstOrDefault(a => a.AccountClassIntId == accountClassIntId);

                    //validate if column exist for column id
                    if (columnEntity == null)
                    {
                        throw new ArgumentException("The requested Column does not exist", "columnEntity");
                    }
                    //validate if grouping list exist for id
                    if (groupingListEntity == null)
                    {
                        throw new ArgumentException("The requested Grouping List does not exist", "groupingListEntity");
                    }
                    //validate if account class exist
                    if (accountClassEntity == null)
                    {
                        throw new ArgumentException("The requested Account Class does not exist", "accountClassEntity");
                    }
                    // The indexers are used without a presence check. If the column or the
                    // (grouping list, class) pair has no entry, the lookup throws instead of
                    // returning null. A null result means the stored balance itself is null.
                    return tb.AccountClassBalances[columnEntity][Tuple.Create(groupingListEntity, accountClassEntity)].Balance;
                }
            }, true);
        }

        /// <summary>
        /// Returns balance for trial balance on the basis o specified parameters.
        /// </summary>
        /// <param name="apiContext">IApiContext containing machine, staff guid and token info for security</param>
        /// <param name="tbGuid">TrialBalance GUID</param>
        /// <param name="periodBalanceType">periodBalanceType</param>
        /// <param name="groupingListIntId">groupingListIntId</param>
        /// <returns>balance</returns>
        public Dictionary<AccountClassDto, decimal?> GetAllBalance(IApiContext apiContext, TrialBalanceGuid tbGuid, PeriodBalanceTypeDto periodBalanceType,
                                         int groupingListIntId)
        {
            return _apiInvoker.Invoke(apiContext, () =>
            {
                using (var trialBalanceContext = Context.Instance)
                using (var engagementContext = Engagement.BL.Context.Instance)
                {
                    ITrialBalanceEntity trialBalance = trialBalanceContext.GetTrialBalance(tbGuid);

                    if (trialBalance.DataModel == null)
                    {
                        throw new ArgumentOutOfRangeException("tbGuid", "The requested TrialBalance does not exist.");
                    }
                    var userAccessRightsProvider = new UserAccessRightsForApis(trialBalance, apiContext, engagementContext);

                    if (!userAccessRightsProvider.IsStaffAssigned)
                        throw new UnauthorizedAccessException(
                            Properties.Resource.StaffNotAssignedToBinder);

                    // The id comes from the caller's PeriodBalanceTypeDto, so a null
                    // periodBalanceType throws here, before any validation message.
                    IColumnEntity columnEntity = trialBalance.Columns.FirstOrDefault(cl => cl.Id == periodBalanceType.Id);

                    IGroupingListEntity groupingListEntity =
                        trialBalance.GroupingLists.FirstOrDefault(gl => gl.Id == groupingListIntId);

                    //validate if column exist for column id
                    if (columnEntity == null)
                    {
                        throw new ArgumentException("The requested Column does not exist", "columnEntity");
                    }
                    //validate if grouping list exist for id
                    if (groupingListEntity == null)
                    {
                        throw new ArgumentException("The requested GroupingListEntity does not exist", "groupingListEntity");
                    }
                    // The dictionary is keyed by the translated dto, and AccountClassDto equality
                    // compares only AccountClassIntId, AccountTypeIntId and Sequence. Two classes
                    // that match on all three make ToDictionary throw on the duplicate key.
                    return trialBalance
                        .AccountClasses
                        .Select(ac =>
                            trialBalance.AccountClassBalances[columnEntity][Tuple.Create(groupingListEntity, ac)])
                        .ToDictionary(t => Translate(t.Entity.Item2), tp => tp.Balance);
                }
            }, true);
        }
        #endregion

    }
}
