/*
 * Adds a ROUND account mapping to a consolidated trial balance only when one is needed. Returns
 * early when either id is zero or a subsidiary already has a rounding account. Otherwise it scans
 * the groups and subgroups of grouping list 0 for a mapped account numbered "ROUND". If none is
 * found, it sends an add-mapping data request, updates the timestamp and hands the request to the
 * entity. Every path returns Success.
 */
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.TrialBalance.Data.Requests;
using System.Linq;

namespace Galdalin.TrialBalance.BL.Models.Consolidate
{
    public class ConsolidatedMappedAccountEnsureRoundAccountExistsRequestHandler : IRequestHandler
    {
        #region Declarations

        private readonly IContext _context;

        #endregion

        #region Constructors

        public ConsolidatedMappedAccountEnsureRoundAccountExistsRequestHandler(IContext context)
        {
            _context = context;
        }

        #endregion

        #region Public methods

        public RequestResult Handle(object request)
        {
            return Handle(request as ConsolidatedMappedAccountEnsureRoundAccountExistsRequest);
        }

        public RequestResult Handle(ConsolidatedMappedAccountEnsureRoundAccountExistsRequest request)
        {
            // A zero group or account id leaves nothing to map.
            if (request.RoundGroupId == 0 || request.RoundAccountId == 0 || request.SubsidiaryHasRoundingAccount)
                return RequestResult.Success;

            var consolidatedTrialBalance = _context.GetTrialBalance(request.BinderGuid, request.ConsolidatedDocId); 

            // Check all groups for a 'ROUND' mapped account
            var groupList = consolidatedTrialBalance.GroupingLists.FirstOrDefault(gl => gl.Id == 0); 
            var hasRoundAccount = false; 
            foreach (var group in groupList.Groups) 
            { 
                var mainRoundAccount = group.MappedAccounts.FirstOrDefault(ma => ma.AccountCharNo == "ROUND"); 
                if (mainRoundAccount != null) 
                { 
                    hasRoundAccount = true; 
                    // A match directly on a group ends the whole scan, without checking its
                    // subgroups.
                    break; 
                } 
 
                foreach (var subgroup in group.Subgroups) 
                { 
                    var subRoundAccount = subgroup.MappedAccounts.FirstOrDefault(ma => ma.AccountCharNo == "ROUND"); 
                    if (subRoundAccount != null) 
                    { 
                        hasRoundAccount = true; 
                        // This break leaves only the subgroup loop, so the outer loop goes on to
                        // the next group. Because `hasRoundAccount` is never reset, the result
                        // stays true.
                        break; 
                    } 
                } 
            }

            if (hasRoundAccount) return RequestResult.Success; 

            // A round account wasn't found, so we need to add a mapping 
            var dataRequest = new MappedAccountAddDataRequest 
            { 
                TrialBalanceId = consolidatedTrialBalance.DataModel.TrialBalanceIntId, 
                AccountId = request.RoundAccountId, 
                GroupId = request.RoundGroupId 
            }; 
            // The mapping uses the account and group ids from the request, not values found in the
            // trial balance.
            _context.TBDataContext.RequestSink.Handle(dataRequest); 
            _context.UpdateTimeStamp(); 
            consolidatedTrialBalance.Handle(request);

            return RequestResult.Success;
        }

        #endregion
    }
}
