/*
 * Makes grouping list 0 of a consolidated trial balance take its settings from one subsidiary's
 * grouping list. Handle loads both trial balances and picks the subsidiary list by the overriding
 * subsidiary's GroupingListId. It builds an override list from that subsidiary list and computes
 * the consolidated M3 status from both lists. It then sends an add request if list 0 does not
 * exist yet, or an update request if it does. Finally it passes the request to the consolidated
 * entity and updates the timestamp.
 */
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.BL.Requests;
using System.Linq;

namespace Galdalin.TrialBalance.BL.Models.Consolidate
{
    public class ConsolidatedGroupingListProcessRequestHandler : IRequestHandler
    {
        /// <summary>
        /// Used both as the list id and, on add, as its sequence.
        /// </summary>
        private const int ConsolidatedGroupingListId = 0;
        private readonly IBuildConsolidatedOverrideGroupingListMembers _buildConsolidatedGroupingListMembers;
        private readonly IContext _context;
        private readonly IComputeConsolidatedGroupingListM3Status _m3StatusModel;

        public ConsolidatedGroupingListProcessRequestHandler(IContext context, IComputeConsolidatedGroupingListM3Status m3StatusModel, IBuildConsolidatedOverrideGroupingListMembers buildConsolidatedGroupingListMembers)
        {
            _context = context;
            _m3StatusModel = m3StatusModel;
            _buildConsolidatedGroupingListMembers = buildConsolidatedGroupingListMembers;
        }

        public RequestResult Handle(object request)
        {
            return Handle(request as ConsolidatedGroupingListProcessRequest);
        }
        public RequestResult Handle(ConsolidatedGroupingListProcessRequest request)
        {
            var consolidatedTrialBalance = _context.GetTrialBalance(request.BinderGuid, request.ConsolidatedDocId);
            var consolidatedGroupingList = consolidatedTrialBalance.GroupingLists.FirstOrDefault(gl => gl.Id == ConsolidatedGroupingListId);
            // SubsidiaryDocId needs an explicit cast to the workpaper guid type that
            // GetTrialBalance takes.
            var subsidiaryTrialBalanceManager = _context.GetTrialBalance(request.BinderGuid, (Galdalin.TrialBalance.Infrastructure.AlternateWorkpaperGuid)request.OverridingSubsidiary.SubsidiaryDocId);
            // FirstOrDefault yields null when no list has that id, and the null is passed on
            // unchecked.
            var subsidiaryGroupingList = subsidiaryTrialBalanceManager.GroupingLists.FirstOrDefault(gl => gl.Id == request.OverridingSubsidiary.GroupingListId);


            var overriddenGroupingList = _buildConsolidatedGroupingListMembers.Get(subsidiaryGroupingList);
            // Computed before the add-or-update branch, so it sees the consolidated list as it is
            // now, possibly null.
            var consolidatedGroupingListM3Status = _m3StatusModel.GetConsolidatedGroupingListM3Status(subsidiaryGroupingList, consolidatedTrialBalance, consolidatedGroupingList, overriddenGroupingList);

            // Create or update the grouping list for the consolidated trial balance
            if (consolidatedGroupingList == null)
            {
                // A newly created list is not selected ("F") and takes sequence 0.
                var addRequest = new ConsolidatedGroupingListAddRequest
                {
                    BinderGuid = request.BinderGuid,
                    ConsolidatedTrialBalanceDocId = request.ConsolidatedDocId,
                    ConsolidatedTrialBalanceId = consolidatedTrialBalance.DataModel.TrialBalanceIntId,
                    Id = ConsolidatedGroupingListId,
                    VendorTypeId = overriddenGroupingList.VendorTypeId,
                    Name = overriddenGroupingList.GroupName,
                    TaxEntityId = overriddenGroupingList.TaxType,
                    CreationYear = overriddenGroupingList.Year,
                    SelectedGroupingListFlag = "F",
                    Sequence = ConsolidatedGroupingListId,
                    M3Status = consolidatedGroupingListM3Status
                };

                _context.RequestSink.Handle(addRequest);
            }
            else
            {
                // An update keeps the existing selected flag and sequence and replaces vendor
                // type, name, tax entity, year and M3 status.
                var updateGroupingListRequest = new GroupingListUpdateRequest
                {
                    BinderGuid = request.BinderGuid,
                    TrialBalanceDocId = consolidatedTrialBalance.AlternateWorkpaperGuid,
                    TrialBalanceId = consolidatedTrialBalance.DataModel.TrialBalanceIntId,
                    Id = ConsolidatedGroupingListId,
                    VendorTypeId = overriddenGroupingList.VendorTypeId,
                    Name = overriddenGroupingList.GroupName,
                    TaxEntityId = overriddenGroupingList.TaxType,
                    CreationYear = overriddenGroupingList.Year,
                    SelectedGroupingListFlag = consolidatedGroupingList.SelectedGroupingListFlag,
                    Sequence = consolidatedGroupingList.Sequence,
                    M3Status = consolidatedGroupingListM3Status
                };

                _context.RequestSink.Handle(updateGroupingListRequest);
            }
            // Unlike the account consolidation handler, the entity is notified before the
            // timestamp is updated.
            consolidatedTrialBalance.Handle(request);
            _context.UpdateTimeStamp();
            return RequestResult.Success;
        }
    }
}
