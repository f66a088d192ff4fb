/*
 * Adds a fixed Booked Balance column to a consolidated trial balance. The handler looks up the
 * trial balance by binder and document id and inserts the column row through the data layer's
 * request sink. It then refreshes the context timestamp and lets the trial balance entity handle
 * the same request.
 */
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.Data.DataModels.TbBin;
using Galdalin.TrialBalance.Data.Requests;

namespace Galdalin.TrialBalance.BL.Models.Consolidate
{
    public class ConsolidatedAddM3BookedBalanceColumnRequestHandler : IRequestHandler
    {
        private readonly IContext _context;

        public ConsolidatedAddM3BookedBalanceColumnRequestHandler(IContext context)
        {
            _context = context;
        }

        /// <summary>
        /// An object of any other type becomes null through the as cast, and the typed overload
        /// then throws when it reads BinderGuid.
        /// </summary>
        public RequestResult Handle(object request) => Handle(request as ConsolidatedAddM3BookedBalanceColumnRequest);

        public RequestResult Handle(ConsolidatedAddM3BookedBalanceColumnRequest request)
        {
            var trialBalance = _context.GetTrialBalance(request.BinderGuid, request.ConsolidatedDocId);

            // The column is tied to the consolidated trial balance through its integer id, and Id
            // and BalanceId are given the same value.
            var insertColumnRequest = new ConsolidatedSubsidiarySourceColumnInsertDataRequest
                           {
                               Model = new ColumnDataModel
                                       {
                                           TrialBalanceId = trialBalance.DataModel.TrialBalanceIntId,
                                           Id = 18,
                                           Description = "Booked Balance",
                                           Abbreviation = "BBAL",
                                           BalanceId = 18,
                                           Formula = "",
                                           PriorPeriodNumber = 1,
                                           ReferencedId = 0
                                       }
                           };
            _context.TBDataContext.RequestSink.Handle(insertColumnRequest);
            _context.UpdateTimeStamp();
            trialBalance.Handle(request);

            return RequestResult.Success;
        }
    }
}
