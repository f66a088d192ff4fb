/*
 * Carries a proposed subsidiary abbreviation for validation. It holds the binder, the consolidated
 * document's Guid, the full subsidiary list, the single subsidiary being checked, and a Results
 * slot for the outcome. Each property reads and writes one private field with no checks. The
 * constructor creates Results, which in turn creates a ValidationResult, so callers can record
 * findings at once. Only the constructor assigns Results, so every request keeps that one instance
 * for its whole life.
 */
namespace Galdalin.TrialBalance.BL.Models.Consolidate
{
    using System;
    using System.Collections.Generic;

    using Galdalin.TrialBalance.Infrastructure;

    public class SubsidiaryAbbreviationValidateRequest
    {
        #region Fields

        private BinderGuid binderGuid;

        /// <summary>
        /// A plain Guid rather than a wrapper type. It keeps default(Guid) until assigned.
        /// </summary>
        private Guid consolidatedDocId;

        /// <summary>
        /// Not created by the constructor, so Subsidiaries reads null until a list is assigned. The
        /// setter keeps the caller's reference rather than a copy.
        /// </summary>
        private List<SubsidiaryRequestModel> subsidiaries;

        private SubsidiaryRequestModel subsidiary;

        /// <summary>
        /// Stored exactly as given. This class does no trimming or checking, so null or empty text
        /// passes through unchanged.
        /// </summary>
        private string proposedAbbreviation;

        private RequestResults results;

        #endregion

        #region Constructors
        public SubsidiaryAbbreviationValidateRequest()
        {
            // This is the only place Results is assigned, because its setter is private.
            this.Results = new RequestResults();
        }
        #endregion

        #region Properties

        /// <summary>
        ///  Gets or sets BinderGuid
        /// </summary>
        public BinderGuid BinderGuid
        {
            get
            {
                return this.binderGuid;
            }

            set
            {
                this.binderGuid = value;
            }
        }

        /// <summary>
        ///  Gets or sets ConsolidatedDocId
        /// </summary>
        public Guid ConsolidatedDocId
        {
            get
            {
                return this.consolidatedDocId;
            }

            set
            {
                this.consolidatedDocId = value;
            }
        }

        /// <summary>
        ///  Gets or sets Subsidiaries
        /// </summary>
        public List<SubsidiaryRequestModel> Subsidiaries
        {
            get
            {
                return this.subsidiaries;
            }

            set
            {
                this.subsidiaries = value;
            }
        }

        /// <summary>
        ///  Gets or sets Subsidiary
        /// </summary>
        public SubsidiaryRequestModel Subsidiary
        {
            get
            {
                return this.subsidiary;
            }

            set
            {
                this.subsidiary = value;
            }
        }

        /// <summary>
        ///  Gets or sets ProposedAbbreviation
        /// </summary>
        public string ProposedAbbreviation
        {
            get
            {
                return this.proposedAbbreviation;
            }

            set
            {
                this.proposedAbbreviation = value;
            }
        }

        /// <summary>
        ///  Gets Results
        /// </summary>
        public RequestResults Results
        {
            get
            {
                return this.results;
            }

            // Private, so outside code can read Results and change what it holds but cannot
            // replace or null it.
            private set
            {
                this.results = value;
            }
        }

        #endregion

        #region Public Classes
        /// <summary>
        ///  The results of the Request Are here.
        /// </summary>
        public class RequestResults
        {
            private ValidationResult validationResult;

            #region Constructors
            /// <summary>
            /// Ensures ValidationResult is present as soon as RequestResults exists.
            /// </summary>
            public RequestResults()
            {
                this.ValidationResult = new ValidationResult();
            }
            #endregion

            #region Properties

            /// <summary>
            ///  Gets or sets ValidationResult
            /// </summary>
            public ValidationResult ValidationResult
            {
                get
                {
                    return this.validationResult;
                }

                // Unlike Results above it, this setter is public, so a caller can replace the
                // ValidationResult or set it to null.
                set
                {
                    this.validationResult = value;
                }
            }
            #endregion

        }

        #endregion
    }
}
