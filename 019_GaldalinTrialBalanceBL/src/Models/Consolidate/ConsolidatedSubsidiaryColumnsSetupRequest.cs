/*
 * Gathers everything needed to set up subsidiary columns for a consolidated document in one
 * mutable object: which binder and document to use, which subsidiaries to include, and the
 * consolidation options to apply. Every member is a plain get/set pair with no checks. The
 * constructor gives Subsidiaries an empty list, so callers can add to it straight away, though the
 * setter can still replace it with null.
 */
using System.Collections.Generic;

namespace Galdalin.TrialBalance.BL.Models.Consolidate
{
    using Infrastructure;

    public class ConsolidatedSubsidiaryColumnsSetupRequest
    {
        #region Private Feilds

        private BinderGuid _binderGuid;
        private AlternateWorkpaperGuid _consolidatedDocId;
        /// <summary>
        /// Starts as null here, but the constructor replaces it with an empty list before any
        /// caller can read it.
        /// </summary>
        private List<SubsidiaryRequestModel> _subsidiaries = null;
        private bool _isReconsolidate;
        private ConsolidationLevels _consolidationLevel;
        /// <summary>
        /// Stored as a short, so the prior period count can be at most 32767 and can be negative if
        /// a caller sets it that way.
        /// </summary>
        private short _numberOfPriorPeriods;
        private ConsolidationRoundingOptions _consolidationRoundToNearestDigit;
        private short _maximumUsedSubsidiaryColumnId;

        #endregion

        #region Public Properties

        public BinderGuid BinderGuid
        {
            get { return _binderGuid; }
            set { _binderGuid = value; }
        }

        public AlternateWorkpaperGuid ConsolidatedDocId
        {
            get { return _consolidatedDocId; }
            set { _consolidatedDocId = value; }
        }

        public List<SubsidiaryRequestModel> Subsidiaries
        {
            get { return _subsidiaries; }
            set { _subsidiaries = value; }
        }

        /// <summary>
        /// A bool field, so it reads false unless a caller sets it.
        /// </summary>
        public bool IsReconsolidate
        {
            get { return _isReconsolidate; }
            set { _isReconsolidate = value; }
        }

        public ConsolidationLevels ConsolidationLevel
        {
            get { return _consolidationLevel; }
            set { _consolidationLevel = value; }
        }

        public short NumberOfPriorPeriods
        {
            get { return _numberOfPriorPeriods; }
            set { _numberOfPriorPeriods = value; }
        }

        public ConsolidationRoundingOptions RoundToNearestDigit
        {
            get { return _consolidationRoundToNearestDigit; }
            set { _consolidationRoundToNearestDigit = value; }
        }

        public short MaximumUsedSubsidiaryColumnId
        {
            get { return _maximumUsedSubsidiaryColumnId; }
            set { _maximumUsedSubsidiaryColumnId = value; }
        }

        #endregion

        public ConsolidatedSubsidiaryColumnsSetupRequest()
        {
            // Assigns through the property setter, so a newly built request never has a null
            // Subsidiaries list.
            Subsidiaries = new List<SubsidiaryRequestModel>();
        }
    }
}
