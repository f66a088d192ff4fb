/*
 * Makes sure a consolidated trial balance has a "ROUND" rounding account, inserting it or updating
 * its flags. It then sends data requests that calculate that account's balance for the Original
 * and Audited columns, and for each column whose balance type id is 103. Every calculation uses
 * the rounding digit taken from RoundTo. The account step must run first, because its id feeds
 * every calculation request. Processing stops early when RoundTo is not positive or no positive
 * account id is obtained.
 */
namespace Galdalin.TrialBalance.BL.Models.Consolidate
{
    using Galdalin.CommonLibrary.Infrastructure.Requests;
    using Galdalin.TrialBalance.BL.Entities;
    using Galdalin.TrialBalance.Data.DataModels.TbBin;
    using Galdalin.TrialBalance.Data.Requests;
    using Galdalin.TrialBalance.Infrastructure;
    using System.Linq;

    public class ConsolidatedRoundingAccountProcessRequestHandler : IRequestHandler
    {
        private readonly IContext _context;

        // -----------------------------------------------
        public ConsolidatedRoundingAccountProcessRequestHandler(IContext context)
        {
            _context = context;
        }

        // -----------------------------------------------
        public RequestResult Handle(object request)
        {
            return Handle(request as ConsolidatedRoundingAccountProcessRequest);
        }

        // -----------------------------------------------
        public RequestResult Handle(ConsolidatedRoundingAccountProcessRequest request)
        {
            // RoundTo is cast to short. Zero or a negative value means no account is created or
            // updated and nothing is calculated.
            if ((short)request.RoundTo <= 0) return default(RequestResult);

            var consolidatedTrialBalance = _context.GetTrialBalance(request.BinderGuid, request.ConsolidatedDocId);

            var roundingAccountId = AddConAccountDetails(consolidatedTrialBalance);
            // If the insert leaves the id at 0, none of the balance requests are sent.
            if (roundingAccountId <= 0) return default(RequestResult);

            // The Original and Audited requests differ only in ColumnId and are sent in that
            // order.
            var originalBalanceRequest = new ConsolidatedCalculateRoundingAccountBalanceDataRequest
                                         {
                                             TrialBalanceId = consolidatedTrialBalance.DataModel.TrialBalanceIntId,
                                             NumberOfPriorPeriods = request.NumberOfPriorPeriods,
                                             AccountId = roundingAccountId,
                                             RoundingDigit = (short)request.RoundTo,
                                             ColumnId = (short)ColumnId.Original
                                         };

            _context.TBDataContext.RequestSink.Handle(originalBalanceRequest);

            var auditBalanceRequest = new ConsolidatedCalculateRoundingAccountBalanceDataRequest
                                      {
                                          TrialBalanceId = consolidatedTrialBalance.DataModel.TrialBalanceIntId,
                                          NumberOfPriorPeriods = request.NumberOfPriorPeriods,
                                          AccountId = roundingAccountId,
                                          RoundingDigit = (short)request.RoundTo,
                                          ColumnId = (short)ColumnId.Audited
                                      };

            _context.TBDataContext.RequestSink.Handle(auditBalanceRequest);

            // calculate Rounding Account on Subsidiary Columns
            foreach (var subsCol in consolidatedTrialBalance.Columns.Where(c => c.BalanceType.BalanceTypeIntId == 103))
            {
                // Uses the subsidiary request type with the column's own Id, one request per
                // matching column. When no column has balance type 103, nothing is sent here.
                var subsidiaryRoundingBalanceRequest = new ConsolidatedCalculateSubsidiaryAccountBalanceDataRequest
                                                       {
                                                           TrialBalanceId = consolidatedTrialBalance.DataModel.TrialBalanceIntId,
                                                           NumberOfPriorPeriods = request.NumberOfPriorPeriods,
                                                           AccountId = roundingAccountId,
                                                           RoundingDigit = (short)request.RoundTo,
                                                           ColumnId = subsCol.Id
                                                       };

                _context.TBDataContext.RequestSink.Handle(subsidiaryRoundingBalanceRequest);
            }

            // Results are written by the data requests, not returned, so the default result is
            // returned.
            return default(RequestResult);
        }

        // -----------------------------------------------
        private int AddConAccountDetails(ITrialBalanceEntity consolidatedTrialBalance)
        {
            // Takes the first account whose number is "ROUND", whatever its current flags are.
            var consolidatedRoundingAccount = consolidatedTrialBalance.Accounts.FirstOrDefault(a => a.AccountCharNo == "ROUND");

            if (consolidatedRoundingAccount == null)
            {
                // A new account is inserted with AccountIntId 0, marked as rounding and deletable,
                // with no currency symbol.
                var insertIntoAccountRequest = new AccountInsertDataRequest
                                               {
                                                   Model = new AccountDataModel
                                                           {
                                                               TrialBalanceIntId = consolidatedTrialBalance.DataModel.TrialBalanceIntId,
                                                               AccountIntId = 0,
                                                               AccountCharNo = "ROUND",
                                                               Description = "Rounding Account",
                                                               AllowDeleteFlg = "T",
                                                               IsRoundingAccount = "T",
                                                               CurrencySymbol = "",
                                                               SignFlg = "F",
                                                               FlipDisplayFlg = "F",
                                                               InactiveFlg = "F",
                                                               IsRetainedEarningAccountFlg = "F"
                                                           }
                                               };

                _context.TBDataContext.RequestSink.Handle(insertIntoAccountRequest);

                // The id is read from the model after the sink has handled the insert. If it is
                // still 0, the caller's check stops all balance calculations.
                return insertIntoAccountRequest.Model.AccountIntId;
            }

            //Update the account to ensure that the Is Rounding flag is on
            var consolidatedAccountUpdateRequest = new ConsolidatedAccountUpdateDataRequest
                                                   {
                                                       Model = new AccountDataModel
                                                               {
                                                                   TrialBalanceIntId = consolidatedTrialBalance.DataModel.TrialBalanceIntId,
                                                                   AccountIntId = consolidatedRoundingAccount.AccountIntId,
                                                                   AccountCharNo = "ROUND",
                                                                   Description = "Rounding Account",
                                                                   InactiveFlg = "F",
                                                                   IsRoundingAccount = "T"
                                                               }
                                                   };

            // The update model carries only the number, description, inactive flag and rounding
            // flag, so the account is also reactivated.
            _context.TBDataContext.RequestSink.Handle(consolidatedAccountUpdateRequest);

            // Returns the id already held by the existing account, not a value from the update
            // request.
            return consolidatedRoundingAccount.AccountIntId;
        }
    }
}
