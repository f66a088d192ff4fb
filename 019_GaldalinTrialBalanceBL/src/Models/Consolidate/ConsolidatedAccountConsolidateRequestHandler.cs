/*
 * Rebuilds the accounts of a consolidated trial balance from its subsidiaries. The typed Handle
 * loads the consolidated trial balance and first marks its accounts inactive, clears balances and
 * journal entries, and deletes the accounts mapped in grouping list 0. It then sends one
 * data-layer consolidate request per subsidiary, in Sequence order, and finally removes the
 * accounts left inactive. Update reports progress through the context's request sink at fixed
 * points (40, 45, 50, 57). The incoming request's Results also records whether any subsidiary has
 * a ROUND account.
 */
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.BL.Requests;
using Galdalin.TrialBalance.Data.Requests;
using System.Linq;

namespace Galdalin.TrialBalance.BL.Models.Consolidate
{
    public class ConsolidatedAccountConsolidateRequestHandler : IRequestHandler
    {
        private readonly IContext _context;

        public ConsolidatedAccountConsolidateRequestHandler(IContext context)
        {
            _context = context;
        }
        public RequestResult Handle(object request)
        {
            // A request of any other type arrives here as null.
            return Handle(request as ConsolidatedAccountConsolidateRequest);
        }

        public void Update(int percent)
        {
            var request = new ConsolidatedProgressUpdateRequest
            {
                Percent = percent
            };
            _context.RequestSink.Handle(request);
        }

        public RequestResult Handle(ConsolidatedAccountConsolidateRequest request)
        {
            var consolidatedTrialBalance = _context.GetTrialBalance(request.BinderGuid, request.ConsolidatedDocId);
            // Work on the Account Mapping Group
            var consolidatedGroupingList = consolidatedTrialBalance.GroupingLists.FirstOrDefault(gl => gl.Id == 0);
            // These three resets must run before the subsidiary loop. The cleanup request after
            // the loop targets accounts still inactive, so only accounts touched by a subsidiary
            // survive.
            InitializeAccountsInactive(request, consolidatedTrialBalance);
            ClearBalancesAndM3JournalEntries(consolidatedTrialBalance);
            DeleteMappedAccounts(consolidatedTrialBalance, consolidatedGroupingList);

            // The integer id, not the document guid, is what the data-layer requests take.
            var consolidatedTrialBalanceId = consolidatedTrialBalance.DataModel.TrialBalanceIntId;
            // Subsidiaries are merged in ascending Sequence, each into its own ConsolidatedColumn.
            foreach (var subsidiary in consolidatedTrialBalance.Subsidiaries.OrderBy(s => s.Sequence))
            {
                var subsidiaryTrialBalance = _context.GetTrialBalance(request.BinderGuid, subsidiary.SubsidiaryDocGuid);
                // The grouping list counts as M3-eligible only when its M3Status is exactly 1.
                var subsidiaryHasM3Status = subsidiary.SubsidiaryGroupingList.M3Status == 1;
                var m3BookBalanceRequest = new ConsolidatedGetSubsidiaryM3ColumnIdRequest
                {
                    BinderGuid = request.BinderGuid,
                    TrialBalanceDocId = subsidiary.SubsidiaryDocGuid
                };
                // The request is handled before its Results are read, so the booked-balance column
                // id is filled in by the sink.
                _context.RequestSink.Handle(m3BookBalanceRequest);
                var m3BookedBalanceColumnId = m3BookBalanceRequest.Results.M3BookedBalanceColumnId;

                // Once the flag is true, later subsidiaries are not scanned. With three
                // subsidiaries where the second has ROUND, the third is skipped.
                if (!request.Results.AtLeastOneSubsidiaryHasTheRoundAccount)
                {
                    request.Results.AtLeastOneSubsidiaryHasTheRoundAccount = subsidiaryTrialBalance.Accounts.Any(a => a.AccountCharNo == "ROUND");
                }
                // The consolidated grouping list id is fixed at 0, the same list cleared above.
                // SubsidiaryIsOverride is true only for the exact flag "T".
                var consolidateRequest = new ConsolidatedConsolidateDataRequest
                {
                    ConsolidatedTrialBalanceId = consolidatedTrialBalanceId,
                    ConsolidatedColumnId = subsidiary.ConsolidatedColumn.Id,
                    ConsolidatedGroupingListId = 0,
                    SubsidiaryTrialBalanceId = subsidiaryTrialBalance.DataModel.TrialBalanceIntId,
                    SubsidiaryBinDatabaseName = subsidiaryTrialBalance.DataModel.BinDatabaseName,
                    SubsidiaryColumnId = subsidiary.SubsidiarySourceColumn.Id,
                    SubsidiaryGroupingListId = subsidiary.SubsidiaryGroupingList.Id,
                    SubsidiaryGroupingListIsM3Eligible = subsidiaryHasM3Status,
                    NumberOfPriorPeriods = request.NumberOfPriorPeriods,
                    ImportLevel = (short)request.ConsolidationLevel,
                    IsReconsolidate = request.IsReconsolidate,
                    BookedBalanceMappingIntIdInSourceTb = m3BookedBalanceColumnId,
                    SubsidiaryIsOverride = subsidiary.UseNameInThisTrialBalanceFlg == "T"
                };
                _context.TBDataContext.RequestSink.Handle(consolidateRequest);
                // Progress is reset to 50 after every subsidiary, so it does not advance with the
                // subsidiary count.
                Update(50);
            }
            var accountCleanupRequest = new ConsolidatedAccountAllInactiveDeleteDataRequest
            {
                TrialBalanceId = consolidatedTrialBalanceId
            };
            // Runs once after all subsidiaries, so an account kept by any one of them is not
            // deleted.
            _context.TBDataContext.RequestSink.Handle(accountCleanupRequest);
            _context.UpdateTimeStamp();
            // The timestamp is updated before the entity sees the request, and progress reaches 57
            // only after both.
            consolidatedTrialBalance.Handle(request);
            Update(57);
            return RequestResult.Success;
        }

        /// <summary>
        /// Deletes only the mappings of the grouping list passed in, the one with id 0; reports 45
        /// afterwards.
        /// </summary>
        private void DeleteMappedAccounts(ITrialBalanceEntity consolidatedTrialBalance, IGroupingListEntity consolidatedGroupingList)
        {
            var request = new ConsolidatedMappedAccountsDeleteDataRequest
            {
                TrialBalanceId = consolidatedTrialBalance.DataModel.TrialBalanceIntId,
                GroupingListId = consolidatedGroupingList.Id
            };
            _context.TBDataContext.RequestSink.Handle(request);
            Update(45);
        }

        /// <summary>
        /// The request's RoundingTo is cast to int for the data layer; reports 40 afterwards.
        /// </summary>
        private void InitializeAccountsInactive(ConsolidatedAccountConsolidateRequest request, ITrialBalanceEntity consolidatedTrialBalance)
        {
            var initAllInactiveRequest = new ConsolidatedAccountInitAllInactiveDataRequest
            {
                TrialBalanceId = consolidatedTrialBalance.DataModel.TrialBalanceIntId,
                RoundingTo = (int)request.RoundingTo
            };
            _context.TBDataContext.RequestSink.Handle(initAllInactiveRequest);
            Update(40);
        }
        /// <summary>
        /// Uses a fixed column id and journal entry number, and unlike the other two reset steps it
        /// reports no progress.
        /// </summary>
        private void ClearBalancesAndM3JournalEntries(ITrialBalanceEntity consolidatedTrialBalance)
        {
            var clearBalancesRequest = new ConsolidatedBalancesAndM3JournalEntryClearAllDataRequest
            {
                TrialBalanceId = consolidatedTrialBalance.DataModel.TrialBalanceIntId,
                ColumnId = 18,
                JournalEntryNo = 9876
            };
            _context.TBDataContext.RequestSink.Handle(clearBalancesRequest);
        }
    }
}
