/*
 * Carries one writeup journal type to be saved, plus a nested result holding a validation outcome
 * and the new type's id. The outer constructor creates both the model and the result, and
 * RequestResult's own constructor creates its ValidationResult. As a result, code can reach
 * JournalType and Results.ValidationResult on a fresh instance without first checking for null.
 */
namespace Galdalin.TrialBalance.BL.Models.WriteupJournal
{
    public class WriteupJournalTypeSaveRequest
    {
        public WriteupJournalTypeSaveRequest()
        {
            JournalType = new WriteupJournalTypeRequestModel();
            Results = new RequestResult();
        }

        private WriteupJournalTypeRequestModel _journalType;
        public WriteupJournalTypeRequestModel JournalType
        {
            get { return _journalType; }
            set { _journalType = value; }
        }

        private RequestResult _results;
        public RequestResult Results
        {
            get { return _results; }
            set { _results = value; }
        }

        /// <summary>
        /// Nested so that the outcome travels on the same object as the input it reports on.
        /// </summary>
        public class RequestResult
        {
            public RequestResult()
            {
                this.ValidationResult = new ValidationResult();
            }

            private ValidationResult _validationResult;
            public ValidationResult ValidationResult
            {
                get { return _validationResult; }
                set { _validationResult = value; }
            }

            /// <summary>
            /// Stays null until a setter fills it, which keeps "no id assigned" apart from an id of
            /// 0.
            /// </summary>
            private int? _newJournalTypeId;
            public int? NewJournalTypeId
            {
                get { return _newJournalTypeId; }
                set { _newJournalTypeId = value; }
            }
        }
    }
}
