/*
 * Carries the inputs of a consolidation request and a slot for its outcome. Each property reads
 * and writes one private field with no checks. The constructor prepares the parts callers can use
 * at once: a Results object that already holds a new ValidationResult, an empty
 * ExistingColumnsSequence list, and MaximumUsedSubsidiaryColumnId set to 10000. Subsidiaries and
 * OverridingSubsidiary stay null until assigned, and the remaining fields keep their type
 * defaults. The nested RequestResults wraps the ValidationResult, so code handling the request can
 * record findings on the same object it received.
 */
namespace Galdalin.TrialBalance.BL.Models.Consolidate
{
    using System.Collections.Generic;

    using Galdalin.TrialBalance.Infrastructure;

    public class ConsolidateRequest
    {
        #region Fields

        private BinderGuid binderGuid;

        private AlternateWorkpaperGuid consolidatedTrialBalanceDocId;

        private long consolidatedTrialBalanceIntId;

        /// <summary>
        /// A short, so NumberOfPriorPeriods is 0 until set and accepts values from -32768 to 32767.
        /// </summary>
        private short noOfpriorPeriods;

        private ConsolidationRoundingOptions roundingTo;

        private ConsolidationLevels consolidationLevel;

        /// <summary>
        /// The constructor does not create this list, so Subsidiaries reads null on a new request.
        /// The setter stores the caller's list reference, so changes made through either reference
        /// show in both.
        /// </summary>
        private List<SubsidiaryRequestModel> subsidiaries;

        /// <summary>
        /// Holds one SubsidiaryRequestModel apart from the Subsidiaries list. Nothing in this class
        /// checks that it is one of that list's entries.
        /// </summary>
        private SubsidiaryRequestModel overridingSubsidiary;

        /// <summary>
        /// Backs the property spelled IsReconsoliate. It is false unless set.
        /// </summary>
        private bool isReconsolidate;

        private RequestResults results;

        private List<ColumnSequence> existingColumnsSequence;

        private short maximumUsedSubsidiaryColumnId;

        #endregion

        #region Constructors
        /// <summary>
        /// Without these assignments, writing to Results.ValidationResult or adding to
        /// ExistingColumnsSequence on a new request would throw a null reference exception.
        /// </summary>
        public ConsolidateRequest()
        {
            this.Results = new RequestResults();
            this.ExistingColumnsSequence = new List<ColumnSequence>();
            // 10000 is the value a request starts with until a caller assigns another. Because the
            // field is a short, any assigned value must stay within 32767.
            this.MaximumUsedSubsidiaryColumnId = 10000;
        }

        #endregion

        #region Properties

        /// <summary>
        ///  Gets or sets BinderGuid
        /// </summary>
        public BinderGuid BinderGuid
        {
            get { return this.binderGuid; }
            set { this.binderGuid = value; }
        }

        /// <summary>
        ///  Gets or sets ConsolidatedTrialBalanceDocId
        /// </summary>
        public AlternateWorkpaperGuid ConsolidatedTrialBalanceDocId
        {
            get { return this.consolidatedTrialBalanceDocId; }
            set { this.consolidatedTrialBalanceDocId = value; }
        }

        /// <summary>
        ///  Gets or sets ConsolidatedTrialBalanceIntId
        /// </summary>
        public long ConsolidatedTrialBalanceIntId
        {
            get { return this.consolidatedTrialBalanceIntId; }
            set { this.consolidatedTrialBalanceIntId = value; }
        }

        /// <summary>
        ///  Gets or sets NumberOfPriorPeriods
        /// </summary>
        public short NumberOfPriorPeriods
        {
            get { return this.noOfpriorPeriods; }
            set { this.noOfpriorPeriods = value; }
        }

        /// <summary>
        ///  Gets or sets RoundingTo
        /// </summary>
        public ConsolidationRoundingOptions RoundingTo
        {
            get { return this.roundingTo; }
            set { this.roundingTo = value; }
        }

        /// <summary>
        ///  Gets or sets ConsolidationLevel
        /// </summary>
        public ConsolidationLevels ConsolidationLevel
        {
            get { return this.consolidationLevel; }
            set { this.consolidationLevel = value; }
        }

        /// <summary>
        ///  Gets or sets Subsidiaries
        /// </summary>
        public List<SubsidiaryRequestModel> Subsidiaries
        {
            get { return this.subsidiaries; }
            set { this.subsidiaries = value; }
        }

        /// <summary>
        ///  Gets or sets OverridingSubsidiary
        /// </summary>
        public SubsidiaryRequestModel OverridingSubsidiary
        {
            get { return this.overridingSubsidiary; }
            set { this.overridingSubsidiary = value; }
        }

        /// <summary>
        ///  Gets or sets IsReconsoliate
        /// </summary>
        public bool IsReconsoliate
        {
            get { return this.isReconsolidate; }
            set { this.isReconsolidate = value; }
        }

        /// <summary>
        ///  Gets or sets Results
        /// </summary>
        public RequestResults Results
        {
            get { return this.results; }
            // This setter is public, so a caller can replace Results or set it to null after
            // construction. Code that reads Results.ValidationResult then depends on what was
            // assigned.
            set { this.results = value; }
        }

        /// <summary>
        ///  Gets or sets ExistingColumnsSequence
        /// </summary>
        public List<ColumnSequence> ExistingColumnsSequence
        {
            get { return this.existingColumnsSequence; }
            set { this.existingColumnsSequence = value; }
        }

        /// <summary>
        ///  Gets or sets MaximumUsedSubsidiaryColumnId
        /// </summary>
        public short MaximumUsedSubsidiaryColumnId
        {
            get { return this.maximumUsedSubsidiaryColumnId; }
            set { this.maximumUsedSubsidiaryColumnId = value; }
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
            /// Creating the ValidationResult here means a RequestResults made with new never starts
            /// with a null ValidationResult.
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
                get { return this.validationResult; }
                set { this.validationResult = value; }
            }
            #endregion

        }

        #endregion
    }
}
