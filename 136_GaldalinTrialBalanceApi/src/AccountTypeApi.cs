/*
 * Serves a trial balance's account types and their balances through an API, running each public
 * call inside the injected invoker. Each public method opens a trial balance context and an
 * engagement context and loads the trial balance by guid. It then rejects a trial balance whose
 * data model is null and requires the caller's staff to be assigned before any data is read. Get
 * and GetAll turn account type entities into AccountTypeDto through Translate. GetBalance and
 * GetAllBalances read AccountTypeBalances, which is indexed first by column and then by a
 * (grouping list, account type) tuple.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.Infrastructure;


namespace Galdalin.TrialBalance.Api
{
    internal class AccountTypeApi : IAccountTypeApi
    {
        /// <summary>
        /// Set once in the constructor; every public method hands its work to this invoker as a
        /// lambda together with the api context.
        /// </summary>
        private readonly IApiInvoker _apiInvoker;

        public AccountTypeApi(IApiInvoker apiInvoker)
        {
            _apiInvoker = apiInvoker;
        }

        #region IAccountTypeApi Implementation
        /// <summary>
        /// Returns collection of all AccountType entity which are defined on server
        /// </summary>
        /// <param name="apiContext">IApiContext containing machine, staff guid and token info for security</param>
        /// <param name="tbGuid">TrialBalanceGuid</param>
        /// <returns>List of all AccountType entity</returns>
        public List<AccountTypeDto> GetAll(IApiContext apiContext, TrialBalanceGuid tbGuid)
        {
            // Both contexts are disposed when the using block ends, so the lambda must finish
            // reading entities and building DTOs before it returns.
            return _apiInvoker.Invoke(apiContext, () =>
            {
                using (var trialBalanceContext = Context.Instance)
                using (var engagementContext = Engagement.BL.Context.Instance)
                {
                    // A trial balance whose DataModel is null is reported as an
                    // ArgumentOutOfRangeException on tbGuid rather than returned empty.
                    ITrialBalanceEntity tb = trialBalanceContext.GetTrialBalance(tbGuid);

                    if (tb.DataModel == null)
                    {
                        throw new ArgumentOutOfRangeException("tbGuid", "The requested TrialBalance does not exist.");
                    }
                    // The access check needs the loaded trial balance, the api context and the
                    // engagement context, and it runs before any account type data is touched.
                    var userAccessRightsProvider = new UserAccessRightsForApis(tb, apiContext, engagementContext);

                    if (!userAccessRightsProvider.IsStaffAssigned)
                        throw new UnauthorizedAccessException(
                            Properties.Resource.StaffNotAssignedToBinder);
                    // The result keeps the order of AccountTypes; an empty collection yields an
                    // empty list, not an error.
                    return trialBalanceContext.GetTrialBalance(tbGuid).AccountTypes.Select(Translate).ToList();
                }
            }, true);
        }

        /// <summary>
        /// Return AccountType entity based on specified paramaters.
        /// </summary>
        /// <param name="apiContext">IApiContext containing machine, staff guid and token info for security</param>
        /// <param name="tbGuid">TrialBalanceGuid</param>
        /// <param name="accountTypeIntId">account type int id </param>
        /// <returns>AccountType entity matching all parameters</returns>
        public AccountTypeDto Get(IApiContext apiContext, TrialBalanceGuid tbGuid, Int16 accountTypeIntId)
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
                    // Matches on the entity Id; when several entities share the Id, FirstOrDefault
                    // returns the first, and no match gives null, which is turned into an
                    // ArgumentException below.
                    IAccountTypeEntity accountTypeEntity =
                        trialBalanceContext.GetTrialBalance(tbGuid)
                            .AccountTypes
                            .FirstOrDefault(a => a.Id == accountTypeIntId);

                    //validate if account type exist
                    if (accountTypeEntity == null)
                    {
                        throw new ArgumentException("The requested Account Type does not exist", "accountTypeEntity");
                    }

                    return Translate(accountTypeEntity);
                }
            }, true);
        }

        /// <summary>
        /// Returns account type key dto from entity.
        /// </summary>
        /// <param name="entity">account type entity to be translated</param>
        /// <returns>account type key dto</returns>
        private AccountTypeDto Translate(IAccountTypeEntity entity)
        {
            // Translate is the single mapping point, used by Select in GetAll, by Get and for the
            // dictionary keys in GetAllBalances.
            if (entity == null)
            {
                throw new ArgumentNullException("entity", "AccountType does not exist");
            }
            // AccountTypeDto equality compares AccountTypeIntId, Name and Description, so all
            // three copied values decide whether two DTOs count as the same dictionary key.
            return new AccountTypeDto()
            {
                AccountTypeIntId = entity.Id,
                Description = entity.Description,
                Name = entity.Name
            };
        }

        /// <summary>
        /// Returns balance for trial balance on the basis o specified parameters.
        /// </summary>
        /// <param name="apiContext">IApiContext containing machine, staff guid and token info for security</param>
        /// <param name="tbGuid">TrialBalance Guid</param>
        /// <param name="periodBalanceType">columns.ColumnId</param>
        /// <param name="groupingListIntId">GroupingListIntID</param>
        /// <param name="accountTypeIntId">AccountType Int ID</param>
        /// <returns>balance</returns>
        public decimal? GetBalance(IApiContext apiContext, TrialBalanceGuid tbGuid,
                            PeriodBalanceTypeDto periodBalanceType, int groupingListIntId, int accountTypeIntId)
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
                    // The column is chosen by comparing its Id with periodBalanceType.Id.
                    IColumnEntity columnEntity = tb.Columns.FirstOrDefault(cl => cl.Id == periodBalanceType.Id);

                    IGroupingListEntity groupingListEntity =
                        tb.GroupingLists.FirstOrDefault(gl => gl.Id == groupingListIntId);

                    // Here accountTypeIntId is an int, while Get takes an Int16; both are compared
                    // with the entity Id.
                    IAccountTypeEntity accountTypeEntity =
                        tb.AccountTypes.FirstOrDefault(a => a.Id == accountTypeIntId);

                    //validate if column exist for column id
                    if (columnEntity == null)
                    {
                        // The checks run in the order column, grouping list, account type, so only
                        // the first missing entity is reported even when several are absent.
                        throw new ArgumentException("The requested Column does not exist", "columnEntity");
                    }
                    //validate if grouping list exist for id
                    if (groupingListEntity == null)
                    {
                        throw new ArgumentException("The requested grouping List does not exist", "groupingListEntity");
                    }
                    //validate if account type exist
                    if (accountTypeEntity == null)
                    {
                        throw new ArgumentException("The requested account Type does not exist", "accountTypeEntity");
                    }

                    // Two lookups: the column picks an inner collection, then a tuple of the
                    // grouping list and account type picks the balance record. Tuple.Create builds
                    // a new tuple, so the inner lookup depends on tuple equality over both items.
                    // Balance is a nullable decimal and is returned as is.
                    return tb.AccountTypeBalances[columnEntity][Tuple.Create(groupingListEntity, accountTypeEntity)].Balance;
                }
            }, true);
        }

        /// <summary>
        /// Returns one entry per account type of the trial balance, holding its balance for the
        /// given column and grouping list. It uses the same validation as GetBalance, but without
        /// an account type id.
        /// </summary>
        public Dictionary<AccountTypeDto, decimal?> GetAllBalances(IApiContext apiContext, TrialBalanceGuid tbGuid, PeriodBalanceTypeDto periodBalanceType,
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
                        throw new ArgumentException("The requested grouping List does not exist", "groupingListEntity");
                    }
                    // Each balance record's Entity.Item2 is the account type, and it is translated
                    // into the key. ToDictionary throws an ArgumentException when two account
                    // types translate to equal DTOs. For example, two entities both with Id 3,
                    // Name "Cash" and the same Description would collide even though they are
                    // different entities.
                    return trialBalance
                        .AccountTypes
                        .Select(at =>
                            trialBalance.AccountTypeBalances[columnEntity][Tuple.Create(groupingListEntity, at)])
                        .ToDictionary(t => Translate(t.Entity.Item2), tp => tp.Balance);
                }
            }, true);
        }
        #endregion

    }
}
