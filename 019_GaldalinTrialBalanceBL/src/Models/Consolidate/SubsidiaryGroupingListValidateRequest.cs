/*
 * Holds the inputs for validating one subsidiary's proposed grouping list id against a
 * consolidated document in a binder, plus a Results holder for the outcome. The constructor
 * creates Results and its ValidationResult. Because Results has a private setter, callers cannot
 * swap that holder afterwards, though they can still replace the ValidationResult inside it.
 */
using System;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.BL.Models.Consolidate
{
    public class SubsidiaryGroupingListValidateRequest
    {
        private BinderGuid binderGuid;
        /// <summary>
        /// A plain Guid here, where the column request uses AlternateWorkpaperGuid for the same
        /// property.
        /// </summary>
        private Guid consolidatedDocId;
        private SubsidiaryRequestModel subsidiary;
        /// <summary>
        /// Nullable; the class accepts null without any check.
        /// </summary>
        private int? proposedGroupingListId;
        private RequestResults results;

        public SubsidiaryGroupingListValidateRequest()
        {
            Results = new RequestResults();
        }

        public BinderGuid BinderGuid
        {
            get => binderGuid;
            set => binderGuid = value;
        }

        public Guid ConsolidatedDocId
        {
            get => consolidatedDocId;
            set => consolidatedDocId = value;
        }

        public SubsidiaryRequestModel Subsidiary
        {
            get => subsidiary;
            set => subsidiary = value;
        }

        public int? ProposedGroupingListId
        {
            get => proposedGroupingListId;
            set => proposedGroupingListId = value;
        }

        public RequestResults Results
        {
            get => results;
            private set => results = value;
        }

        public class RequestResults
        {
            private ValidationResult validationResult;

            public RequestResults()
            {
                ValidationResult = new ValidationResult();
            }

            public ValidationResult ValidationResult
            {
                get => validationResult;
                set => validationResult = value;
            }
        }
    }
}
