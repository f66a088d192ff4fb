/*
 * Reads ratio classes and their balances from a trial balance for API callers. Every public method
 * runs its body through the injected invoker and opens the trial balance context from
 * Context.Instance plus an engagement context. It loads the trial balance by guid, rejects a
 * missing data model, then rejects a caller whose staff is not assigned. GetAll and Get map ratio
 * class entities to RatioClassDto through Translate. GetBalance and GetAllBalance resolve a
 * column, a grouping list and ratio classes. They read amounts from RatioClassBalances, keyed
 * first by column and then by a grouping list and ratio class tuple.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.Infrastructure;
using Engagement = Galdalin.Engagement;
using Galdalin.TrialBalance.Api.Properties;

namespace Galdalin.TrialBalance.Api
{
    internal class RatioClassApi : IRatioClassApi
    {
        private readonly IApiInvoker _apiInvoker;

        public RatioClassApi(IApiInvoker apiInvoker)
        {
            _apiInvoker = apiInvoker;
        }

        public List<RatioClassDto> GetAll(IApiContext apiContext, TrialBalanceGuid tbGuid)
        {
            return _apiInvoker.Invoke(apiContext, () =>
            {
                // The context comes straight from Context.Instance, with no overridable hook as in
                // the grouping list and period balance type classes.
                using (IContext context = Context.Instance)
                {
                    using (Engagement.BL.IContext engContext = Engagement.BL.Context.Instance)
                    {
                        ITrialBalanceEntity tbEntity = context.GetTrialBalance(tbGuid);

                        // The missing-data-model check comes before the access check, so an
                        // unknown trial balance is reported as out of range rather than as
                        // unauthorized.
                        if (tbEntity.DataModel == null)
                        {
                            throw new ArgumentOutOfRangeException("tbGuid", "The requested TrialBalance does not exist.");
                        }

                        UserAccessRightsForApis userAccess = new UserAccessRightsForApis(tbEntity, apiContext, engContext);

                        if (!userAccess.IsStaffAssigned)
                        {
                            throw new UnauthorizedAccessException(Resource.StaffNotAssignedToBinder);
                        }

                        // Deferred projection. ToList materializes it before the using blocks
                        // dispose the contexts.
                        IEnumerable<RatioClassDto> dtos = from ratioClass in tbEntity.RatioClasses select Translate(ratioClass);

                        return dtos.ToList();
                    }
                }
            });
        }

        public RatioClassDto Get(IApiContext apiContext, TrialBalanceGuid tbGuid, int ratioClassIntId)
        {
            return _apiInvoker.Invoke(apiContext, () =>
            {
                using (IContext context = Context.Instance)
                {
                    using (Engagement.BL.IContext engContext = Engagement.BL.Context.Instance)
                    {
                        ITrialBalanceEntity tbEntity = context.GetTrialBalance(tbGuid);

                        if (tbEntity.DataModel == null)
                        {
                            throw new ArgumentOutOfRangeException("tbGuid", "The requested TrialBalance does not exist.");
                        }

                        UserAccessRightsForApis userAccess = new UserAccessRightsForApis(tbEntity, apiContext, engContext);

                        if (!userAccess.IsStaffAssigned)
                        {
                            throw new UnauthorizedAccessException(Resource.StaffNotAssignedToBinder);
                        }

                        // Looked up by RatioClassIntId, not by an Id property. The first match
                        // wins when ids repeat.
                        IRatioClassEntity ratioClassEntity = tbEntity.RatioClasses.FirstOrDefault(r => r.RatioClassIntId == ratioClassIntId);

                        if (ratioClassEntity == null)
                        {
                            throw new ArgumentException("The requested Ratio Class does not exist", "ratioClassEntity");
                        }

                        return Translate(ratioClassEntity);
                    }
                }
            });
        }

        private RatioClassDto Translate(IRatioClassEntity ratioClassEntity)
        {
            if (ratioClassEntity == null)
            {
                throw new ArgumentNullException("ratioClassEntity", "RatioClass does not exist");
            }

            // AccountClassIntId falls back to -1 when the ratio class has no account class, so the
            // DTO never carries a missing account class id.
            return new RatioClassDto { RatioClassIntId = ratioClassEntity.RatioClassIntId, Abbreviation = ratioClassEntity.Abbreviation, Description = ratioClassEntity.Description, AccountClassIntId = ratioClassEntity.AccountClass?.AccountClassIntId ?? -1 };
        }

        public decimal? GetBalance(IApiContext apiContext, TrialBalanceGuid tbGuid, PeriodBalanceTypeDto periodBalanceType, int groupingListIntId, int ratioClassIntId)
        {
            return _apiInvoker.Invoke(apiContext, () =>
            {
                using (IContext context = Context.Instance)
                {
                    using (Engagement.BL.IContext engContext = Engagement.BL.Context.Instance)
                    {
                        ITrialBalanceEntity tbEntity = context.GetTrialBalance(tbGuid);

                        if (tbEntity.DataModel == null)
                        {
                            throw new ArgumentOutOfRangeException("tbGuid", "The requested TrialBalance does not exist.");
                        }

                        UserAccessRightsForApis userAccess = new UserAccessRightsForApis(tbEntity, apiContext, engContext);

                        if (!userAccess.IsStaffAssigned)
                        {
                            throw new UnauthorizedAccessException(Resource.StaffNotAssignedToBinder);
                        }

                        // Only the Id of periodBalanceType is used to find the column. Its other
                        // fields play no part here.
                        IColumnEntity columnEntity = tbEntity.Columns.FirstOrDefault(cl => cl.Id == periodBalanceType.Id);
                        IGroupingListEntity groupingListEntity = tbEntity.GroupingLists.FirstOrDefault(gl => gl.Id == groupingListIntId);
                        IRatioClassEntity ratioClassEntity = tbEntity.RatioClasses.FirstOrDefault(r => r.RatioClassIntId == ratioClassIntId);

                        // All three lookups run before any result is checked. Errors are raised in
                        // the order column, grouping list, ratio class, so the first missing item
                        // in that order is the one reported.
                        if (columnEntity == null)
                        {
                            throw new ArgumentException("The requested Column does not exist", "columnEntity");
                        }

                        if (groupingListEntity == null)
                        {
                            throw new ArgumentException("The requested Grouping List does not exist", "groupingListEntity");
                        }

                        if (ratioClassEntity == null)
                        {
                            throw new ArgumentException("The requested Ratio Class does not exist", "ratioClassEntity");
                        }

                        // Builds a fresh tuple as the second-level key. Tuple equality compares
                        // its items with their default equality, so the lookup matches a stored
                        // key holding the same grouping list and ratio class entities. That is by
                        // reference unless those types override Equals. The entry's Balance is
                        // returned as a nullable decimal.
                        return tbEntity.RatioClassBalances[columnEntity][new Tuple<IGroupingListEntity, IRatioClassEntity>(groupingListEntity, ratioClassEntity)].Balance;
                    }
                }
            });
        }

        public Dictionary<RatioClassDto, decimal?> GetAllBalance(IApiContext apiContext, TrialBalanceGuid tbGuid, PeriodBalanceTypeDto periodBalanceType, int groupingListIntId)
        {
            return _apiInvoker.Invoke(apiContext, () =>
            {
                using (IContext context = Context.Instance)
                {
                    using (Engagement.BL.IContext engContext = Engagement.BL.Context.Instance)
                    {
                        ITrialBalanceEntity trialBalance = context.GetTrialBalance(tbGuid);

                        if (trialBalance.DataModel == null)
                        {
                            throw new ArgumentOutOfRangeException("tbGuid", "The requested TrialBalance does not exist.");
                        }

                        UserAccessRightsForApis userAccess = new UserAccessRightsForApis(trialBalance, apiContext, engContext);

                        if (!userAccess.IsStaffAssigned)
                        {
                            throw new UnauthorizedAccessException(Resource.StaffNotAssignedToBinder);
                        }

                        // Resolves the column and grouping list the same way as GetBalance, but
                        // then takes every ratio class of the trial balance instead of one.
                        IColumnEntity columnEntity = trialBalance.Columns.FirstOrDefault(cl => cl.Id == periodBalanceType.Id);
                        IGroupingListEntity groupingListEntity = trialBalance.GroupingLists.FirstOrDefault(gl => gl.Id == groupingListIntId);

                        if (columnEntity == null)
                        {
                            throw new ArgumentException("The requested Column does not exist", "columnEntity");
                        }

                        if (groupingListEntity == null)
                        {
                            throw new ArgumentException("The requested GroupingListEntity does not exist", "groupingListEntity");
                        }

                        // An empty ratio class set raises an error rather than returning an empty
                        // dictionary, so a successful call always returns at least one entry.
                        if (trialBalance.RatioClasses.Count() == 0)
                        {
                            throw new ArgumentException("The requested Ratio Classes do not exist", "trialBalance.RatioClasses");
                        }

                        // Each ratio class's balance entry comes from the same two-level lookup as
                        // GetBalance. The key is rebuilt from the entry's own Entity.Item2, the
                        // ratio class half of its tuple. ToDictionary throws ArgumentException if
                        // two translated keys compare equal under RatioClassDto's equality.
                        // Example: three ratio classes give three DTO keys, each mapped to its
                        // nullable Balance.
                        return (from rc in trialBalance.RatioClasses
                                select trialBalance.RatioClassBalances[columnEntity][new Tuple<IGroupingListEntity, IRatioClassEntity>(groupingListEntity, rc)])
                                .ToDictionary(t => Translate(t.Entity.Item2), tp => tp.Balance);
                    }
                }
            });
        }
    }
}
