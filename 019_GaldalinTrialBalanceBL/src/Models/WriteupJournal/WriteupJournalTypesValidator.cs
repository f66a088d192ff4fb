/*
 * Validates a write-up journal type by running the abbreviation and description checks and merging
 * their errors into one result. Each check collects every failing rule rather than stopping at the
 * first, so one field can carry several messages.
 */
namespace Galdalin.TrialBalance.BL.Models.WriteupJournal
{
    public class WriteupJournalTypesValidator : IValidateWriteupJournalTypes
    {
        private readonly Infrastructure.IErrorHandler _errorHandler;
        private readonly IWriteupJournalQueries _queries;

        public WriteupJournalTypesValidator(Infrastructure.IErrorHandler errorHandler, IWriteupJournalQueries queries)
        {
            _errorHandler = errorHandler;
            _queries = queries;
        }

        public ValidationResult Validate(WriteupJournalTypeRequestModel request)
        {
            if (request == null)
            {
                throw new System.ArgumentNullException(nameof(request));
            }

            var result = new ValidationResult();

            result.Merge(ValidateAbbreviation(request, request.Abbreviation));
            result.Merge(ValidateDescription(request, request.Description));

            return result;
        }

        /// <summary>
        /// The checks run independently, so a blank value still reaches the existence query. For
        /// length, "abcd" gets the error while "abc" passes. Because the value is passed separately
        /// from the request, a single field can be checked alone.
        /// </summary>
        public virtual ValidationResult ValidateAbbreviation(WriteupJournalTypeRequestModel request, string newValue)
        {
            var result = new ValidationResult();

            //Check for required value
            if (string.IsNullOrWhiteSpace(newValue))
            {
                result.Add("Abbreviation", _errorHandler.GetMessage(Infrastructure.MessageId.msgReqdFld_1));
            }

            //Check for exists in database and binder
            if (_queries.JournalTypeAbbreviationExists(request.BinderGuid, request.TrialBalanceGuid, request.JournalTypeId, newValue))
            {
                // The existence query receives the type id alongside the binder and trial balance
                // keys, and its error goes under the same Abbreviation key.
                result.Add("Abbreviation", _errorHandler.GetMessage(Infrastructure.MessageId.msg_D_exist));
            }

            //Check for abbreviation max length
            if(newValue != null && newValue.Length>3)
            {
                result.Add("Abbreviation", "Abbreviation cannot exceed 3 characters.");
            }

            return result;
        }

        /// <summary>
        /// Errors are keyed "Name". Whitespace-only text such as three spaces gets only the
        /// required-field message, since its length is within 50.
        /// </summary>
        public virtual ValidationResult ValidateDescription(WriteupJournalTypeRequestModel request, string newValue)
        {
            var result = new ValidationResult();

            //Check for required value
            if (string.IsNullOrWhiteSpace(newValue))
            {
                result.Add("Name", _errorHandler.GetMessage(Infrastructure.MessageId.msgReqdFld_1));
            }

            //Check for description max length
            if(newValue != null && newValue.Length > 50)
            {
                result.Add("Name", "Description cannot exceed 50 characters.");
            }

            return result;
        }
    }
}
