/*
 * Sets one account balance in one column of a trial balance and then refreshes its tax link. If
 * the trial balance is found, the amount goes to the data layer through the request sink and the
 * context timestamp is refreshed. The in-memory entity is then updated. Finally, the quick-link
 * updater is loaded for the trial balance's binder and workpaper and updates the same account.
 */
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.BL.Requests;
using Galdalin.TrialBalance.Data.Requests;
using Galdalin.TrialBalance.BL.TBTaxLink;

namespace Galdalin.TrialBalance.BL.RequestHandlers
{
    public class BalanceUpdateRequestHandler : IRequestHandler
    {
        private readonly IContext _entityContext;
	    private readonly ITBQuickLinkUpdate _quickLinkUpdate;
        
	    public BalanceUpdateRequestHandler(IContext entityContext, ITBQuickLinkUpdate quickLinkUpdate)
        {
	        _entityContext = entityContext;
	        _quickLinkUpdate = quickLinkUpdate;
        }
	    
		public RequestResult Handle(object request) 
        {
	        // The direct cast throws InvalidCastException for any other request type.
	        return Handle((BalanceUpdateRequest) request);
        }

	    private RequestResult Handle(BalanceUpdateRequest request) 
        {
		    var trialBalance = _entityContext.GetTrialBalance(request.TrialBalanceGuid);
		    if(trialBalance == null) 
		    {
			    return RequestResult.NotFound;
		    }

		    UpdateDatabase(trialBalance, request);
		    UpdateEntity(trialBalance, request);
		    UpdateTax(trialBalance, request);
		    
		    return RequestResult.OK;
	    }

	    private void UpdateDatabase(ITrialBalanceEntity trialBalance, BalanceUpdateRequest request)
	    {
            var dataRequest = new InsertAccountBalanceDataRequest 
            {
                 TrialBalance = trialBalance.DataModel,
                 AccountId = request.AccountId,
                 ColumnId = request.ColumnId,
                 Amount = request.Balance
            };

            _entityContext.TBDataContext.RequestSink.Handle(dataRequest);
	        _entityContext.UpdateTimeStamp();
	    }
	    
	    private void UpdateEntity(ITrialBalanceEntity trialBalance, BalanceUpdateRequest request) 
	    {
		    trialBalance.Handle(request);
        }

	    private void UpdateTax(ITrialBalanceEntity trialBalance, BalanceUpdateRequest request)
	    {
		    // Quick-link info must be loaded for the binder and workpaper before UpdateAccount is
		    // called for the changed account.
		    _quickLinkUpdate.LoadQuickUpdateInfo(trialBalance.BinderGuid, trialBalance.WorkpaperGuid);
		    _quickLinkUpdate.UpdateAccount(request.AccountId);
	    }
	}

}
