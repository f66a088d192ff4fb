/*
 * Applies a bulk account-to-grouping mapping to a trial balance while its workpaper is locked. The
 * untyped Handle forwards to the typed overload, which looks up the trial balance, acquires the
 * workpaper and permissions locks, writes the mapping through the data-layer sink, then applies
 * the same request to the in-memory entity. Both writes sit inside the lock scope, so they happen
 * while the locks are held, and the locks are released when the using block ends.
 */
using System;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.BL.Requests;
using Galdalin.TrialBalance.Data.Requests.MapAccountGrouping;
using PostSharp.Patterns.Diagnostics;

namespace Galdalin.TrialBalance.BL.RequestHandlers
{
    [Log(AttributeExclude = true)]
    public class BulkMapAccountGroupingRequestHandler : IRequestHandler
    {
        /// <summary>
        /// Shared context that supplies the trial balance lookup, the data-layer request sink and
        /// the timestamp update.
        /// </summary>
        private readonly IContext _entityContext;

        public BulkMapAccountGroupingRequestHandler(IContext entityContext)
        {
            _entityContext = entityContext;
        }

        public RequestResult Handle(object request)
        {
            // Entry point for the generic request pipeline; forwards to the typed overload.
            return Handle(request as BulkMapAccountGroupingRequest);
        }

        private RequestResult Handle(BulkMapAccountGroupingRequest request)
        {
            ITrialBalanceEntity trialbalance = _entityContext.GetTrialBalance(request.TrialBalanceGuid);
            // An unknown trial balance stops here, before any lock is taken or any data written.
            if (trialbalance == null)
                return RequestResult.Unsuccessful;

            // Both lock objects are handed to CreateWorkpaperLock to fill in, and are disposed in
            // reverse order when the block exits, including on an exception.
            using (ResourceLock workpaperLock = new ResourceLock())
            using (ResourceLock permissionsLock = new ResourceLock())
            {
                // The database write and entity update below must stay after this call so both run
                // while the locks are held.
                Locks.CreateWorkpaperLock(request.FileRoomGuid.Guid, request.BinderGuid.Guid, request.WorkpaperGuid.Guid, request.TargetMachineName, request.LockOwnerName, workpaperLock, permissionsLock);
                // update database
                UpdateDatabase(request);
                // update entity
                trialbalance.Handle(request);
            }
            return RequestResult.Successful;
        }

        private void UpdateDatabase(BulkMapAccountGroupingRequest request)
        {
            // Copies the identifiers, the grouping list id and the mapping models onto a
            // data-layer request.
            BulkMapAccountGroupingDataRequest bulkMapAccountGroupingDataRequest = new BulkMapAccountGroupingDataRequest
            {
                TrialBalanceGuid = request.TrialBalanceGuid,
                TrialBalanceIntId = request.TrialBalanceIntId,
                WorkpaperGuid = request.WorkpaperGuid,
                BinderGuid = request.BinderGuid,
                FileRoomGuid = request.FileRoomGuid,
                GroupingListId = request.GroupingListId,
                Models = request.Models
            };
            _entityContext.TBDataContext.RequestSink.Handle(bulkMapAccountGroupingDataRequest);
            // The timestamp is updated only after the data sink returns; an exception from the
            // sink skips it.
            _entityContext.UpdateTimeStamp();
        }
    }
}
