/*
 * Imports a set of balances into one non-calculated column of a trial balance. The trial balance
 * and column are looked up and the request is validated. All balances are then sent to the data
 * layer as a single bulk insert-or-update request, and the in-memory trial balance is notified
 * afterwards. A missing trial balance or invalid input throws an exception instead of returning
 * NotFound.
 */
using System;
using System.Linq;
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.BL.Requests;
using Galdalin.TrialBalance.Data.Requests.Balances;
using Galdalin.TrialBalance.BL.TBTaxLink;

namespace Galdalin.TrialBalance.BL.RequestHandlers
{
    public class BalanceBulkUpdateRequestHandler : IRequestHandler
    {
        private readonly IContext _entityContext;
	    private readonly ITBQuickLinkUpdate _quickLinkUpdate;
        
        public BalanceBulkUpdateRequestHandler(IContext entityContext, ITBQuickLinkUpdate quickLinkUpdate)
        {
	        _entityContext = entityContext;
	        _quickLinkUpdate = quickLinkUpdate;
	    }
	    
		public RequestResult Handle(object request) 
        {
	        return Handle(request as BalanceBulkUpdateRequest);
        }

	    public RequestResult Handle(BalanceBulkUpdateRequest request) 
        {
		    var trialBalance = _entityContext.GetTrialBalance(request.TrialBalanceGuid);
		    if(trialBalance == null) 
		    {
			    throw new ArgumentException($"Trial Balance of Guid {request.TrialBalanceGuid.Guid} not found");
		    }
		    // A column id with no match gives null, which Validate rejects.
		    var column = trialBalance.Columns.FirstOrDefault(c => c.Id == request.ColumnId);

		    // Validation runs before any write, so a rejected request changes neither the database
		    // nor the entity.
		    Validate(request, column);
		    UpdateDatabase(trialBalance, column, request);
		    // The entity is handed a new, empty BalanceUpdateRequest rather than the bulk request.
		    UpdateEntity(trialBalance, new BalanceUpdateRequest());
		    
		    return RequestResult.OK;
	    }

	    private void Validate(BalanceBulkUpdateRequest request, IColumnEntity column)
	    {
		    if (column == null) 
		    {
			    throw new ArgumentNullException("Column cannot be null");
		    }
		    if (column.IsCalculated) 
		    {
			    throw new ArgumentException("Calculated Balances cannot be imported");
		    }
		    if(request.Requests.Any() == false) 
		    {
			    throw new ArgumentException("There are no Balances to import");
		    }
	    }

	    private void UpdateDatabase(ITrialBalanceEntity trialBalance, IColumnEntity column, BalanceBulkUpdateRequest request)
	    {
            var dataRequest = new BalanceBulkInsertUpdateDataRequest
            {
	            TrialBalanceIntId = trialBalance.DataModel.TrialBalanceIntId,
				TrialBalanceGuid = request.TrialBalanceGuid,
                ColumnId = column.BalanceType.BalanceTypeIntId,
				PriorPeriodNumber = column.PriorPeriodNumber.Value,
				TableName =  column.BalanceType.TableName,                
				BinderGuid = request.BinderGuid,
				FileRoomGuid = request.FileRoomGuid,
				WorkpaperGuid = request.WorkpaperGuid,
                AcctBalances = request.Requests.Select(br => 
	                new BalanceBulkInsertUpdateDataRequest.AcctBalance
                    {
	                    AccountIntId = trialBalance.Accounts.First(x => x.AccountCharNo == br.AccountCharId).AccountIntId,
		                AccountCharId = br.AccountCharId,
						Balance = br.Balance
			    }).ToList()
			};

            _entityContext.TBDataContext.RequestSink.Handle(dataRequest);
	        _entityContext.UpdateTimeStamp();
	    }
	    
	    private void UpdateEntity(ITrialBalanceEntity trialBalance, Requests.BalanceUpdateRequest request) 
	    {
		    trialBalance.Handle(request);
        }

	}

}
