/*
 * Pushes changes from a consolidation into the Quicklink update of its consolidated trial balance.
 * Handle fetches the trial balance. Only for a Quicklink update for a non-Canadian client does it
 * load the update info, reset the update's trial balance entity, queue every account with a
 * balance delta and every changed grouping pair, and then commit. One ITBQuickLinkUpdate instance
 * holds these queued entries from the load through the commit, so the calls must run in that
 * order.
 */
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.BL.TBTaxLink;
using Galdalin.TrialBalance.Data.DataModels.TbBin.TempTables;
using Galdalin.TrialBalance.Data.Requests;

namespace Galdalin.TrialBalance.BL.Models.Consolidate
{
    /// <summary>
    ///     This request handler is used by the consolidation process to update Quicklinks in the consolidation binder.
    /// </summary>
    public class ConsolidatedDynaLinkProcessRequestHandler : IRequestHandler
    {
        private readonly IContext _context;

        /// <summary>
        /// Shared by Handle and both helpers, it holds the queued accounts and groupings until
        /// CommitUpdate.
        /// </summary>
        private readonly ITBQuickLinkUpdate _tbQuickLinkUpdate;

        public ConsolidatedDynaLinkProcessRequestHandler(
            IContext context,
            ITBQuickLinkUpdate tbQuickLinkUpdate)
        {
            _context = context;
            _tbQuickLinkUpdate = tbQuickLinkUpdate;
        }

        /// <summary>
        /// A request of another type reaches the typed overload as null and throws on its first
        /// property read.
        /// </summary>
        public RequestResult Handle(object request) => Handle(request as ConsolidatedDynaLinkProcessRequest);

        /// <summary>
        ///     When the request is a Quicklink update and the client is not Canadian, records the modified
        ///     accounts and the changed groupings and subgroupings of the consolidated trial balance
        ///     and commits the update.
        /// </summary>
        public RequestResult Handle(ConsolidatedDynaLinkProcessRequest request)
        {
            var trialBalance = _context.GetTrialBalance(request.BinderGuid, request.ConsolidatedDocId);
            // In any other case nothing changes, not even the timestamp, and the result is still
            // Success.
            if (request.IsDynalink && !request.IsCanada)
            {
                _tbQuickLinkUpdate.LoadQuickUpdateInfo(request.BinderGuid, trialBalance.WorkpaperGuid);
                // Loading and resetting come before the queuing calls below, and CommitUpdate
                // applies whatever they queued.
                _tbQuickLinkUpdate.ResetTrialBalanceEntity();
                UpdateAccountsModified(trialBalance);
                UpdateAccountAssignments(trialBalance);
                _tbQuickLinkUpdate.CommitUpdate();
                trialBalance.Handle(request);
                _context.UpdateTimeStamp();
            }

            return RequestResult.Success;
        }

        private void UpdateAccountsModified(ITrialBalanceEntity consolidatedTrialBalance)
        {
            var getModifiedAccountsDataRequest = new ConsolidatedDynaLinkGetBalanceDeltaDataRequest
                                                 {TrialBalanceId = consolidatedTrialBalance.DataModel.TrialBalanceIntId};
            // The data request is filled in place: once Handle returns, Results.Deltas lists the
            // deltas whose AccountCharNo values are queued below.
            _context.TBDataContext.RequestSink.Handle(getModifiedAccountsDataRequest);

            foreach (TempConsolidatedBalanceDeltaDataModel delta in getModifiedAccountsDataRequest.Results.Deltas)
            {
                _tbQuickLinkUpdate.AddAccountToUpdateList(delta.AccountCharNo);
            }
        }

        private void UpdateAccountAssignments(ITrialBalanceEntity consolidatedTrialBalance)
        {
            var consolidatedGroupingsInsertDeleteUnionsDataRequest = new ConsolidatedGetUpdatedAndInsertedTempGroupingsDataRequest
                                                                     {
                                                                         TrialBalanceId = consolidatedTrialBalance.DataModel
                                                                                                                  .TrialBalanceIntId
                                                                     };
            _context.TBDataContext.RequestSink.Handle(consolidatedGroupingsInsertDeleteUnionsDataRequest);

            if (consolidatedGroupingsInsertDeleteUnionsDataRequest.Results.Unions.Count > 0)
            {
                foreach (
                    var union in
                    consolidatedGroupingsInsertDeleteUnionsDataRequest.Results.Unions)
                {
                    // Each union row gives a first-level and second-level index pair, queued as
                    // one group or subgroup entry, and an empty Unions list queues nothing.
                    string firstLevelIndex = union.FirstLevelIndex;
                    string secondLevelIndex = union.SecondLevelIndex;
                    _tbQuickLinkUpdate.AddGroupOrSubgroupToUpdateList(firstLevelIndex, secondLevelIndex);
                }
            }
        }
    }
}
