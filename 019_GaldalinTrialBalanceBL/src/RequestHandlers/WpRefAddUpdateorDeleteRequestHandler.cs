/*
 * Sets, replaces or clears the note on the workpaper reference for one account and column of a
 * trial balance. Handle looks up the trial balance, column and account from the request and
 * returns Failed if any of them is missing. Update then picks a branch: an empty note deletes an
 * existing reference or does nothing, and a non-empty note updates the existing reference or adds
 * a new one. Each branch first sends a data request through the context's request sink and
 * refreshes the context timestamp, then passes the same request to the trial balance or reference
 * entity so in-memory state matches the stored data.
 */
using System.Linq;
using PostSharp.Patterns.Diagnostics;
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.BL.Requests;
using Galdalin.TrialBalance.Data.DataModels.TbBin;
using Galdalin.TrialBalance.Data.Requests;
using Galdalin.TrialBalance.BL.Aspects;

namespace Galdalin.TrialBalance.BL.RequestHandlers
{
    public class WpRefAddUpdateorDeleteRequestHandler : IRequestHandler
    {
        private readonly IContext _entityContext;

        public WpRefAddUpdateorDeleteRequestHandler(IContext entityContext)
        {
            _entityContext = entityContext;
        }

        [EntryExitTracing(AttributeExclude = true)]
        public RequestResult Handle(object request)
        {
            // A direct cast, so a request of any other type throws InvalidCastException instead of
            // returning Failed.
            return Handle((WpRefAddUpdateorDeleteRequest) request);
        }

        private RequestResult Handle(WpRefAddUpdateorDeleteRequest request)
        {
            var tb = _entityContext.GetTrialBalance(request.TrialBalanceGuid);
            if (tb == null)
            {
                return RequestResult.Failed;
            }

            // The request's ColumnId is matched to the column's Id here and later stored as
            // BalanceTypePeriodMappingIntId in the data models, so the two ids must be the same
            // value.
            var column = tb.Columns.FirstOrDefault(c => c.Id == request.ColumnId);
            if (column == null)
            {
                return RequestResult.Failed;
            }

            // If several accounts share the id, only the first one is used.
            var account = tb.Accounts.FirstOrDefault(a => a.AccountIntId == request.AccountId);
            if (account == null)
            {
                return RequestResult.Failed;
            }

            Update(tb, column, account, request);

            // Completed is also returned when the note was empty and no reference existed, so
            // nothing changed.
            return RequestResult.Completed;
        }

        /// <summary>
        /// Updates the workpaper reference cell data in the entity and the database, creates a new reference it necessary.
        /// </summary>
        /// <param name="request">A cell update request containing details of the change.</param>
        private void Update(ITrialBalanceEntity trialBalance, IColumnEntity column, IAccountEntity account, WpRefAddUpdateorDeleteRequest request)
        {
            // Account and Column are interface-typed, so == compares object references; a match
            // needs the very same entity instances found in Handle.
            var wpReference = trialBalance.WorkpaperReferences.FirstOrDefault(wpr => wpr.Account == account && wpr.Column == column);

            // Only null or "" counts as clearing; a whitespace note such as " " goes down the add
            // or update path.
            if (string.IsNullOrEmpty(request.Note))
            {
                if (wpReference == null)
                {
                    // Do nothing.
                }
                else
                {
                    UpdateDelete(trialBalance, request);
                }
            }
            else
            {
                if (wpReference != null)
                {
                    UpdateUpdate(trialBalance, wpReference, request);
                }
                else
                {
                    UpdateAdd(trialBalance, request);
                }
            }
        }

        private void UpdateAdd(ITrialBalanceEntity trialBalance, WpRefAddUpdateorDeleteRequest request)
        {
            // The database write comes before the entity change, so a failing data request leaves
            // the in-memory trial balance unchanged.
            UpdateAddDatabase(trialBalance, request);
            UpdateAddEntity(trialBalance, request);
        }

        private void UpdateAddDatabase(ITrialBalanceEntity trialBalance, WpRefAddUpdateorDeleteRequest request)
        {
            var wpRefDataAddRequest = new WpRefAddDataRequest { DataModel = new WorkPaperReferenceTextDataModel()
            {
                TrialBalanceIntId = trialBalance.DataModel.TrialBalanceIntId,
                BalanceTypePeriodMappingIntId = request.ColumnId,
                AccountIntId = request.AccountId,
                Note = request.Note
            } };

            _entityContext.TBDataContext.RequestSink.Handle(wpRefDataAddRequest);

            // Each of the three database paths refreshes the timestamp straight after its write.
            _entityContext.UpdateTimeStamp();
        }

        private void UpdateAddEntity(ITrialBalanceEntity trialBalance, WpRefAddUpdateorDeleteRequest request)
        {
            // The trial balance entity gets the original request and adds the reference to its own
            // collection.
            trialBalance.Handle(request);
        }

        private void UpdateUpdate(ITrialBalanceEntity trialBalance, IWorkpaperReferenceEntity wpRef, WpRefAddUpdateorDeleteRequest request)
        {
            UpdateUpdateDatabase(trialBalance, request);
            UpdateUpdateEntity(wpRef, request);
        }

        private void UpdateUpdateDatabase(ITrialBalanceEntity trialBalance, WpRefAddUpdateorDeleteRequest request)
        {
            var wpRefDataUpdateRequest = new WpRefUpdateDataRequest
            {
                DataModel = new WorkPaperReferenceTextDataModel
                {
                    TrialBalanceIntId = trialBalance.DataModel.TrialBalanceIntId,
                    BalanceTypePeriodMappingIntId = request.ColumnId,
                    AccountIntId = request.AccountId,
                    Note = request.Note
                }
            };

            _entityContext.TBDataContext.RequestSink.Handle(wpRefDataUpdateRequest);

            _entityContext.UpdateTimeStamp();
        }

        private void UpdateUpdateEntity(IWorkpaperReferenceEntity wpRef, WpRefAddUpdateorDeleteRequest request)
        {
            // The existing reference entity takes the new note from the request itself, without
            // the trial balance.
            wpRef.Handle(request);
        }

        private void UpdateDelete(ITrialBalanceEntity trialBalance, WpRefAddUpdateorDeleteRequest request)
        {
            UpdateDeleteDatabase(trialBalance, request);
            UpdateDeleteEntity(trialBalance, request);
        }

        private void UpdateDeleteDatabase(ITrialBalanceEntity trialBalance, WpRefAddUpdateorDeleteRequest request)
        {
            // The delete model carries only the key fields (trial balance, column mapping,
            // account) and no Note.
            var wpRefDataDeleteRequest = new WpRefDeleteDataRequest
            {
                DataModel = new WorkPaperReferenceTextDataModel
                {
                    TrialBalanceIntId = trialBalance.DataModel.TrialBalanceIntId,
                    BalanceTypePeriodMappingIntId = request.ColumnId,
                    AccountIntId = request.AccountId
                }
            };

            _entityContext.TBDataContext.RequestSink.Handle(wpRefDataDeleteRequest);

            _entityContext.UpdateTimeStamp();
        }

        private void UpdateDeleteEntity(ITrialBalanceEntity trialBalance, WpRefAddUpdateorDeleteRequest request)
        {
            // Same entity call as the add path; here the request's note is null or empty.
            trialBalance.Handle(request);
        }

    }
}
