/*
 * Serves subgroup data from a trial balance: it lists the subgroups of a group, fetches one
 * subgroup, lists the accounts mapped to a subgroup, and reads subgroup balances for one column.
 * Every public method runs its work through the injected invoker with the license requirement set.
 * Each one opens a trial-balance context and an engagement context for that call only, then
 * follows the same chain: load the trial balance, confirm it has a data model, confirm the
 * caller's staff is assigned, then walk grouping list, group and subgroup by Id. Entities become
 * DTOs through the private Translate and the overridable TranslateAccount.
 */
using Galdalin.Engagement.BL;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.Infrastructure;
using System;
using System.Collections.Generic;
using System.Linq;
using IContext = Galdalin.TrialBalance.BL.IContext;
using RatioClass = Galdalin.TrialBalance.Infrastructure.Enums.RatioClass;
using Context = Galdalin.TrialBalance.BL.Context;
using Resource = Galdalin.TrialBalance.Api.Properties.Resource;

namespace Galdalin.TrialBalance.Api
{
    /// <summary> 
    /// Class containing methods for retrieving 
    /// subgroups and balances.
    /// </summary>
    internal class SubGroupApi : ISubGroupApi
    {
        /// <summary>
        /// Shared invoker through which every public method here runs its lambda, each passing
        /// requireLicense as true.
        /// </summary>
        private readonly IApiInvoker _apiInvoker;

        /// <summary>
        /// Constructor for SubGroupsApi
        /// </summary>
        /// <param name="apiInvoker"></param>
        public SubGroupApi(IApiInvoker apiInvoker)
        {
            _apiInvoker = apiInvoker;
        }

        /// <summary>
        /// Method to get the trial balance context instance
        /// </summary>
        /// <returns></returns>
        protected virtual BL.IContext GetContextInstance()
        {
            // Virtual so a derived class can supply a different trial-balance context. Each public
            // method disposes whatever is returned here at the end of its using block, so an
            // override must hand out an instance that can be disposed after every call.
            return Context.Instance;
        }

        /// <summary>
        /// Method to get a list of all the subgroups.
        /// </summary>
        /// <returns>List of subgroups.</returns>
        public List<SubGroupDto> GetAll(IApiContext apiContext, TrialBalanceGuid tbGuid, int groupingListIntId, int groupingId)
        {
            // The lambda's return value is what Invoke returns; the trailing true argument sets
            // requireLicense for this call.
            return _apiInvoker.Invoke(apiContext, () =>
            {
                // Both contexts are disposed when the lambda leaves this block, whether it returns
                // or throws, so only DTOs built inside the block are handed back, never entities.
                using (var blcontext = GetContextInstance())
                using (var engagementBLContext = Galdalin.Engagement.BL.Context.Instance)
                {
                    var tb = blcontext.GetTrialBalance(tbGuid);

                    // A null DataModel is treated as a missing trial balance and reported as an
                    // out-of-range tbGuid. This check must come before the access check, which is
                    // built from the same trial balance object.
                    if (tb.DataModel == null)
                    {
                        throw new ArgumentOutOfRangeException(nameof(tbGuid), "The requested TrialBalance does not exist.");
                    }

                    // Access is decided per trial balance: the staff identified by apiContext must
                    // be assigned to it, otherwise the call fails before any grouping data is
                    // read.
                    var userAccess = new UserAccessRightsForApis(tb, apiContext, engagementBLContext);
                    if (!(userAccess.IsStaffAssigned))
                    {
                        throw new UnauthorizedAccessException(Resource.StaffNotAssignedToBinder);
                    }

                    // Lookups go from the outer container inward, each by Id with FirstOrDefault,
                    // so a missing level fails with an ArgumentException for that level instead of
                    // a null reference further down.
                    IGroupingListEntity groupingList = tb.GroupingLists.FirstOrDefault(gl => (gl.Id == groupingListIntId));
                    if (groupingList == null)
                    {
                        throw new ArgumentException("The requested Grouping List does not exist", nameof(groupingList));
                    }
                    IGroupEntity group = groupingList.Groups.FirstOrDefault(g => (g.Id == groupingId));
                    if (group == null)
                    {
                        throw new ArgumentException("The requested Groups do not exist", "groups");
                    }
                    // An empty list comes back when the group has no subgroups; each entity passes
                    // through Translate, which throws on a null element and so fails the whole
                    // call.
                    return group.Subgroups.Select(Translate).ToList();
                }

            }, true);
        }

        /// <summary>
        /// Method to get subgroups by subgroupIntId.
        /// </summary>
        /// <param name="tbGuid"></param>
        /// <param name="groupingListIntId"></param>
        /// <param name="groupingId"></param>
        /// <param name="subGroupIntId"></param>
        /// <returns></returns>
        public SubGroupDto Get(IApiContext apiContext, TrialBalanceGuid tbGuid, int groupingListIntId, int groupingId, int subGroupIntId)
        {
            // Same checks as GetAll, then one level further down to a single subgroup.
            return _apiInvoker.Invoke(apiContext, () =>
            {
                using (var blcontext = GetContextInstance())
                using (var engagementBLContext = Galdalin.Engagement.BL.Context.Instance)
                {
                    var tb = blcontext.GetTrialBalance(tbGuid);

                    if (tb.DataModel == null)
                    {
                        throw new ArgumentOutOfRangeException(nameof(tbGuid), "The requested TrialBalance does not exist.");
                    }

                    var userAccess = new UserAccessRightsForApis(tb, apiContext, engagementBLContext);
                    if (!(userAccess.IsStaffAssigned))
                    {
                        throw new UnauthorizedAccessException(Resource.StaffNotAssignedToBinder);
                    }

                    var groupingList = tb.GroupingLists.FirstOrDefault(gl => gl.Id == groupingListIntId);
                    if (groupingList == null)
                    {
                        throw new ArgumentException("The requested Grouping List does not exist", nameof(groupingList));
                    }
                    var group = groupingList.Groups.FirstOrDefault(g => g.Id == groupingId);
                    if (group == null)
                    {
                        throw new ArgumentException("The requested Groups do not exist", "groups");
                    }
                    // Only this method checks the Subgroups collection itself for null and reports
                    // that case as a missing subgroup list.
                    var subgroupEntities = group.Subgroups;
                    if (subgroupEntities == null)
                    {
                        throw new ArgumentException("The Sub Group List that contains the requested SubGroup, does not exist", nameof(subgroupEntities));
                    }
                    // Matching uses FirstOrDefault, so if two subgroups share an Id, the first in
                    // collection order is returned.
                    var subgroupEntity = subgroupEntities.FirstOrDefault(sg => sg.Id == subGroupIntId);
                    if (subgroupEntity == null)
                    {
                        throw new ArgumentException("The requested SubGroup does not exist", nameof(subgroupEntity));
                    }
                    return Translate(subgroupEntity);
                }
            }, true);
        }

        /// <summary>
        /// Method to get accounts childred of a subGroup
        /// </summary>
        /// <param name="apiContext"></param>
        /// <param name="tbGuid"></param>
        /// <param name="groupingListIntId"></param>
        /// <param name="groupingId"></param>
        /// <param name="subGroupIntId"></param>
        /// <returns></returns>
        public List<AccountDto> GetAccountsInSubGroup(IApiContext apiContext, TrialBalanceGuid tbGuid, int groupingListIntId, int groupingId, int subGroupIntId)
        {
            return _apiInvoker.Invoke(apiContext, () =>
            {
                using (var blcontext = GetContextInstance())
                using (var engagementBLContext = Galdalin.Engagement.BL.Context.Instance)
                {
                    var trialBalance = blcontext.GetTrialBalance(tbGuid);

                    if (trialBalance.DataModel == null)
                    {
                        throw new ArgumentOutOfRangeException(nameof(tbGuid), "The requested TrialBalance does not exist.");
                    }

                    var userAccess = new UserAccessRightsForApis(trialBalance, apiContext, engagementBLContext);
                    if (!(userAccess.IsStaffAssigned))
                    {
                        throw new UnauthorizedAccessException(Resource.StaffNotAssignedToBinder);
                    }

                    var groupingList = trialBalance.GroupingLists.FirstOrDefault(gl => (gl.Id == groupingListIntId));
                    if (groupingList == null)
                    {
                        throw new ArgumentException("The requested Grouping List does not exist", nameof(groupingList));
                    }
                    var group = groupingList.Groups.FirstOrDefault(g => (g.Id == groupingId));
                    if (group == null)
                    {
                        throw new ArgumentException("The requested Groups do not exist", nameof(group));
                    }
                    var subgroupEntity = group.Subgroups.FirstOrDefault(sg => (sg.Id == subGroupIntId));
                    if (subgroupEntity == null)
                    {
                        throw new ArgumentException("The requested SubGroup does not exist", nameof(subgroupEntity));
                    }
                    // Mapped accounts are returned in their stored order, each converted by
                    // TranslateAccount, so an override of TranslateAccount in a derived class
                    // changes this method's output too.
                    return subgroupEntity.MappedAccounts.Select(TranslateAccount).ToList();
                }

            }, true);
        }

        /// <summary>
        /// Method to translate a subgroup entity to a dto
        /// </summary>
        /// <param name="entity"></param>
        /// <returns></returns>
        private SubGroupDto Translate(ISubgroupEntity entity)
        {
            // Throwing here, rather than returning null, means one null element makes the whole
            // list or dictionary call fail.
            if (entity == null)
            {
                throw new ArgumentNullException(nameof(entity), "Subgroup does not exist");
            }

            // A missing AccountClass or RatioClass maps to -1. For example, a subgroup with
            // account class 4 and no ratio class yields AccountClassIntId 4 and RatioClassIntId
            // -1. ParentGroup is read without a null check, so every entity passed in must have a
            // parent group.
            var dto = new SubGroupDto()
            {
                SubGroupIntId = entity.Id,
                AccountClassIntId = entity.AccountClass?.AccountClassIntId ?? -1,
                FirstLevelIndex = entity.FirstLevelIndex,
                LineNumInTaxReturn = entity.LineNumInTaxReturn,
                Name = entity.Name,
                OptionCode = entity.OptionCode,
                ParentGroupIntId = entity.ParentGroup.Id,
                RatioClassIntId = entity.RatioClass?.RatioClassIntId ?? -1,
                SecondLevelIndex = entity.SecondLevelIndex,
                SendToTax = entity.SendToTax,
                Sequence = entity.Sequence,
                SuffixNumber = entity.SuffixNumber
            };
            return dto;
        }

        /// <summary>
        /// Method to translate an account entity to a dto
        /// </summary>
        /// <param name="accountEntity"></param>
        /// <returns></returns>
        protected virtual AccountDto TranslateAccount(IAccountEntity accountEntity)
        {
            if (accountEntity == null)
            {
                throw new ArgumentNullException(nameof(accountEntity), "Account does not exist");
            }

            // A missing Fund yields FundIntId 0 here, whereas Translate uses -1 for a missing
            // class. CurrencySymbol is filled from the entity's CurrentSymbol.
            var dto = new AccountDto()
            {
                AccountIntId = accountEntity.AccountIntId,
                AccountCharNo = accountEntity.AccountCharNo,
                AllowDeleteFlg = accountEntity.AllowDeleteFlg,
                CurrencySymbol = accountEntity.CurrentSymbol,
                Description = accountEntity.Description,
                FlipDisplayFlg = accountEntity.FlipDisplayFlg,
                FundIntId = accountEntity.Fund == null ? 0 : accountEntity.Fund.FundIntId,
                IsRoundingAccount = accountEntity.IsRoundingAccount,
                SignFlg = accountEntity.SignFlg,
                InactiveFlg = accountEntity.InactiveFlg,
                IsRetainedEarningAccountFlg = accountEntity.IsRetainedEarningAccountFlg
            };
            return dto;
        }

        /// <summary>
        /// Gets the balance for all subgroups within a specific group.
        /// </summary>
        /// <param name="apiContext"></param>
        /// <param name="tbGuid"></param>
        /// <param name="periodBalanceType"></param>
        /// <param name="groupingListIntId"></param>
        /// <param name="groupingId"></param>
        /// <returns></returns>
        public Dictionary<SubGroupDto, decimal?> GetAllBalances(IApiContext apiContext, TrialBalanceGuid tbGuid, PeriodBalanceTypeDto periodBalanceType, int groupingListIntId, int groupingId)
        {
            return _apiInvoker.Invoke(apiContext, () =>
            {
                using (var blcontext = GetContextInstance())
                using (var engagementBLContext = Galdalin.Engagement.BL.Context.Instance)
                {
                    var trialBalance = blcontext.GetTrialBalance(tbGuid);
                    if (trialBalance.DataModel == null)
                    {
                        throw new ArgumentOutOfRangeException(nameof(tbGuid), "The requested TrialBalance does not exist.");
                    }

                    var userAccess = new UserAccessRightsForApis(trialBalance, apiContext, engagementBLContext);
                    if (!(userAccess.IsStaffAssigned))
                    {
                        throw new UnauthorizedAccessException(Resource.StaffNotAssignedToBinder);
                    }

                    // The period balance type is matched to a trial balance column by Id, so
                    // periodBalanceType must be non-null. The column is validated before the
                    // grouping lookups, so a bad column is reported first even when the grouping
                    // Ids are also wrong.
                    var columnEntity = trialBalance.Columns.FirstOrDefault(cl => cl.Id == periodBalanceType.Id);
                    if (columnEntity == null)
                    {
                        throw new ArgumentException("The requested Column does not exist", nameof(columnEntity));
                    }
                    var groupinglist = trialBalance.GroupingLists.FirstOrDefault(gl => gl.Id == groupingListIntId);
                    if (groupinglist == null)
                    {
                        throw new ArgumentException("The requested Grouping List does not exist", "groupingList");
                    }
                    var group = groupinglist.Groups.FirstOrDefault(g => g.Id == groupingId);
                    if (group == null)
                    {
                        throw new ArgumentException("The requested Group does not exist", nameof(group));
                    }
                    // The keys are SubGroupDto values, whose equality compares SubGroupIntId,
                    // ParentGroupIntId, Sequence and SecondLevelIndex. Two subgroups that match on
                    // all four would make ToDictionary throw ArgumentException. Each value is that
                    // subgroup's Balance in the chosen column, indexed first by column and then by
                    // subgroup entity, and it may be null.
                    return group.Subgroups.ToDictionary(Translate, sg => trialBalance.SubgroupBalances[columnEntity][sg].Balance);
                }

            }, true);
        }

        /// <summary>
        /// Gets the balance for a specific subgroup.
        /// </summary>
        /// <param name="apiContext"></param>
        /// <param name="tbGuid"></param>
        /// <param name="periodBalanceType"></param>
        /// <param name="groupingListIntId"></param>
        /// <param name="groupingId"></param>
        /// <param name="subGroupIntId"></param>
        /// <returns></returns>
        public decimal? GetBalance(IApiContext apiContext, TrialBalanceGuid tbGuid, PeriodBalanceTypeDto periodBalanceType, int groupingListIntId, int groupingId, int subGroupIntId)
        {
            return _apiInvoker.Invoke(apiContext, () =>
            {
                using (var blcontext = GetContextInstance())
                using (var engagementBLContext = Galdalin.Engagement.BL.Context.Instance)
                {
                    var trialBalance = blcontext.GetTrialBalance(tbGuid);

                    if (trialBalance.DataModel == null)
                    {
                        throw new ArgumentOutOfRangeException(nameof(tbGuid), "The requested TrialBalance does not exist.");
                    }

                    var userAccess = new UserAccessRightsForApis(trialBalance, apiContext, engagementBLContext);
                    if (!(userAccess.IsStaffAssigned))
                    {
                        throw new UnauthorizedAccessException(Resource.StaffNotAssignedToBinder);
                    }

                    var columnEntity = trialBalance.Columns.FirstOrDefault(cl => cl.Id == periodBalanceType.Id);
                    if (columnEntity == null)
                    {
                        throw new ArgumentException("The requested Column does not exist", nameof(columnEntity));
                    }
                    var groupinglist = trialBalance.GroupingLists.FirstOrDefault(gl => gl.Id == groupingListIntId);
                    if (groupinglist == null)
                    {
                        throw new ArgumentException("The requested Grouping List does not exist", "groupingList");
                    }
                    var group = groupinglist.Groups.FirstOrDefault(g => g.Id == groupingId);
                    if (group == null)
                    {
                        throw new ArgumentException("The requested Groups do not exist", "groups");
                    }
                    // Same column-then-grouping order as GetAllBalances, narrowed to one subgroup
                    // by Id. An unknown subgroup Id fails here, before any balance is read.
                    var subgroup = group.Subgroups.FirstOrDefault(sb => sb.Id == subGroupIntId);
                    if (subgroup == null)
                    {
                        throw new ArgumentException("The requested Sub Group does not exist", "subGroupEntity");
                    }
                    // Reads the same column-then-subgroup index as GetAllBalances, so for a given
                    // column both methods report the same value for a subgroup. A null Balance is
                    // passed back unchanged.
                    return trialBalance.SubgroupBalances[columnEntity][subgroup].Balance;
                }

            }, true);
        }
    }
}
