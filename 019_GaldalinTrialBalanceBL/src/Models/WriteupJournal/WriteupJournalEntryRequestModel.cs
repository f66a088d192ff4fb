/*
 * Validates a write-up journal entry request field by field and gathers the errors, keyed by field
 * name, into one ValidationResult. Validate rejects a null request, then runs six per-field checks
 * and merges each result. Each check builds its own result, so a failure in one field never stops
 * the others. Date and account checks use the injected queries. The account, credit and debit
 * checks also call ValidateQuiklinkUpdate, which loads the trial balance through the context and
 * adds an error when the quick-link criteria report no rewriting.
 */
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.BL.TBTaxLink;
using Galdalin.TrialBalance.Infrastructure;
using PostSharp.Aspects;
using System;
using System.Runtime.CompilerServices;

namespace Galdalin.TrialBalance.BL.Models.WriteupJournal
{
    /// <summary>
    /// Carries the raw entry values; Validate reads every property except WriteupJournalTypeId.
    /// </summary>
    public class WriteupJournalEntryRequestModel
    {
        #region Public Properties
        public BinderGuid BinderGuid { get; set; }
        public TrialBalanceGuid TrialBalanceGuid { get; set; }
        public int WriteupJournalTypeId { get; set; }
        public DateTime TransactionDate { get; set; }
        public string ReferenceNumber { get; set; }
        /// <summary>
        /// A null id becomes an empty string in Validate, fails parsing in ValidateAccount and is
        /// reported as a required field.
        /// </summary>
        public int? AccountId { get; set; }
        public string TransactionDescription { get; set; }
        public decimal Credit { get; set; }
        public decimal Debit { get; set; }
        #endregion

        #region Construction And Destruction
        public WriteupJournalEntryRequestModel() { }
        #endregion
    }

    public class WriteupJournalEntryValidator : IValidateWriteupJournalEntries
    {
        #region Private and Protected Members
        /// <summary>
        /// The context resolves the trial balance for quick-link checks, the error handler supplies
        /// message texts, and the queries answer date and account lookups.
        /// </summary>
        private readonly IContext _context;
        private readonly IErrorHandler _errorHandler;
        private readonly IWriteupJournalQueries _queries;
        #endregion

        #region Construction And destruction
        public WriteupJournalEntryValidator(IContext context, IErrorHandler errorHandler,
            IWriteupJournalQueries queries)
        {
            _context = context;
            _errorHandler = errorHandler;
            _queries = queries;
        }
        #endregion

        #region Public Methods
        public ValidationResult Validate(WriteupJournalEntryRequestModel request)
        {
            if (request == null) { throw new ArgumentNullException("request"); }
            var result = new ValidationResult();
            result.Merge(ValidateTransactionDate(request, request.TransactionDate));
            result.Merge(ValidateReferenceNumber(request, request.ReferenceNumber));
            // Account, credit and debit are turned into strings so the same methods can check raw
            // text; a decimal such as 12.50 is formatted and parsed back with the current culture.
            result.Merge(ValidateAccount(request, (request.AccountId).ToString()));
            result.Merge(ValidateTransactionDescription(request, request.TransactionDescription));
            result.Merge(ValidateCredit(request, (request.Credit).ToString()));
            result.Merge(ValidateDebit(request, (request.Debit).ToString()));
            return result;
        }

        /// <summary>
        /// When a trial balance is found and its quick-link criteria return NoRewriting, adds "Tax
        /// return not open." under fieldName; a missing trial balance adds nothing. The passed
        /// result is changed in place, so callers can ignore the return value, and each call
        /// reloads the trial balance.
        /// </summary>
        public virtual ValidationResult ValidateQuiklinkUpdate(ValidationResult vr, WriteupJournalEntryRequestModel request, string fieldName)
        {
            ITrialBalanceEntity wp = _context.GetTrialBalance(request.BinderGuid, request.TrialBalanceGuid);
            if (wp != null)
            {
                TBQuickLinkUpdate quickLinkUpd = new TBQuickLinkUpdate();
                quickLinkUpd.LoadQuickUpdateInfo(request.BinderGuid, wp.WorkpaperGuid);
                if (quickLinkUpd.CheckCriteria() == GlobalEnums.EnumMessageResult.NoRewriting)
                {
                    vr.Add(fieldName, "Tax return not open.");
                }
            }
            return vr;
        }
        #endregion

        #region Protected and private Methods

        /// <summary>
        /// A null date can only come from direct callers, since Validate passes a non-nullable
        /// DateTime; a present date must pass IsValidEntryDate for the binder.
        /// </summary>
        public virtual ValidationResult ValidateTransactionDate(WriteupJournalEntryRequestModel request, DateTime? newValue)
        {
            var result = new ValidationResult();
            if (!newValue.HasValue)
            {
                result.Add("TransactionDate", _errorHandler.GetMessage(MessageId.RequiredField));
                return result;
            }
            if (!_queries.IsValidEntryDate(request.BinderGuid, newValue.Value))
            {
                result.Add("TransactionDate", _errorHandler.GetMessage(MessageId.DateBeforeDataFile));
            }
            return result;
        }

        public virtual ValidationResult ValidateReferenceNumber(WriteupJournalEntryRequestModel request, string newValue)
        {
            var result = new ValidationResult();
            // Null, empty or whitespace-only references pass; any other string longer than 10
            // characters, for example one of 11 characters, gets an error.
            if (!string.IsNullOrWhiteSpace(newValue) && newValue.Length > 10)
            {
                result.Add("ReferenceNumber", _errorHandler.GetMessage(MessageId.RequiredField));
            }
            return result;
        }

        public virtual ValidationResult ValidateAccount(WriteupJournalEntryRequestModel request, string newValue)
        {
            int n;
            // Text that is not an integer, including the empty string from a null AccountId,
            // leaves aNumber null.
            int? aNumber = int.TryParse(newValue, out n) ? (int?)n : null;
            var result = new ValidationResult();
            if (!aNumber.HasValue)
            {
                result.Add("Account", _errorHandler.GetMessage(MessageId.RequiredField));
                return result;
            }
            if (!_queries.AccountExists(request.BinderGuid, request.TrialBalanceGuid, aNumber))
            {
                result.Add("Account", _errorHandler.GetMessage(MessageId.AccountInvalidFormat));
            }
            // Runs even when the account does not exist, so the Account key can carry both errors.
            ValidateQuiklinkUpdate(result, request, "Account");
            return result;
        }

        public virtual ValidationResult ValidateTransactionDescription(WriteupJournalEntryRequestModel request, string newValue)
        {
            var result = new ValidationResult();
            // Null passes; the limit is 128 characters, so a description of 129 fails.
            if (newValue != null && newValue.Length > 128)
            {
                result.Add("TransactionDescription", _errorHandler.GetMessage(MessageId.RequiredField));
            }
            return result;
        }

        public virtual ValidationResult ValidateCredit(WriteupJournalEntryRequestModel request, string newValue)
        {
            decimal n;
            decimal? aNumber = decimal.TryParse(newValue, out n) ? (decimal?)n : null;
            var result = new ValidationResult();
            if (!aNumber.HasValue)
            {
                result.Add("Credit", _errorHandler.GetMessage(MessageId.RequiredField));
                return result;
            }
            // Zero is accepted; a negative credit such as -1 returns before the quick-link check.
            if (aNumber < 0)
            {
                result.Add("Credit", _errorHandler.GetMessage(MessageId.RequiredField));
                return result;
            }
            ValidateQuiklinkUpdate(result, request, "Credit");
            return result;
        }

        public virtual ValidationResult ValidateDebit(WriteupJournalEntryRequestModel request, string newValue)
        {
            decimal n;
            decimal? aNumber = decimal.TryParse(newValue, out n) ? (decimal?)n : null;
            var result = new ValidationResult();
            if (!aNumber.HasValue)
            {
                result.Add("Debit", _errorHandler.GetMessage(MessageId.RequiredField));
                return result;
            }
            // Same rules as credit: unparsable or negative values return early, and only zero or
            // positive amounts reach the quick-link check.
            if (aNumber < 0)
            {
                result.Add("Debit", _errorHandler.GetMessage(MessageId.RequiredField));
                return result;
            }
            ValidateQuiklinkUpdate(result, request, "Debit");
            return result;
        }
        #endregion
    }
}
