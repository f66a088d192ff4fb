/*
 * Applies an edit to one column of a trial balance. The handler finds the trial balance and has a
 * separate validation request checked through the context's request sink. It then writes the new
 * column values to the data layer through that layer's own sink and stamps the context. Finally it
 * applies the same request to the matching in-memory column entity. Validation must finish before
 * either write happens.
 */
using System;
using System.Linq;
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.BL.Requests;
using Galdalin.TrialBalance.Data.DataModels.TbBin;
using Galdalin.TrialBalance.Data.Requests;

namespace Galdalin.TrialBalance.BL.RequestHandlers
{
    public class ColumnUpdateRequestHandler : IRequestHandler
    {
        private readonly IContext _entityContext;

        public ColumnUpdateRequestHandler(IContext entityContext)
        {
            _entityContext = entityContext;
        }

        /// <summary>
        /// Entry point from the request sink; a request of any other type makes the cast throw
        /// InvalidCastException rather than returning Failure.
        /// </summary>
        public RequestResult Handle(object request)
        {
            return Handle((ColumnUpdateRequest)request);
        }

        private RequestResult Handle(ColumnUpdateRequest request)
        {
            // A missing trial balance is the only case reported as Failure; validation problems
            // throw instead.
            var trialBalance = _entityContext.GetTrialBalance(request.BinderGuid, request.WorkpaperGuid);
            if (trialBalance == null)
                return RequestResult.Failure;

            // Runs before any write, so a rejected update leaves both the data store and the
            // entities untouched.
            ValidateRequest(request);

            // The data layer is written first and the entity second; if the data request throws,
            // the in-memory column keeps its old values.
            UpdateContext(trialBalance, request);
            UpdateEntity(trialBalance, request);

            return RequestResult.Success;
        }

        private void ValidateRequest(ColumnUpdateRequest request)
        {
            // The validator fills Result on the request object it is given, so the result is read
            // back from this same instance after Handle returns.
            var validateRequest = new ColumnUpdateValidateRequest { UpdateRequest = request };
            _entityContext.RequestSink.Handle(validateRequest);
            if (!validateRequest.Result.IsValid)
                throw new Exception(validateRequest.Result.AccumulateMessages());
        }

        private void UpdateContext(ITrialBalanceEntity trialBalance, ColumnUpdateRequest request)
        {
            // Every column field is copied from the request, so the stored row takes the requested
            // values rather than merging them with old ones; TrialBalanceId comes from the
            // entity's integer id.
            var dataRequest = new ColumnUpdateDataRequest
            {
                Column = new ColumnDataModel
                {
                    TrialBalanceId = trialBalance.DataModel.TrialBalanceIntId,
                    Id = request.Id,
                    ReferencedId = request.ReferencedId,
                    BalanceId = request.BalanceTypeId,
                    PriorPeriodNumber = request.PriorPeriodNumber,
                    Abbreviation = request.Abbreviation,
                    Description = request.Description,
                    Formula = request.Formula
                }
            };

            _entityContext.TBDataContext.RequestSink.Handle(dataRequest);
            // Reached only after the data request returns without throwing.
            _entityContext.UpdateTimeStamp();
        }

        private void UpdateEntity(ITrialBalanceEntity trialBalance, ColumnUpdateRequest request)
        {
            var column = trialBalance.Columns.FirstOrDefault(c => c.Id == request.Id);
            // An Id with no matching column is skipped silently, though the data write above has
            // already been sent.
            column?.Handle(request);
        }
    }
}
