/*
 * Saves a writeup journal type for a trial balance. When the request carries no type ID (null or
 * zero), a new type is added; otherwise the existing one is updated. The typed Handle finds the
 * trial balance and validates the type. On the add path it then computes the next ID, writes the
 * type through the data request sink, applies the request to the in-memory trial balance entity,
 * and records the new ID on the request's results. Validation errors go onto the request's results
 * instead of being thrown. Each helper looks the trial balance up again by binder and trial
 * balance GUID, so each can also be called on its own.
 */
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.Data.Requests.WriteupJournal;
using System;
using System.Linq;

namespace Galdalin.TrialBalance.BL.Models.WriteupJournal
{
    /// <summary>
    /// Handle adding or updating a writeup journal type.
    /// 
    /// Any feedback to the client will be on the "results" of the request.
    /// </summary>
    public class WriteupJournalTypeSaveRequestHandler : IRequestHandler
    {
        private readonly IContext _context;
        private readonly IValidateWriteupJournalTypes _validator;

        public WriteupJournalTypeSaveRequestHandler(IContext context, IValidateWriteupJournalTypes validator)
        {
            _context = context;
            _validator = validator;
        }

        /// <summary>
        /// Handle adding or updating a writeup journal type.
        /// </summary>
        public RequestResult Handle(object request)
        {
            if (request == null)
                throw new ArgumentNullException(nameof(request));

            // A request of any other type becomes null here, so the typed overload throws
            // ArgumentNullException for it.
            return Handle(request as WriteupJournalTypeSaveRequest);
        }

        /// <summary>
        /// Add the new journal type or update the existing one.
        /// </summary>
        public RequestResult Handle(WriteupJournalTypeSaveRequest request)
        {
            if (request == null)
                throw new ArgumentNullException(nameof(request));

            var trialBalance = _context.GetTrialBalance(request.JournalType.BinderGuid,
                request.JournalType.TrialBalanceGuid);

            if (trialBalance == null)
                throw new Exception("Trial balance not found");

            var validationResults = _validator.Validate(request.JournalType);

            // A failed validation still returns Success and writes nothing, so callers must
            // inspect Results.ValidationResult to see the errors.
            if (!validationResults.IsValid)
            {
                request.Results.ValidationResult.Merge(validationResults);
                return RequestResult.Success;
            }

            // Zero is treated the same as a missing ID, so such a type takes the add path and gets
            // a newly computed ID.
            if (request.JournalType.JournalTypeId == null || request.JournalType.JournalTypeId == 0)
            {
                var newJournalTypeId = NewJournalTypeId(trialBalance);

                // The database is written before the in-memory entity changes, so if the data
                // request throws, UpdateContext is never reached.
                AddToDatabase(request, newJournalTypeId);
                UpdateContext(request);

                request.Results.NewJournalTypeId = newJournalTypeId;
            }
            else
            {
                UpdateDatabase(request);
                UpdateContext(request);
            }

            return RequestResult.Success;
        }


        /// <summary>
        /// Each type will add one to the previous highest find the type with the 
        /// highest ID.
        /// </summary>
        public virtual int NewJournalTypeId(ITrialBalanceEntity trialBalance)
        {
            // For example, existing IDs 1, 2 and 5 give 6, so gaps are never reused; with no
            // existing types, Max throws instead of starting at one.
            return trialBalance.WriteUpJournalTypes
                       .Max(t => t.Id) + 1;
        }
        /// <summary>
        /// Update the journal type in the database.
        /// </summary>
        public virtual void UpdateDatabase(WriteupJournalTypeSaveRequest request)
        {
            var trialBalance = _context.GetTrialBalance(request.JournalType.BinderGuid,
                                                        request.JournalType.TrialBalanceGuid);
            if (trialBalance == null)
                throw new Exception("Trial balance not found");

            // An update needs the caller's ID, since no ID is computed on this path.
            if( !request.JournalType.JournalTypeId.HasValue )
                throw new Exception("unknown journal typed id");

            // The data layer identifies the trial balance by its integer key from the data model,
            // not by the binder and trial balance GUIDs.
            WriteupJournalTypeUpdateDataRequest r =
                new WriteupJournalTypeUpdateDataRequest()
                {
                    TrialBalanceIntId = trialBalance.DataModel.TrialBalanceIntId,
                    JournalTypeId = request.JournalType.JournalTypeId.Value,
                    Abbreviation = request.JournalType.Abbreviation,
                    Description = request.JournalType.Description
                };

            _context.TBDataContext.RequestSink.Handle(r);
        }

        /// <summary>
        /// Update the journal type in the context.
        /// </summary>
        public virtual void UpdateContext(WriteupJournalTypeSaveRequest request)
        {
            ITrialBalanceEntity trialBalance = _context.GetTrialBalance(request.JournalType.BinderGuid,
                                                                        request.JournalType.TrialBalanceGuid);
            if (trialBalance == null)
                throw new Exception("Trial balance not found");

            // The context timestamp is refreshed before the entity applies the request, on both
            // the add and update paths.
            _context.UpdateTimeStamp();
            trialBalance.Handle(request);
        }

        /// <summary>
        /// Add the writeup journal type to the database.
        /// </summary>
        public virtual void AddToDatabase(WriteupJournalTypeSaveRequest request, int newJournalTypeId)
        {
            var trialBalance = _context.GetTrialBalance(request.JournalType.BinderGuid,
                                                        request.JournalType.TrialBalanceGuid);
            if (trialBalance == null)
                throw new Exception("Trial balance not found");

            // The ID comes from the caller, usually NewJournalTypeId, and is not checked here
            // against the existing types.
            WriteupJournalTypeAddDataRequest r = new WriteupJournalTypeAddDataRequest()
            {
                TrialBalanceIntId = trialBalance.DataModel.TrialBalanceIntId,
                Abbreviation = request.JournalType.Abbreviation,
                Description = request.JournalType.Description,
                JournalTypeId = newJournalTypeId
            };

            _context.TBDataContext.RequestSink.Handle(r);
        }
    }
}
