/*
 * Applies two kinds of account change to a trial balance. An AccountUpdateRequest finds the
 * account by its integer id and rewrites its number and description. An AccountUpdateFundRequest
 * finds the account by its character number and sets a fund under a workpaper lock. Both paths
 * look up the trial balance by Guid and return NotFound when it or the account is missing. Each
 * sends a data request to the context's request sink and refreshes the context timestamp before
 * updating the in-memory entity.
 */
using System;
using System.Linq;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.BL.Requests;
using Galdalin.TrialBalance.Data.Requests;

namespace Galdalin.TrialBalance.BL.RequestHandlers
{

    public class AccountUpdateRequestHandler : IRequestHandler
    {
        private readonly IContext _entityContext;
        
        public AccountUpdateRequestHandler(IContext entityContext)
        {
	        _entityContext = entityContext;
	    }
	    
		public RequestResult Handle(object request) 
        {
			// Any object that is not an AccountUpdateRequest is cast to AccountUpdateFundRequest,
			// so any other type throws InvalidCastException.
			return request is AccountUpdateRequest ? Handle((AccountUpdateRequest)request) : Handle((AccountUpdateFundRequest) request);
        }

	    private RequestResult Handle(AccountUpdateRequest request) 
        {
		    var trialBalance = _entityContext.GetTrialBalance(request.TrialBalanceGuid);
		    if(trialBalance == null)
		    {
			    return RequestResult.NotFound;
		    }
		    var account = trialBalance.Accounts.FirstOrDefault(a => a.AccountIntId == request.AccountId);
		    if (account == null)
		    {
			    return RequestResult.NotFound;
		    }

		    UpdateDatabase(trialBalance, account, request);
		    UpdateEntity(account, request);
		    
		    return RequestResult.OK;
	    }

	    private RequestResult Handle(AccountUpdateFundRequest request)
	    {
		    var trialBalance = _entityContext.GetTrialBalance(request.TrialBalanceGuid);
		    if (trialBalance == null)
		    {
			    return RequestResult.NotFound;
		    }
		    // The matched account is only checked for existence; the update itself goes through
		    // the trial balance entity, not through that account.
		    if (trialBalance.Accounts.FirstOrDefault(a => a.AccountCharNo.CompareTo(request.AccountCharNumber) == 0) == null)
		    {
			    return RequestResult.NotFound;
		    }

		    using (var fileLock = new ResourceLock())
		    {
			    using (var filingLock = new ResourceLock())
			    {
				    Locks.CreateWorkpaperLock(request.FileRoomGuid.Guid, request.BinderGuid.Guid, request.WorkpaperGuid.Guid, request.TargetMachineName, request.LockOwnerName, fileLock, filingLock);
				    UpdateDatabase(request);
				    UpdateEntity(trialBalance, request);
			    }
		    }

		    return RequestResult.OK;
	    }

	    private void UpdateDatabase(ITrialBalanceEntity trialBalance, IAccountEntity account, AccountUpdateRequest request)
	    {
		    // InactiveFlg and IsRoundingAccount are copied from the current entity, so the row
		    // keeps those values while the number and description come from the request.
		    var dataRequest = new AccountUpdateDataRequest
		    {
			    Account = new Data.DataModels.TbBin.AccountDataModel
			    {
				    TrialBalanceIntId = trialBalance.DataModel.TrialBalanceIntId,
				    AccountIntId = request.AccountId,
				    AccountCharNo = request.Number,
				    Description = request.Description,
				    InactiveFlg = account.InactiveFlg,
				    IsRoundingAccount = account.IsRoundingAccount
			    },
		    };

		    _entityContext.TBDataContext.RequestSink.Handle(dataRequest);
		    _entityContext.UpdateTimeStamp();
	    }
	    
	    private void UpdateDatabase(AccountUpdateFundRequest request)
	    {
		    var dataRequest = new AccountUpdateFundDataRequest
		    {
			    Account = new Data.DataModels.TbBin.AccountDataModel
			    {
				    TrialBalanceIntId = request.TrialBalanceIntId,
				    AccountCharNo = request.AccountCharNumber,
			    },
			    FundCharId = request.FundIndex,
			    FileRoomGuid = request.FileRoomGuid,
			    BinderGuid =	request.BinderGuid,
			    WorkpaperGuid = request.WorkpaperGuid
		    };

		    _entityContext.TBDataContext.RequestSink.Handle(dataRequest);
		    _entityContext.UpdateTimeStamp();
	    }

	    private void UpdateEntity(IAccountEntity account, AccountUpdateRequest request) 
	    {
		    account.Handle(request);
        }

	    private void UpdateEntity(ITrialBalanceEntity trialBalance, AccountUpdateFundRequest request)
	    {
		    trialBalance.Handle(request);
	    }
	}

}
