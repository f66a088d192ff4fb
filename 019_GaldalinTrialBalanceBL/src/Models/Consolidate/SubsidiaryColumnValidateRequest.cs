/*
 * Holds the inputs for validating a proposed subsidiary column id: the binder, the consolidated
 * document, the subsidiary list, the one subsidiary being checked and the proposed id, plus a
 * Results holder for the outcome. The constructor creates Results, which in turn creates its
 * ValidationResult, so both exist before any caller uses them. Properties only read and write
 * their fields and do no checking.
 */
using System.Collections.Generic;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.BL.Models.Consolidate
{
    public class SubsidiaryColumnValidateRequest
    {
        private BinderGuid binderGuid;
        private AlternateWorkpaperGuid consolidatedDocId;
        private List<SubsidiaryRequestModel> subsidiaries;
        private SubsidiaryRequestModel subsidiary;
        /// <summary>
        /// Nullable, so a request can be built with no proposed id at all; nothing here rejects
        /// null.
        /// </summary>
        private short? proposedSubsidiaryColumnId;
        private RequestResults results;

        public SubsidiaryColumnValidateRequest()
        {
            Results = new RequestResults();
        }

        public BinderGuid BinderGuid
        {
            get => binderGuid;
            set => binderGuid = value;
        }

        public AlternateWorkpaperGuid ConsolidatedDocId
        {
            get => consolidatedDocId;
            set => consolidatedDocId = value;
        }

        public List<SubsidiaryRequestModel> Subsidiaries
        {
            get => subsidiaries;
            // Stores the caller's list reference itself, so later changes to that list show
            // through here.
            set => subsidiaries = value;
        }

        public SubsidiaryRequestModel Subsidiary
        {
            get => subsidiary;
            set => subsidiary = value;
        }

        public short? ProposedSubsidiaryColumnId
        {
            get => proposedSubsidiaryColumnId;
            set => proposedSubsidiaryColumnId = value;
        }

        public RequestResults Results
        {
            get => results;
            // The setter is public, so the holder built in the constructor can be replaced, even
            // with null.
            set => results = value;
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
