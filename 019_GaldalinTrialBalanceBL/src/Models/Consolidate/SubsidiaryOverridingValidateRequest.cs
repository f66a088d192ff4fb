/*
 * Holds the inputs for validating a proposed overriding-list flag for one subsidiary, alongside
 * the full subsidiary list, the binder and the consolidated document, plus a Results holder for
 * the outcome. The constructor creates Results and its ValidationResult. Results has a private
 * setter, so that holder stays the one built here, while its ValidationResult can still be
 * replaced.
 */
using System;
using System.Collections.Generic;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.BL.Models.Consolidate
{
    public class SubsidiaryOverridingValidateRequest
    {
        private BinderGuid binderGuid;
        private Guid consolidatedDocId;
        private List<SubsidiaryRequestModel> subsidiaries;
        private SubsidiaryRequestModel subsidiary;
        /// <summary>
        /// A nullable bool, giving three states: true, false, or null when no value has been set.
        /// </summary>
        private bool? proposedOverridingList;
        private RequestResults results;

        public SubsidiaryOverridingValidateRequest()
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

        public List<SubsidiaryRequestModel> Subsidiaries
        {
            get => subsidiaries;
            // Stores the caller's list reference itself, so changes to that list after assignment
            // are visible here.
            set => subsidiaries = value;
        }

        public SubsidiaryRequestModel Subsidiary
        {
            get => subsidiary;
            set => subsidiary = value;
        }

        public bool? ProposedOverridingList
        {
            get => proposedOverridingList;
            set => proposedOverridingList = value;
        }

        public RequestResults Results
        {
            get => results;
            private set => results = value;
        }

        /// <summary>
        /// Nested in each request class, so this RequestResults is a distinct type from the
        /// same-named classes in the other requests, even though their shapes match.
        /// </summary>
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
