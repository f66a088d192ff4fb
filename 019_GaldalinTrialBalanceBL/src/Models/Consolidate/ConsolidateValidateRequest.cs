/*
 * Carries the input and output of a consolidation check: the caller fills BinderGuid and
 * Subsidiaries, and a handler writes its findings into Results.ValidationResult. The constructor
 * creates Results, and RequestResults creates an empty ValidationResult, so both exist from
 * construction. Results can only be replaced inside this class.
 */
using System.Collections.Generic;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.BL.Models.Consolidate
{
    public class ConsolidateValidateRequest
    {
        private BinderGuid _binderGuid;
        /// <summary>
        /// Has no default and stays null until set; set it before handling, because the handler
        /// enumerates it.
        /// </summary>
        private List<SubsidiaryRequestModel> _subsidiaries;
        private RequestResults _results;

        public ConsolidateValidateRequest()
        {
            Results = new RequestResults();
        }

        public BinderGuid BinderGuid
        {
            get { return _binderGuid; }
            set { _binderGuid = value; }
        }

        public List<SubsidiaryRequestModel> Subsidiaries
        {
            get { return _subsidiaries; }
            set { _subsidiaries = value; }
        }

        public RequestResults Results
        {
            get { return _results; }
            private set { _results = value; }
        }

        public class RequestResults
        {
            private ValidationResult _validationResults;

            public RequestResults()
            {
                ValidationResult = new ValidationResult();
            }

            public ValidationResult ValidationResult
            {
                get { return _validationResults; }
                set { _validationResults = value; }
            }
        }
    }
}
