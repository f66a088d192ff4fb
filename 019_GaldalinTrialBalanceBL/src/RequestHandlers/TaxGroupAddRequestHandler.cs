/*
 * Adds tax groups to a grouping list from the lines of its tax vendor year, then resequences the
 * list in the database and updates the in-memory grouping list. The handler resolves the trial
 * balance and grouping list, sends one add request per matching tax line, then sends one
 * resequence request built around the list's "Z" group. Only after both database steps does it
 * apply the request to the entity and refresh the context time stamp.
 */
using Galdalin.CommonLibrary.Infrastructure.Requests;
using PostSharp.Aspects;
using Galdalin.TrialBalance.BL.Requests;
using System.Linq;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.Data.Requests.ManageTaxGroupings;
using Galdalin.TrialBalance.Data.DataModels.TbBin;
using Galdalin.TrialBalance.Data.Requests.Grouping;

namespace Galdalin.TrialBalance.BL.RequestHandlers
{
	public class TaxGroupAddRequestHandler : IRequestHandler
	{
		private readonly IContext _entityContext;

		public TaxGroupAddRequestHandler(IContext entityContext)
		{
			_entityContext = entityContext;
		}

		public RequestResult Handle(object request)
		{
			return Handle((TaxGroupAddRequest)request);
		}

		/// <summary>
		/// A missing trial balance or grouping list returns Failure and nothing is written.
		/// </summary>
		private RequestResult Handle(TaxGroupAddRequest request)
		{
			var trialbalance = _entityContext.GetTrialBalance(request.TrialBalanceGuid);

			if (trialbalance == null)
				return RequestResult.Failure;

			var groupingList = trialbalance.GroupingLists.FirstOrDefault(gl => gl.Id == request.GroupingListId);

			if (groupingList == null)
				return RequestResult.Failure;

			UpdateDatabase(request, groupingList, trialbalance);
			UpdateEntity(groupingList, request);
			_entityContext.UpdateTimeStamp();

			return RequestResult.Success;
		}

		private void UpdateDatabase(TaxGroupAddRequest request, IGroupingListEntity groupingList, ITrialBalanceEntity trialbalance)
		{
			// The new groups must be in the database before the resequence request runs, so this
			// order matters.
			AddTaxGroupsToDatabase(request, groupingList, trialbalance);

			ResequenceTaxGroups(groupingList);
		}

		private void AddTaxGroupsToDatabase(TaxGroupAddRequest request, IGroupingListEntity groupingList, ITrialBalanceEntity trialbalance)
		{
			// Only lines with the requested tax index and the list's tax entity number become
			// groups. Each becomes a level-1 grouping that reuses the grouping list's Sequence.
			// ToList builds every request before the first one is sent.
			foreach (var dataRequest in groupingList.TaxVendorYear.Lines
				.Where(l => l.Index == request.TaxIndex && l.TaxEntityId == groupingList.TaxEntityNumber)
				.Select(l => new GroupingAddDataRequest
					{
						Model = new GroupingDataModel
							{
								AccountClassId = trialbalance.AccountClasses.Any(ac => ac.AccountClassIntId == l.AccountClassId) ? l.AccountClassId : (int?)null,
								DisplayAsLineItemInFinancialStatementFlag = "F",
								DoNotModifyFlag = "T",
								FinancialStatementItemFlag = "F",
								FirstLevelIndex = l.Index,
								GroupingIndex = string.Empty,
								GroupingListId = request.GroupingListId,
								GroupingLevel = 1,
								LineNumInTaxReturn = 0,
								Name = l.Description,
								OptionCode = string.Empty,
								PageNumInTaxReturn = 0,
								PropertyNum = 0,
								RatioClassId = null,
								SecondLevelIndex = null,
								SendDataToTaxFlag = "F",
								Sequence = groupingList.Sequence,
								TaxCodeIsOverrideFlag = "F",
								TrialBalanceId = trialbalance.DataModel.TrialBalanceIntId,
								VendorTypeId = groupingList.VendorTypeId,
								WorkpaperReferenceLink = string.Empty
							}
					}).ToList())
			{
				_entityContext.TBDataContext.RequestSink.Handle(dataRequest);
			}
		}

		/// <summary>
		/// Builds the resequence request from the grouping list's identity, its tax vendor year
		/// model and the group whose FirstLevelIndex is "Z". First throws if the list has no such
		/// group.
		/// </summary>
		private void ResequenceTaxGroups(IGroupingListEntity groupingListEntity)
		{
			var dataRequest =
				new ResequenceTaxGroupingDataRequest
					{
						GroupingListModel = new GroupingListDataModel
							{
								TrialBalanceId = groupingListEntity.TrialBalance.DataModel.TrialBalanceIntId,
								Id = groupingListEntity.Id, 
								TaxEntityNumber = groupingListEntity.TaxEntityNumber
							},
						TaxVendorYearModel = groupingListEntity.TaxVendorYear.DataModel,
						ZGroup = groupingListEntity.Groups.First(g => g.FirstLevelIndex == "Z").DataModel
					};

			//Handle account class id's breaking foreign key contstraint  
			if (groupingListEntity.TrialBalance.AccountClasses.All(ac => ac.AccountClassIntId != dataRequest.ZGroup.AccountClassId))
			{
				dataRequest.ZGroup.AccountClassId = null;
			}

			// Gives the Z group the largest possible sequence value before the resequence request
			// is sent.
			dataRequest.ZGroup.Sequence = int.MaxValue;

			_entityContext.TBDataContext.RequestSink.Handle(dataRequest);
		}

		/// <summary>
		/// Applies the same request to the in-memory grouping list after the database writes.
		/// </summary>
		private void UpdateEntity(IGroupingListEntity groupingListEntity, TaxGroupAddRequest request)
		{
			groupingListEntity.Handle(request);
		}
	}
}
