/*
 * Serves read-only grouping list lookups for one trial balance and turns business entities into
 * GroupingListDto results. Each public method hands its work to the injected invoker as a lambda.
 * Inside it, the method opens a trial balance context and an engagement context, loads the trial
 * balance by guid and rejects a missing data model. It then requires the caller's staff assignment
 * before reading. Translate is the one mapping from entity to DTO, and both lookups use it.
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
    internal class GroupingListApi : IGroupingListApi
    {
        private readonly IApiInvoker _apiInvoker;

        public GroupingListApi(IApiInvoker apiInvoker)
        {
            _apiInvoker = apiInvoker;
        }

        /// <summary>
        /// Virtual so a subclass can supply a different IContext. Both lookups obtain their context
        /// only through this method.
        /// </summary>
        protected virtual IContext GetContextInstance()
        {
            return Context.Instance;
        }

        public List<GroupingListDto> GetAll(IApiContext apiContext, TrialBalanceGuid tbGuid)
        {
            return _apiInvoker.Invoke(apiContext, () =>
            {
                using (IContext context = GetContextInstance())
                {
                    using (Engagement.BL.IContext engContext = Engagement.BL.Context.Instance)
                    {
                        ITrialBalanceEntity tbEntity = context.GetTrialBalance(tbGuid);

                        // The null-conditional covers both a missing entity and an entity without
                        // a data model, and reports either one as a nonexistent trial balance.
                        if (tbEntity?.DataModel == null)
                        {
                            throw new ArgumentOutOfRangeException("tbGuid", "The requested TrialBalance does not exist.");
                        }

                        // The access check runs only after the trial balance is known to exist, so
                        // an unknown guid is reported as out of range rather than unauthorized.
                        UserAccessRightsForApis userAccess = new UserAccessRightsForApis(tbEntity, apiContext, engContext);

                        if (!userAccess.IsStaffAssigned)
                        {
                            throw new UnauthorizedAccessException(Resource.StaffNotAssignedToBinder);
                        }

                        // The query is deferred. ToList below runs Translate while both contexts
                        // are still open, before the using blocks dispose them.
                        IEnumerable<GroupingListDto> dtos = from groupingList in tbEntity.GroupingLists select Translate(groupingList);

                        return dtos.ToList();
                    }
                }
            });
        }

        public GroupingListDto Get(IApiContext apiContext, TrialBalanceGuid tbGuid, int groupingListIntId)
        {
            return _apiInvoker.Invoke(apiContext, () =>
            {
                using (IContext context = GetContextInstance())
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

                        // Matches on the entity Id. If ids repeat, the first entity in collection
                        // order wins.
                        IGroupingListEntity groupingListEntity = tbEntity.GroupingLists.FirstOrDefault(g => g.Id == groupingListIntId);

                        if (groupingListEntity == null)
                        {
                            throw new ArgumentException("The requested Grouping List does not exist", "groupingListEntity");
                        }

                        return Translate(groupingListEntity);
                    }
                }
            });
        }

        private GroupingListDto Translate(IGroupingListEntity entity)
        {
            if (entity == null)
            {
                throw new ArgumentNullException("entity", "GroupingList does not exist");
            }
            // DoNotDeleteFlg is true only when the entity's DoNotDeleteFlag equals "T", and any
            // other value maps to false. M3Status, VendorTypeId and CreationYear are copied into
            // the DTO's Int-named properties.
            return new GroupingListDto { GroupingListIntId = entity.Id, Name = entity.Name, M3IntStatus = entity.M3Status, Sequence = entity.Sequence, VendorTypeIntID = entity.VendorTypeId, DoNotDeleteFlg = entity.DoNotDeleteFlag.Equals("T"), TaxEntityNumber = entity.TaxEntityNumber, CreationIntYear = entity.CreationYear };
        }
    }
}
