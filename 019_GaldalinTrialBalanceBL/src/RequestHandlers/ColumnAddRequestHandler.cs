/*
 * Adds a column to a trial balance. The handler finds the trial balance by binder and workpaper
 * GUIDs and writes a new column row through the data layer's request sink. It then refreshes the
 * context time stamp and lets the in-memory trial balance entity apply the same request. The data
 * write runs first because it fills request.Id with the column id read back from the data request,
 * so the request carries that id when the entity handles it.
 */
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.TrialBalance.BL.Requests;
using Galdalin.TrialBalance.Data.Requests;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.Data.DataModels.TbBin;

namespace Galdalin.TrialBalance.BL.RequestHandlers
{
    public class ColumnAddRequestHandler : IRequestHandler
    {
        private readonly IContext _entityContext;

        public ColumnAddRequestHandler(IContext entityContext)
        {
            _entityContext = entityContext;
        }

        /// <summary>
        /// Casts instead of using as, so a request of any other type throws InvalidCastException
        /// rather than reaching the typed overload.
        /// </summary>
        public RequestResult Handle(object request)
        {
            return Handle((ColumnAddRequest)request);
        }

        private RequestResult Handle(ColumnAddRequest request)
        {
            var trialBalance = _entityContext.GetTrialBalance(request.BinderGuid, request.WorkpaperGuid);
            // An unknown binder/workpaper pair returns Failed, and nothing is written to the data
            // layer or the entity.
            if(trialBalance == null)
            {
                return RequestResult.Failed;
            }

            UpdateContext(trialBalance, request);
            UpdateEntity(trialBalance, request);
            return RequestResult.Succeeded;
        }

        private void UpdateContext(ITrialBalanceEntity trialBalance, ColumnAddRequest request)
        {
            // Maps the request onto a column row: BalanceTypeId goes to BalanceId, and the trial
            // balance's integer id ties the row to its parent. Id is left unset here.
            var dataRequest = new ColumnAddDataRequest()
            {
                Column = new ColumnDataModel
                {
                    TrialBalanceId = trialBalance.DataModel.TrialBalanceIntId,
                    ReferencedId = request.ReferencedId,
                    BalanceId = request.BalanceTypeId,
                    PriorPeriodNumber = request.PriorPeriodNumber,
                    Abbreviation = request.Abbreviation,
                    Description = request.Description,
                    Formula = request.Formula
                }
            };

            _entityContext.TBDataContext.RequestSink.Handle(dataRequest);

            _entityContext.UpdateTimeStamp();

            // Reads the id from the data request's column model, so it must come after the sink
            // has handled that request.
            request.Id = dataRequest.Column.Id;
        }

        private void UpdateEntity(ITrialBalanceEntity trialBalance, ColumnAddRequest request)
        {
            trialBalance.Handle(request);
        }

    }
}
