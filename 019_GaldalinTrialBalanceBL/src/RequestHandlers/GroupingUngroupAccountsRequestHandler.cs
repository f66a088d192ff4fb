/*
 * Removes the account assignments of one group or subgroup in a grouping list and then propagates
 * the change. The request's GroupId is matched first against top-level groups and then against
 * their subgroups, and that entry's data model is sent to the data sink. The grouping list entity
 * then applies the request, and the quick link object is loaded for the trial balance's binder and
 * workpaper and given the list and group ids. The context timestamp is updated last.
 */
using System.Linq;
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.BL.Requests;
using Galdalin.TrialBalance.BL.TBTaxLink;
using Galdalin.TrialBalance.Data.DataModels.TbBin;
using Galdalin.TrialBalance.Data.Requests.Grouping;
using PostSharp.Patterns.Diagnostics;

namespace Galdalin.TrialBalance.BL.RequestHandlers
{
    [Log(AttributeExclude = true)]
	public class GroupingUngroupAccountsRequestHandler : IRequestHandler
	{
		private readonly IContext _entityContext;
		/// <summary>
		/// Quick link updater supplied by the caller; each ungroup loads binder and workpaper info
		/// into it before updating a group.
		/// </summary>
		private readonly ITBQuickLinkUpdate _quickLinkUpdate;

		public GroupingUngroupAccountsRequestHandler(IContext entityContext, ITBQuickLinkUpdate quickLinkUpdate)
		{
			_entityContext = entityContext;
			_quickLinkUpdate = quickLinkUpdate;	// Quick link update object
		}

		public RequestResult Handle(object request)
		{
			return Handle((GroupingUngroupAccountsRequest)request);
		}

		private RequestResult Handle(GroupingUngroupAccountsRequest request)
		{
			ITrialBalanceEntity trialbalance = _entityContext.GetTrialBalance(request.TrialBalanceGuid);
			if (trialbalance == null)
				return RequestResult.Unsuccessful;

			IGroupingListEntity groupingList = trialbalance.GroupingLists.FirstOrDefault(gl => gl.Id == request.GroupingListId);
			if (groupingList == null)
				return RequestResult.Unsuccessful;

			GroupingDataModel model;
			// Top-level groups are searched first; a subgroup is used only when no group has this
			// Id.
			IGroupEntity group = groupingList.Groups.FirstOrDefault(g => g.Id == request.GroupId);
			if (group != null)
				model = group.DataModel;
			else
				model = groupingList.Groups.SelectMany(g => g.Subgroups).First(sg => sg.Id == request.GroupId).DataModel;

			GroupingUngroupAccountsDataRequest dataRequest = new GroupingUngroupAccountsDataRequest
			{
				Model = model
			};

			// The whole data model of the matched entry is sent, not just its Id.
			_entityContext.TBDataContext.RequestSink.Handle(dataRequest);

			// update entity
			UpdateEntity(groupingList, request);

			//**************************************************************
			//*  Update Quick Links
			//*  - Send group update via quick link object
			//**************************************************************
            QuickLinkUpdate(trialbalance, request);

			// The timestamp is updated last, after the database, entity and quick link updates
			// have all run.
			_entityContext.UpdateTimeStamp();

			return RequestResult.Successful;
		}

		private void UpdateEntity(IGroupingListEntity groupingListEntity, GroupingUngroupAccountsRequest request)
		{
			groupingListEntity.Handle(request);
		}

		//***********************************************************
		// ** Update Quick Links
		private void QuickLinkUpdate(ITrialBalanceEntity trialbalance, GroupingUngroupAccountsRequest request)
		{
			// Quick link info is loaded from this trial balance's binder and workpaper on every
			// call, and UpdateGroup then receives the list and group ids from the request.
			_quickLinkUpdate.LoadQuickUpdateInfo(trialbalance.BinderGuid,trialbalance.WorkpaperGuid);
			_quickLinkUpdate.UpdateGroup(request.GroupingListId, request.GroupId);
		}
	}
}
