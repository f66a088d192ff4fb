/*
 * Handles a TaxPropertyAddRequest by finding the trial balance and its grouping list, and aborting
 * with nothing written if either is missing. For each tax vendor year line that matches the
 * requested property, it sends one grouping-add data request to the data context's request sink.
 * It then sends a resequence request carrying the grouping list's "Z" group. Only after these
 * database requests does it pass the request to the grouping list entity and update the context
 * timestamp, so a failing data request leaves the entity and timestamp untouched.
 */
using System;
using System.Linq;
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.BL.Requests;
using Galdalin.TrialBalance.Data.DataModels.TbBin;
using Galdalin.TrialBalance.Data.Requests.Grouping;
using Galdalin.TrialBalance.Data.Requests.ManageTaxGroupings;

namespace Galdalin.TrialBalance.BL.RequestHandlers
{
    /// <summary>
    /// Handles tax property add requests
    /// </summary>
    public class TaxPropertyAddRequestHandler : IRequestHandler
    {
        /// <summary>
        /// The entity context
        /// </summary>
        private readonly IContext _entityContext;

        /// <summary>
        /// Initializes a new instance of the <see cref="TaxPropertyAddRequestHandler"/> class.
        /// </summary>
        /// <param name="entityContext">
        /// The entity Context.
        /// </param>
        public TaxPropertyAddRequestHandler(IContext entityContext)
        {
            _entityContext = entityContext;
        }

        /// <summary>
        /// Handles the event.
        /// </summary>
        /// <param name="request">
        /// The request.
        /// </param>
        /// <returns>The request result.</returns>
        public RequestResult Handle(object request)
        {
            // A non-null request of another type makes this cast throw InvalidCastException; a
            // null request casts fine but then fails when its TrialBalanceGuid is read.
            return Handle((TaxPropertyAddRequest)request);
        }

        /// <summary>
        /// Worker function that returns a result
        /// </summary>
        /// <param name="request">The request <see cref="TaxPropertyAddRequest"/></param>
        /// <returns>A request result</returns>
        private RequestResult Handle(TaxPropertyAddRequest request)
        {
            ITrialBalanceEntity trialbalance = _entityContext.GetTrialBalance(request.TrialBalanceGuid);
            // An unknown trial balance yields Abort before any data request is sent.
            if (trialbalance == null)
            {
                return RequestResult.Abort;
            }

            // The grouping list is matched by Id within the found trial balance only; the first
            // match wins.
            IGroupingListEntity groupingList = trialbalance.GroupingLists.FirstOrDefault(gl => gl.Id == request.GroupingListId);
            if (groupingList == null)
            {
                return RequestResult.Abort;
            }

            // The database is written before the in-memory entity, and the timestamp is updated
            // only on this success path.
            UpdateDatabase(request, groupingList, trialbalance);
            UpdateEntity(groupingList, request);
            _entityContext.UpdateTimeStamp();
            return RequestResult.Success;
        }

        /// <summary>
        /// Updates the database
        /// </summary>
        /// <param name="request">The <see cref="TaxPropertyAddRequest"/> request</param>
        /// <param name="groupingList">The grouping list <see cref="IGroupingListEntity"/></param>
        /// <param name="trialbalance">The <see cref="ITrialBalanceEntity"/> trial balance</param>
        private void UpdateDatabase(TaxPropertyAddRequest request, IGroupingListEntity groupingList, ITrialBalanceEntity trialbalance)
        {
            AddTaxGroupsToDatabase(request, groupingList, trialbalance);
            ResequenceTaxGroups(groupingList);
        }

        /// <summary>
        /// Adds the tax groups to the database
        /// </summary>
        /// <param name="request">The <see cref="TaxPropertyAddRequest"/> request</param>
        /// <param name="groupingList">The grouping list <see cref="IGroupingListEntity"/></param>
        /// <param name="trialbalance">The <see cref="ITrialBalanceEntity"/> trial balance</param>
        private void AddTaxGroupsToDatabase(TaxPropertyAddRequest request, IGroupingListEntity groupingList, ITrialBalanceEntity trialbalance)
        {
            // Lines qualify only when property number, property type and tax entity all match.
            // ToList builds every add request before the first one is sent. With zero qualifying
            // lines, no groups are added, but resequencing still runs.
            foreach (var groupingAddRequest in groupingList.TaxVendorYear.Lines.Where(l => (l.PropertyNumber == request.PropertyNum) && (l.PropertyType == request.PropertyType) && (l.TaxEntityId == groupingList.TaxEntityNumber)).Select(l =>
            {
                // A BasisPropertyNum of -1 means no basis group. Otherwise the first group is
                // taken whose tax line has the same property type and tax code, the basis property
                // number, and the same first three QuikLinkCode characters as this line.
                IGroupEntity basisGroup = request.BasisPropertyNum != -1 ? groupingList.Groups.FirstOrDefault(g => g.TaxLine != null && g.TaxLine.PropertyType == request.PropertyType && g.TaxLine.PropertyNumber == request.BasisPropertyNum && g.TaxLine.TaxCode == l.TaxCode && g.TaxLine.QuikLinkCode.Substring(0, 3) == l.QuikLinkCode.Substring(0, 3)) : null;

                // The account class comes from the basis group when it has one. Otherwise the
                // line's own class id is used only if the trial balance has that class. For
                // example, with no basis group, line class 12 gives 12 if class 12 exists, else
                // null.
                var accountClassIntId = basisGroup != null && basisGroup.AccountClass != null ? basisGroup.AccountClass.AccountClassIntId as int? :
                                                                          trialbalance.AccountClasses.Any(ac => ac.AccountClassIntId == l.AccountClassId) ? (int?)l.AccountClassId : null;

                // The ratio class is only ever inherited from a basis group; without one it is
                // null.
                var ratioClassIntId = basisGroup != null && basisGroup.RatioClass != null ? basisGroup.RatioClass.RatioClassIntId as int? : null;

                // Each new group is a level-1 group indexed by the line's Index and named by its
                // description. All new groups start at Sequence 0 before the resequence request is
                // sent.
                return new GroupingAddDataRequest
                {
                    Model = new GroupingDataModel
                    {
                        AccountClassId = accountClassIntId,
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
                        PropertyNum = request.PropertyNum,
                        RatioClassId = ratioClassIntId,
                        SecondLevelIndex = null,
                        SendDataToTaxFlag = "F",
                        Sequence = 0,
                        TaxCodeIsOverrideFlag = "F",
                        TrialBalanceId = trialbalance.DataModel.TrialBalanceIntId,
                        VendorTypeId = groupingList.VendorTypeId,
                        WorkpaperReferenceLink = string.Empty
                    }
                };
            }).ToList())
            {
                // Requests are sent one at a time, and their results are not inspected.
                _entityContext.TBDataContext.RequestSink.Handle(groupingAddRequest);
            }
        }

        /// <summary>
        /// Resequences the tax groups
        /// </summary>
        /// <param name="groupingListEntity">The grouping list <see cref="IGroupingListEntity"/></param>
        private void ResequenceTaxGroups(IGroupingListEntity groupingListEntity)
        {
            // First throws InvalidOperationException if the grouping list has no group whose
            // FirstLevelIndex is "Z".
            ResequenceTaxGroupingDataRequest dataRequest = new ResequenceTaxGroupingDataRequest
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

            // A Z group account class id that matches none of the trial balance's classes is
            // cleared to null.
            if (groupingListEntity.TrialBalance.AccountClasses.All(ac => ac.AccountClassIntId != dataRequest.ZGroup.AccountClassId))
            {
                dataRequest.ZGroup.AccountClassId = null;
            }

            // The Z group gets the largest possible int sequence, so by value it orders after any
            // other group.
            dataRequest.ZGroup.Sequence = int.MaxValue;
            _entityContext.TBDataContext.RequestSink.Handle(dataRequest);
        }

        /// <summary>
        /// Updates the entity
        /// </summary>
        /// <param name="groupingListEntity">The grouping list <see cref="IGroupingListEntity"/></param>
        /// <param name="request">The tax property add request</param>
        private void UpdateEntity(IGroupingListEntity groupingListEntity, TaxPropertyAddRequest request)
        {
            // The same request is handed to the grouping list entity's own Handle after both
            // database steps have been sent.
            groupingListEntity.Handle(request);
        }
    }
}
