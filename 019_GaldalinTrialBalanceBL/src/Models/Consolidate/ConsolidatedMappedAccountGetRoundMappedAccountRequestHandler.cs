/*
 * Finds the account numbered "ROUND" in the grouping list with Id 0 of a consolidated trial
 * balance. It writes that account's grouping or subgroup Id and its account Id into the request's
 * Results. The caller reads the answer from the request object, because the handler returns the
 * default RequestResult on every path.
 */
namespace Galdalin.TrialBalance.BL.Models.Consolidate
{
    using Galdalin.CommonLibrary.Infrastructure.Requests;
    using Galdalin.TrialBalance.BL.Entities;
    using Galdalin.TrialBalance.Infrastructure;
    using System.Linq;

    /// <summary>
    /// The handler fills in Results; the binder and document ids pick the trial balance.
    /// </summary>
    public class ConsolidatedMappedAccountGetRoundMappedAccountRequest
    {
        public ConsolidatedMappedAccountGetRoundMappedAccountRequest()
        {
            // Results is created here and has a private setter, so the handler can write into it
            // without a null check.
            Results = new RequestResults();
        }

        public BinderGuid BinderGuid { get; set; }
        public AlternateWorkpaperGuid ConsolidatedDocId { get; set; }
        public RequestResults Results { get; private set; }

        /// <summary>
        /// Both values keep their default of 0 when no "ROUND" mapped account is found.
        /// </summary>
        public class RequestResults : IHaveRoundAccountResults
        {
            public int GroupingId { get; set; }
            public int AccountId { get; set; }
        }
    }

    public class ConsolidatedMappedAccountGetRoundMappedAccountRequestHandler : IRequestHandler
    {
        private readonly IContext _context;

        // -----------------------------------------------
        public ConsolidatedMappedAccountGetRoundMappedAccountRequestHandler(IContext context)
        {
            _context = context;
        }

        // -----------------------------------------------
        public RequestResult Handle(object request)
        {
            // Dispatches to the typed overload through an as-cast.
            return Handle(request as ConsolidatedMappedAccountGetRoundMappedAccountRequest);
        }

        // -----------------------------------------------
        public RequestResult Handle(ConsolidatedMappedAccountGetRoundMappedAccountRequest request)
        {
            // Only the grouping list with Id 0 is searched; other grouping lists are ignored.
            var unconsolidated = this._context.GetTrialBalance(request.BinderGuid, request.ConsolidatedDocId)
                .GroupingLists.FirstOrDefault(gl => gl.Id == 0);
            // With no such grouping list, Results is left untouched, so both values stay 0.
            if (unconsolidated == null) return default(RequestResult);

            // The loop never breaks, so the last match in group-then-subgroup order wins. For
            // example, if group 5 and its subgroup 9 both map "ROUND", GroupingId ends as 9.
            foreach (var grp in unconsolidated.Groups)
            {
                var mappedAccount = grp.MappedAccounts.FirstOrDefault(ma => ma.AccountCharNo == "ROUND");
                if (mappedAccount != null)
                {
                    // A later group or subgroup match overwrites these values.
                    request.Results.GroupingId = grp.Id;
                    request.Results.AccountId = mappedAccount.AccountIntId;
                }

                foreach (var subGrp in grp.Subgroups)
                {
                    // This lookup reads the subgroup's own mapped accounts, so a subgroup that maps
                    // "ROUND" sets the result to the subgroup Id and its account.
                    var subGrpMappedAccount = subGrp.MappedAccounts.FirstOrDefault(ma => ma.AccountCharNo == "ROUND");
                    if (subGrpMappedAccount != null)
                    {
                        request.Results.GroupingId = subGrp.Id;
                        request.Results.AccountId = subGrpMappedAccount.AccountIntId;
                    }
                }
            }

            return default(RequestResult);
        }
    }
}
