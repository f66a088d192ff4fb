/*
 * Bulk-inserts accounts into a trial balance. The trial balance is looked up by Guid. Under a
 * workpaper lock, the accounts are written through the data context's request sink and then
 * applied to the in-memory trial balance entity. A missing trial balance returns NotFound before
 * any lock is taken or anything is written.
 */
using System;
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.CommonLibrary;
using Galdalin.TrialBalance.Data.Requests.Accounts;
using Galdalin.TrialBalance.BL.Requests;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.BL.Enums;

namespace Galdalin.TrialBalance.BL.RequestHandlers
{
  
    public class AccountBulkInsertRequestHandler : IRequestHandler
    {
        private readonly IContext _entityContext;
          
        public AccountBulkInsertRequestHandler(IContext entityContext)
        {
	        _entityContext = entityContext;

	    }
	    
		public RequestResult Handle(object request) 
        {
	        return Handle(request as AccountBulkInsertRequest);
        }

	    private RequestResult Handle(AccountBulkInsertRequest request) 
        {
		    var trialBalance = _entityContext.GetTrialBalance(request.TrialBalanceGuid);
		    if(trialBalance == null) 
		    {
			    return RequestResult.NotFound;
		    }

		    // Both locks are disposed when the using blocks end. They cover the database write and
		    // the entity update, and are released before OK is returned.
		    using (var fileLock = new ResourceLock())
		    {
			    using (var filingLock = new ResourceLock())
			    {
				    Locks.CreateWorkpaperLock(request.FileRoomGuid.Guid, request.BinderGuid.Guid, request.WorkpaperGuid.Guid, request.TargetMachineName, request.LockOwnerName, fileLock, filingLock);
				    // The database is written before the entity, so an exception from the sink
				    // leaves the entity unchanged.
				    UpdateDatabase(request);
				    trialBalance.Handle(request);
			    }
		    }
		    
		    return RequestResult.OK;
	    }

	    private void UpdateDatabase(AccountBulkInsertRequest request)
	    {
            var dataRequest = new AccountBulkInsertDataRequest
            {
                Append = request.Append,
	            IsWriteup = (request.BalanceColumnId == ColumnId.Begin),
                BinderGuid = request.BinderGuid,
                FileRoomGuid = request.FileRoomGuid,
                WorkpaperGuid = request.WorkpaperGuid,
                UseFundMask = request.UseFundMask,
	            Models = request.Models,
            };

            _entityContext.TBDataContext.RequestSink.Handle(dataRequest);
            _entityContext.UpdateTimeStamp();
	    }

	}

}
