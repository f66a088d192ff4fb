/*
 * Deletes a first-level group and its subgroups from one grouping list of a trial balance. After
 * locating the trial balance and the grouping list, it ungroups the accounts of the group and its
 * subgroups when the tax software interface is dyna-linked. It then deletes the subgroup rows and
 * the group row through the data sink, updates the grouping list entity and updates the context
 * timestamp. The group is identified by FirstLevelIndex and is looked up again in each step rather
 * than passed between them.
 */
using System.Linq;
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.BL.Requests;
using Galdalin.TrialBalance.Data.DataModels.TbBin;
using Galdalin.TrialBalance.Data.Requests.Grouping;
using PostSharp.Patterns.Diagnostics;

namespace Galdalin.TrialBalance.BL.RequestHandlers
{
    [Log(AttributeExclude = true)]
	public class GroupingDeleteRequestHandler : IRequestHandler
	{
		private readonly IContext _entityContext;

		public GroupingDeleteRequestHandler(IContext entityContext)
		{
			_entityContext = entityContext;
		}

		public RequestResult Handle(object request)
		{
			return Handle((GroupingDeleteRequest)request);
		}

		private RequestResult Handle(GroupingDeleteRequest request)
		{
			ITrialBalanceEntity trialbalance = _entityContext.GetTrialBalance(request.TrialBalanceGuid);
			if (trialbalance == null)
				return RequestResult.Unsuccessful;

			IGroupingListEntity groupingList = trialbalance.GroupingLists.FirstOrDefault(gl => gl.Id == request.GroupingListId);
			if (groupingList == null)
				return RequestResult.Unsuccessful;

			// Ungrouping runs only for dyna-linked trial balances, and it runs before the deletes
			// and before the entity update, while the group and its subgroups are still present in
			// the grouping list.
			if (trialbalance.TaxSoftwareInterface.IsDynaLinked)
				UpdateDatabase_UnGroupAccounts(request, groupingList);

            // update database
			UpdateDatabase(request, groupingList, trialbalance);

            // update entity
			UpdateEntity(groupingList, request);

			_entityContext.UpdateTimeStamp();

			return RequestResult.Successful;
		}

		private void UpdateDatabase_UnGroupAccounts(GroupingDeleteRequest request, IGroupingListEntity groupingList)
		{
			// Returns without sending anything when no group has the requested FirstLevelIndex;
			// the First lookups in DeleteSubGroups and DeleteGroups then throw
			// InvalidOperationException.
			IGroupEntity group = groupingList.Groups.FirstOrDefault(g => g.FirstLevelIndex == request.FirstLevelIndex);
			if (group == null)
				return;

			// Builds one ungroup request per subgroup, then adds one for the group itself: for a
			// group with Id 3 and subgroups 7 and 8, the requests go out in the order 7, 8, 3.
			var ungroupRequests = group.Subgroups.Select(sg => new GroupingUngroupAccountsRequest
			{
				TrialBalanceGuid = request.TrialBalanceGuid,
				GroupingListId = request.GroupingListId,
				GroupId = sg.Id
			}).ToList();

			ungroupRequests.Add(new GroupingUngroupAccountsRequest
			{
				TrialBalanceGuid = request.TrialBalanceGuid,
				GroupingListId = request.GroupingListId,
				GroupId = group.Id
			});

			// These go to the context's request sink, not the TBDataContext data sink, so each one
			// is handled as a business-layer request.
			foreach (GroupingUngroupAccountsRequest ungroupRequest in ungroupRequests)
				_entityContext.RequestSink.Handle(ungroupRequest);
		}

		private void UpdateDatabase(GroupingDeleteRequest request, IGroupingListEntity groupingList, ITrialBalanceEntity trialbalance)
		{
			// Subgroups are deleted before their parent group.
			DeleteSubGroups(request, groupingList, trialbalance);
			DeleteGroups(request, groupingList, trialbalance);
		}

		private void DeleteSubGroups(GroupingDeleteRequest request, IGroupingListEntity groupingList, ITrialBalanceEntity trialbalance)
		{
			// Each delete carries the subgroup Id and the trial balance's integer id from its data
			// model; ToList builds every request before any is sent.
			var dataRequests = groupingList.Groups.First(g => g.FirstLevelIndex == request.FirstLevelIndex).Subgroups.Select(sg => new GroupingDeleteDataRequest
			{
				Model = new GroupingDataModel
				{
					Id = sg.Id,
					TrialBalanceId = trialbalance.DataModel.TrialBalanceIntId
				}
			}).ToList();

			foreach (GroupingDeleteDataRequest dataRequest in dataRequests)
				_entityContext.TBDataContext.RequestSink.Handle(dataRequest);
		}

		private void DeleteGroups(GroupingDeleteRequest request, IGroupingListEntity groupingList, ITrialBalanceEntity trialbalance)
		{
			// Looked up again by FirstLevelIndex, and First throws if no group matches.
			IGroupEntity group = groupingList.Groups.First(g => g.FirstLevelIndex == request.FirstLevelIndex);
			GroupingDeleteDataRequest dataRequest = new GroupingDeleteDataRequest
			{
				Model = new GroupingDataModel
				{
					Id = group.Id,
					TrialBalanceId = trialbalance.DataModel.TrialBalanceIntId
				}
			};

			_entityContext.TBDataContext.RequestSink.Handle(dataRequest);
		}

		private void UpdateEntity(IGroupingListEntity groupingListEntity, GroupingDeleteRequest request)
		{
			// The entity changes only after all database deletes have been issued.
			groupingListEntity.Handle(request);
		}
	}
}
