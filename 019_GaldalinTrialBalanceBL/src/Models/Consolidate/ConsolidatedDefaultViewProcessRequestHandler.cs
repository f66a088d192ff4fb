/*
 * Makes sure a consolidated trial balance has a view with Id 0, then passes the request on to that
 * trial balance. The handler loads the trial balance through the shared context. Depending on
 * whether that view exists, it sends an insert or an update data request to the data context's
 * request sink. It then lets the trial balance handle the original request and updates the
 * context's timestamp. The value it returns is always the default RequestResult.
 */
using System.Linq;
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.TrialBalance.Data.DataModels.TbBin;
using Galdalin.TrialBalance.Data.Requests;

namespace Galdalin.TrialBalance.BL.Models.Consolidate
{
    public class ConsolidatedDefaultViewProcessRequestHandler : IRequestHandler
    {
        #region Private Fields

        private readonly IContext _context;

        #endregion

        public ConsolidatedDefaultViewProcessRequestHandler(IContext context)
        {
            _context = context;
        }


		public RequestResult Handle(object request)
		{
			// A request of any other type becomes null through the as-cast, and the typed overload
			// then throws when it reads BinderGuid.
			return Handle(request as ConsolidatedDefaultViewProcessRequest);
		}
        public RequestResult Handle(ConsolidatedDefaultViewProcessRequest request)
        {
            var trialBalance = _context.GetTrialBalance(request.BinderGuid, request.ConsolidatedDocId);
            // Id 0 marks the default view; FirstOrDefault returns null when no view has it, which
            // selects the insert branch.
            var defaultView = trialBalance.Tbviews.FirstOrDefault(v => v.Id == 0);

            if (defaultView == null)
            {
                // Only the insert sets DoNotDeleteFlg, to F. The update model below does not set
                // it, so this code gives that flag only to a newly created view.
                ConsolidatedDefaultViewInsertDataRequest consolidatedDefaultViewInsertDataRequest =
                    new ConsolidatedDefaultViewInsertDataRequest()
                        {
                            Tbview = new TbviewDataModel()
                                     {
                                         DoNotDeleteFlg = "F",
                                         Name = "Consolidation View",
                                         TbviewIntId = 0,
                                         TrialBalanceIntId = trialBalance.DataModel.TrialBalanceIntId
                                     }
                        };
                _context.TBDataContext.RequestSink.Handle(consolidatedDefaultViewInsertDataRequest);
            }
            else
            {
                // Sends the same trial balance id, view id 0 and name as the insert, so an
                // existing default view ends up named Consolidation View.
                ConsolidatedDefaultViewUpdateDataRequest consolidatedDefaultViewUpdateDataRequest =
                    new ConsolidatedDefaultViewUpdateDataRequest()
                        {
                            Tbview = new TbviewDataModel()
                                     {
                                         TrialBalanceIntId = trialBalance.DataModel.TrialBalanceIntId,
                                         TbviewIntId = 0,
                                         Name = "Consolidation View"
                                     }
                        };
                _context.TBDataContext.RequestSink.Handle(consolidatedDefaultViewUpdateDataRequest);
            }

            // Runs only after the insert or update has been handed to the sink, and before the
            // timestamp is updated.
            trialBalance.Handle(request);

            _context.UpdateTimeStamp();
            return default(RequestResult);
        }
    }
}
