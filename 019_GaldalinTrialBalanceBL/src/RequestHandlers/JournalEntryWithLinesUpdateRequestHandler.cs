      /*
       * Applies an edit of a journal entry and its lines to a trial balance. The request is looked
       * up and validated, written to the data layer as header, line add, line update and line
       * delete requests, and then applied to the in-memory journal entry. While lines are written,
       * the accounts they touch are collected in a shared list. Bulk balance requests then
       * recompute those accounts' totals per journal entry type from the other entries plus the
       * request's lines. The database step reads the entry's old lines and type, so it must run
       * before the entity is updated. The entry is also passed to a quick link update object
       * before and after these changes, and that object is committed last.
       */
      using System;
using System.Collections.Generic;
using System.Linq;

using Galdalin.CommonLibrary.Infrastructure;
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.CommonLibrary.Infrastructure.Framework;
using Galdalin.CommonLibrary.Infrastructure.LogEngine;

using Galdalin.TrialBalance.Infrastructure;

using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.BL.Requests;

using Galdalin.TrialBalance.Data.Requests;

namespace Galdalin.TrialBalance.BL.RequestHandlers
{
    /// <summary>
    /// One instance keeps its affected-account list between calls, so Handle calls on the same
    /// instance must not overlap.
    /// </summary>
    public class JournalEntryWithLinesUpdateRequestHandler : IRequestHandler
    {
        private readonly IContext _entityContext;

        /// <summary>
        /// Holds the accounts touched by the current batch of line changes. The AddAffectedAccount
        /// overloads fill it and UpdateContextAffectedAccountBalances reads it, which is why it is
        /// cleared before the delete pass and again before the header and line pass.
        /// </summary>
        private readonly List<IAccountEntity> _affectedAccounts;


        public JournalEntryWithLinesUpdateRequestHandler(IContext entityContext)
        {
            // Created once and reused by every Handle call on this instance.
            _affectedAccounts = new List<IAccountEntity>();

            try
            {
                _entityContext = entityContext;
            }
            catch (Exception e)
            {
                Log.ExceptionError(
                    "Exception in JournalEntryWithLinesUpdateRequestHandler.Constructor", e);
                throw;
            }
        }


        /// <summary>
        /// Entry point for the untyped sink. A request of any other type fails the cast, and the
        /// InvalidCastException is logged and rethrown rather than returned as a result.
        /// </summary>
        public RequestResult Handle(object request)
        {
            try
            {
                return Handle((JournalEntryWithLinesUpdateRequest)request);
            }
            catch (Exception e)
            {
                // Each method logs and rethrows, so one failure is logged once for each method on
                // the call stack.
                Log.ExceptionError(
                    "Exception in JournalEntryWithLinesUpdateRequestHandler.Handle", e);
                throw;
            }
        }

        private RequestResult Handle(JournalEntryWithLinesUpdateRequest request)
        {
            try
            {
                // Both lookups return NotFound instead of throwing. They run before validation, so
                // a request for a missing trial balance or entry is never validated.
                ITrialBalanceEntity trialBalance = _entityContext.GetTrialBalance(request.BinderGuid, request.WorkpaperGuid);
                
                if (trialBalance == null)
                {
                    return RequestResult.NotFound;
                }

                IJournalEntryEntity journalEntry = trialBalance.JournalEntries.FirstOrDefault(je => je.JournalEntryGuid == request.JournalEntryGuid);
                
                if (journalEntry == null)
                {
                    return RequestResult.NotFound;
                }

                // Validate request
                ValidateRequest(request);

                // The quick link updater is loaded for this binder and workpaper and gets the
                // entry twice: once here, while the entry still holds its old lines, and once
                // after UpdateEntity, just before CommitUpdate.
                TBTaxLink.TBQuickLinkUpdate TBQuickLinkUpdate = new TBTaxLink.TBQuickLinkUpdate();
                TBQuickLinkUpdate.LoadQuickUpdateInfo(trialBalance.BinderGuid, trialBalance.WorkpaperGuid);

                TBQuickLinkUpdate.AddJournalEntryToUpdateList(journalEntry);

                // Update database
                UpdateDatabase(trialBalance, journalEntry, request);

                // Update trial balance entity
                UpdateEntity(journalEntry, request);

                TBQuickLinkUpdate.AddJournalEntryToUpdateList(journalEntry);
                TBQuickLinkUpdate.CommitUpdate();

                return RequestResult.Success;
            }
            catch (Exception e)
            {
                Log.ExceptionError(
                    "Exception in JournalEntryWithLinesUpdateRequestHandler.Handle", e);
                throw;
            }
        }


        /// <summary>
        /// Routes a validate request wrapping the update through the context's sink and reads back
        /// its Result. An invalid result becomes a plain Exception whose message holds all
        /// accumulated messages, which stops Handle before any data request is sent.
        /// </summary>
        private void ValidateRequest(JournalEntryWithLinesUpdateRequest request)
        {
            try
            {
                JournalEntryWithLinesUpdateValidateRequest validateRequest = new JournalEntryWithLinesUpdateValidateRequest()
                {
                    UpdateRequest = request
                };

                _entityContext.RequestSink.Handle(validateRequest);

                if (!validateRequest.Result.IsValid)
                {
                    throw new Exception(validateRequest.Result.AccumulateMessages());
                }
            }
            catch (Exception e)
            {
                Log.ExceptionError(
                    "Exception in JournalEntryWithLinesUpdateRequestHandler.ValidateRequest", e);
                throw;
            }
        }


        /// <summary>
        /// Issues every data request for the edit in a fixed order. Deletions come first, then a
        /// balance pass for the old type over the deleted lines' accounts. Next come the header and
        /// each request line, then balance passes for the old type (only if the type changed) and
        /// for the new type over the accounts the lines touched.
        /// </summary>
        private void UpdateDatabase(ITrialBalanceEntity trialBalance, IJournalEntryEntity journalEntry, JournalEntryWithLinesUpdateRequest request)
        {
            try
            {
                // The list is an instance field, so anything left from an earlier call is dropped
                // here.
                _affectedAccounts.Clear();

                // Delete deleted lines
                foreach (IJournalEntryLineEntity line in journalEntry.Lines.Where(
                    l => request.Lines.All(rl => rl.Id != l.JournalEntryLineId)))
                {
                    // A stored line is deleted when no request line carries its id. With an empty
                    // request line list, every stored line is deleted.
                    UpdateContextLine_Delete(trialBalance, journalEntry, line);
                }

                // Update affected account balances (pre-change)
                UpdateContextAffectedAccountBalances(trialBalance, journalEntry.JournalEntryType.JournalEntryTypeIntId, request);
                // Cleared so the later passes cover only accounts touched by the request lines;
                // the deleted lines' accounts were already recomputed above.
                _affectedAccounts.Clear();

                // Update journal entry header and lines
                UpdateContextHeader(trialBalance, request);
                
                // Lines are written in request order, and UpdateContextLine either adds or updates
                // each one.
                foreach (JournalEntryWithLinesUpdateRequest.JournalEntryLine requestLine in request.Lines)
                {
                    UpdateContextLine(trialBalance, journalEntry, requestLine, request.JournalEntryGuid);
                }

                // Update affected account balances if the type has changed
                if (journalEntry.JournalEntryType.JournalEntryTypeIntId != request.JournalEntryTypeIntId)
                {
                    // journalEntry still holds the old type here because UpdateEntity has not run
                    // yet. For the old type the request's lines are left out of the sum. For
                    // example, suppose other type-5 entries net 70 on an account and the request
                    // moves a 20 debit to type 7; that account then gets 70 stored for type 5.
                    UpdateContextAffectedAccountBalances(trialBalance, journalEntry.JournalEntryType.JournalEntryTypeIntId, request);
                }

                // Update affected account balances (post-change)
                UpdateContextAffectedAccountBalances(trialBalance, request.JournalEntryTypeIntId, request);

                // Reached only after every data request succeeded, since any earlier failure
                // throws past it.
                _entityContext.UpdateTimeStamp();
            }
            catch (Exception e)
            {
                Log.ExceptionError(
                    "Exception in JournalEntryWithLinesUpdateRequestHandler.UpdateDatabase", e);
                throw;
            }
        }

        private void UpdateContextHeader(ITrialBalanceEntity trialBalance, JournalEntryWithLinesUpdateRequest request)
        {
            try
            {
                // Every header field is copied from the request, including the new type id, while
                // the entity's old type stays readable until UpdateEntity.
                JournalEntryHeaderUpdateDataRequest dataRequest = new JournalEntryHeaderUpdateDataRequest()
                {
                    TrialBalanceIntId = trialBalance.DataModel.TrialBalanceIntId,
                    JournalEntryGuid = request.JournalEntryGuid,
                    JournalEntryNo = request.JournalEntryNo,
                    JournalEntryTypeIntId = request.JournalEntryTypeIntId,
                    Description = request.Description,
                    WorkpaperReference = request.WorkpaperReference,
                    RecurringOnRollforwardFlg = request.RecurringOnRollforwardFlg,
                    EmptyRecurringOnRollForwardFlg = request.EmptyRecurringOnRollForwardFlg,
                    ReversingOnRollforwardFlg = request.ReversingOnRollforwardFlg,
                    Note = request.Note,
                    PeriodIntNo = request.PeriodIntNo,
                    PeriodTypeIntId = request.PeriodTypeIntId
                };

                _entityContext.TBDataContext.RequestSink.Handle(dataRequest);
            }
            catch (Exception e)
            {
                Log.ExceptionError(
                    "Exception in JournalEntryWithLinesUpdateRequestHandler.UpdateContextHeader", e);
                throw;
            }  
        }

        private void UpdateContextLine(ITrialBalanceEntity trialBalance, IJournalEntryEntity journalEntry, JournalEntryWithLinesUpdateRequest.JournalEntryLine requestLine, Guid journalEntryGuid)
        {
            try
            {
                int journalEntryDetailIntId = requestLine.Id;

                // An id of -1 marks a line that is not stored yet; any other id is treated as an
                // existing line of this entry.
                if (journalEntryDetailIntId == -1)
                {
                    UpdateContextLine_Add(trialBalance, requestLine, journalEntryGuid);
                }
                else
                {
                    UpdateContextLine_Update(trialBalance, journalEntry, requestLine, journalEntryGuid);
                }
            }
            catch (Exception e)
            {
                Log.ExceptionError(
                    "Exception in JournalEntryWithLinesUpdateRequestHandler.UpdateContextLine", e);
                throw;
            }
        }

        private void UpdateContextLine_Add(ITrialBalanceEntity trialBalance, JournalEntryWithLinesUpdateRequest.JournalEntryLine requestLine, Guid journalEntryGuid)
        {
            try
            {
                // The account is registered before the add request is sent. An account id not in
                // trialBalance.Accounts throws from First, and no add is sent.
                AddAffectedAccount(trialBalance, requestLine.AccountId);

                JournalEntryLineAddDataRequest dataRequest = new JournalEntryLineAddDataRequest()
                {
                    TrialBalanceIntId = trialBalance.DataModel.TrialBalanceIntId,
                    JournalEntryGuid = journalEntryGuid,
                    AccountIntId = requestLine.AccountId,
                    Credit = requestLine.Credit,
                    Debit = requestLine.Debit,
                    M3Type = requestLine.M3Type,
                    JournalEntryLink = requestLine.Link
                };
                
                _entityContext.TBDataContext.RequestSink.Handle(dataRequest);
            }
            catch (Exception e)
            {
                Log.ExceptionError(
                    "Exception in JournalEntryWithLinesUpdateRequestHandler.UpdateContextLine_Add", e);
                throw;
            }
        }


        private void UpdateContextLine_Update(ITrialBalanceEntity trialBalance, IJournalEntryEntity journalEntry, JournalEntryWithLinesUpdateRequest.JournalEntryLine requestLine, Guid journalEntryGuid)
        {
            try
            {
                // When a line moves to another account, the old account is registered too, so its
                // balance loses the line's amounts. First throws if the id is not one of this
                // entry's lines.
                if (journalEntry.Lines.First(l => l.JournalEntryLineId == requestLine.Id).Account.AccountIntId != requestLine.AccountId)
                {
                    AddAffectedAccount(journalEntry.Lines.First(l => l.JournalEntryLineId == requestLine.Id).Account);
                }

                AddAffectedAccount(trialBalance, requestLine.AccountId);

                JournalEntryLineUpdateDataRequest dataRequest = new JournalEntryLineUpdateDataRequest()
                {
                    TrialBalanceIntId = trialBalance.DataModel.TrialBalanceIntId,
                    JournalEntryGuid = journalEntryGuid,
                    JournalEntryDetailIntId = requestLine.Id,
                    AccountIntId = requestLine.AccountId,
                    Credit = requestLine.Credit,
                    Debit = requestLine.Debit,
                    M3Type = requestLine.M3Type,
                    JournalEntryLink = requestLine.Link
                };
                
                _entityContext.TBDataContext.RequestSink.Handle(dataRequest);
            }
            catch (Exception e)
            {
                Log.ExceptionError(
                    "Exception in JournalEntryWithLinesUpdateRequestHandler.UpdateContextLine_Update", e);
                throw;
            }
        }

        private void UpdateContextLine_Delete(ITrialBalanceEntity trialBalance, IJournalEntryEntity journalEntry, IJournalEntryLineEntity line)
        {
            try
            {
                // The deleted line's account is registered before the delete is sent, so the next
                // balance pass recomputes it.
                AddAffectedAccount(line.Account);

                JournalEntryLineDeleteDataRequest dataRequest = new JournalEntryLineDeleteDataRequest()
                {
                    TrialBalanceIntId = trialBalance.DataModel.TrialBalanceIntId,
                    JournalEntryGuid = journalEntry.JournalEntryGuid,
                    JournalEntryDetailIntId = line.JournalEntryLineId
                };

                _entityContext.TBDataContext.RequestSink.Handle(dataRequest);
            }
            catch (Exception e)
            {
                Log.ExceptionError(
                    "Exception in JournalEntryWithLinesUpdateRequestHandler.UpdateContextLine_Delete", e);
                throw;
            }
        }

        private void AddAffectedAccount(ITrialBalanceEntity trialBalance, int accountIntId)
        {
            try
            {
                // First throws InvalidOperationException when the account id is not in the trial
                // balance; that is logged here and rethrown.
                IAccountEntity account = trialBalance.Accounts.First(a => a.AccountIntId == accountIntId);
                AddAffectedAccount(account);
            }
            catch (Exception e)
            {
                Log.ExceptionError(
                    "Exception in JournalEntryWithLinesUpdateRequestHandler.AddAffectedAccount", e);
                throw;
            }
        }

        private void AddAffectedAccount(IAccountEntity affectedAccount)
        {
            try
            {
                // Keeps each account once, using List.Contains equality, so one bulk request never
                // lists an account twice.
                if (!_affectedAccounts.Contains(affectedAccount))
                {
                    _affectedAccounts.Add(affectedAccount);
                }
            }
            catch (Exception e)
            {
                Log.ExceptionError(
                    "Exception in JournalEntryWithLinesUpdateRequestHandler.AddAffectedAccount", e);
                throw;
            }
        }

        /// <summary>
        /// Rebuilds the balance of each collected account for one journal entry type. The balance
        /// is the net debit minus credit of that account's lines in every other entry of the type,
        /// plus the request's lines on it when the request's type is that type. This entry's stored
        /// lines are always excluded by their guid.
        /// </summary>
        private void UpdateContextAffectedAccountBalances(ITrialBalanceEntity trialBalance, int journalEntryTypeIntId, JournalEntryWithLinesUpdateRequest request)
        {
            try
            {
                // Type id 9998 writes no balances at all; the header and lines are still saved.
                if (journalEntryTypeIntId == 9998)
                {
                    return;
                }

                BulkBalanceUpdateDataRequest dataRequest = new BulkBalanceUpdateDataRequest()
                {
                    TrialBalanceIntId = trialBalance.DataModel.TrialBalanceIntId,
                    BalanceTypePeriodMappingIntId = journalEntryTypeIntId,
                    AccountBalances = new List<BulkBalanceUpdateDataRequest.AccountBalance>()
                };

                foreach (IAccountEntity affectedAccount in _affectedAccounts)
                {
                    // For example, other type-5 entries with a 100 debit and a 30 credit on the
                    // account give 70, and a type-5 request with a 20 debit on it adds 20, for 90.
                    // Lines are matched to the account by reference equality on the interface.
                    dataRequest.AccountBalances.Add(new BulkBalanceUpdateDataRequest.AccountBalance()
                    {
                        AccountIntId = affectedAccount.AccountIntId,
                        Balance = trialBalance.JournalEntries.Where(
                            je => je.JournalEntryType.JournalEntryTypeIntId == journalEntryTypeIntId &&
                                  je.JournalEntryGuid != request.JournalEntryGuid
                            ).Sum(
                            je => je.Lines.Where(l => l.Account == affectedAccount).Sum(l => (l.Debit - l.Credit))
                            ) + (request.JournalEntryTypeIntId == journalEntryTypeIntId ?
                                request.Lines.Where(l => l.AccountId == affectedAccount.AccountIntId).Sum(l => (l.Debit - l.Credit)) : 0)
                    });
                }

                // No request is sent when no accounts were collected, such as a pre-change pass
                // when no lines were deleted.
                if (dataRequest.AccountBalances.Any())
                {
                    _entityContext.TBDataContext.RequestSink.Handle(dataRequest);
                }
            }
            catch (Exception e)
            {
                Log.ExceptionError(
                    "Exception in JournalEntryWithLinesUpdateRequestHandler.UpdateContextAffectedAccountBalances", e);
                throw;
            }
        }

        private void UpdateEntity(IJournalEntryEntity journalEntry, JournalEntryWithLinesUpdateRequest request)
        {
            try
            {
                // The in-memory entry changes only after all data requests succeeded. If a data
                // request throws, the entity keeps its old state, while data requests already sent
                // are not undone here.
                journalEntry.Handle(request);
            }
            catch (Exception e)
            {
                Log.ExceptionError(
                    "Exception in JournalEntryWithLinesUpdateRequestHandler.UpdateEntity", e);
                throw;
            }
        }
    }
}
