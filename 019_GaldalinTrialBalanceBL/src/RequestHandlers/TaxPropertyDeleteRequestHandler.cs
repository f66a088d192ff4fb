/*
 * Deletes every group in one grouping list of a trial balance whose tax line matches a requested
 * property number and type, along with those groups' subgroups. The handler looks up the trial
 * balance, then the grouping list by id, and returns NotFound if either is missing. For a
 * dyna-linked tax software interface it first sends ungroup-accounts requests. It then sends
 * delete requests to the data context's sink, subgroups before groups, passes the request to the
 * grouping list entity and updates the timestamp.
 */
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.BL.Requests;
using Galdalin.TrialBalance.Data.DataModels.TbBin;
using Galdalin.TrialBalance.Data.Requests.Grouping;
using System.Linq;

namespace Galdalin.TrialBalance.BL.RequestHandlers
{
    public class TaxPropertyDeleteRequestHandler : IRequestHandler
    {

        /// <summary>
        /// Supplies the trial balance lookup, two separate request sinks and the timestamp update
        /// used by this handler.
        /// </summary>
        private readonly IContext _entityContext;

        public TaxPropertyDeleteRequestHandler(IContext entityContext)
        {
            _entityContext = entityContext;
        }

        /// <summary>
        /// The cast throws InvalidCastException if the request is not a TaxPropertyDeleteRequest.
        /// </summary>
        public RequestResult Handle(object request)
        {
            return Handle((TaxPropertyDeleteRequest)request);
        }

        private RequestResult Handle(TaxPropertyDeleteRequest request)
        {
            var trialbalance = _entityContext.GetTrialBalance(request.TrialBalanceGuid);
            if (trialbalance == null)
                return RequestResult.NotFound;


            var groupingList = trialbalance
                .GroupingLists
                .FirstOrDefault(gl => gl.Id == request.GroupingListId);

            if (groupingList == null)
                return RequestResult.NotFound;

            // Ungroup requests are sent only for dyna-linked interfaces; otherwise the handler
            // goes straight to deletion.
            if(trialbalance.TaxSoftwareInterface.IsDynaLinked)
                UpdateDatabase_UnGroupAccounts(request, groupingList);

            UpdateDatabase_DeleteGroups(request, groupingList, trialbalance);
            UpdateEntity(groupingList, request);
            // Reached only on the success path, so a NotFound result leaves the timestamp
            // untouched.
            _entityContext.UpdateTimeStamp();
            return RequestResult.Success;
        }

        private void UpdateDatabase_UnGroupAccounts(TaxPropertyDeleteRequest request, IGroupingListEntity groupingList)
        {
            // Subgroup requests are built first and top-level group requests appended after them.
            // For example, group G1 with subgroups S1 and S2 yields requests for S1, S2, then G1.
            // Groups without a tax line never match.
            var groups = groupingList.Groups
                .Where(g => g.TaxLine != null 
                    && g.TaxLine.PropertyNumber == request.PropertyNum
                    && g.TaxLine.PropertyType == request.PropertyType)
                .SelectMany(g => g.Subgroups)
                .Select(sg => new GroupingUngroupAccountsRequest
                {
                    TrialBalanceGuid = request.TrialBalanceGuid,
                    GroupingListId = request.GroupingListId,
                    GroupId = sg.Id
                }).ToList();

            groups.AddRange(groupingList.Groups
                .Where(g => g.TaxLine != null
                    && g.TaxLine.PropertyNumber == request.PropertyNum
                    && g.TaxLine.PropertyType == request.PropertyType)
                .Select(g => new GroupingUngroupAccountsRequest
                {
                    TrialBalanceGuid = request.TrialBalanceGuid,
                    GroupingListId = request.GroupingListId,
                    GroupId = g.Id
                }));

            foreach (var groupingUngroupAccountsRequest in groups)
            {
                // Ungrouping goes through the entity context's sink, while the deletes below go
                // through the trial balance data context's sink.
                _entityContext.RequestSink.Handle(groupingUngroupAccountsRequest);
            }
        }

        private void UpdateDatabase_DeleteGroups(TaxPropertyDeleteRequest request, IGroupingListEntity groupingList, ITrialBalanceEntity trialbalance)
        {
            // Subgroups are deleted before their parent groups.
            DeleteSubGroups(request, groupingList, trialbalance);
            DeleteGroups(request, groupingList, trialbalance);
        }

        private void DeleteSubGroups(TaxPropertyDeleteRequest request, IGroupingListEntity groupingList, ITrialBalanceEntity trialbalance)
        {
            // Despite its name, this list holds one delete request per subgroup of each matching
            // group. Each request carries the integer trial balance id rather than the request's
            // GUID.
            var parentGroupIds = groupingList.Groups
                                    .Where(g => g.TaxLine != null
                                        && g.TaxLine.PropertyNumber == request.PropertyNum
                                        && g.TaxLine.PropertyType == request.PropertyType)
                                    .SelectMany(g => g.Subgroups)
                                    .Select(sg => new GroupingDeleteDataRequest
                                    {
                                        Model = new GroupingDataModel()
                                        {
                                            Id = sg.Id,
                                            TrialBalanceId = trialbalance.DataModel.TrialBalanceIntId
                                        }
                                    }).ToList();

            foreach (var parentgroup in parentGroupIds)
            {
                _entityContext.TBDataContext.RequestSink.Handle(parentgroup);
            }
        }

        private void DeleteGroups(TaxPropertyDeleteRequest request, IGroupingListEntity groupingList, ITrialBalanceEntity trialbalance)
        {
            // One delete request per matching top-level group; if nothing matches, no requests are
            // sent and the handler still returns Success.
            var groupIds = groupingList.Groups
                    .Where(g => g.TaxLine != null
                        && g.TaxLine.PropertyNumber == request.PropertyNum
                        && g.TaxLine.PropertyType == request.PropertyType)
                    .Select(g => new GroupingDeleteDataRequest
                    {
                        Model = new GroupingDataModel()
                        {
                            Id = g.Id,
                            TrialBalanceId = trialbalance.DataModel.TrialBalanceIntId
                        }
                    }).ToList();

            foreach (var group in groupIds)
            {
                _entityContext.TBDataContext.RequestSink.Handle(group);
            }
        }

        private void UpdateEntity(IGroupingListEntity groupingListEntity, TaxPropertyDeleteRequest request)
        {
            // The grouping list entity receives the same request object only after all data-side
            // deletes have been sent.
            groupingListEntity.Handle(request);
        }
    }
}
