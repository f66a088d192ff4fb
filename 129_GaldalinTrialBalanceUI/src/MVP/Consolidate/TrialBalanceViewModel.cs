/*
 * Carries one trial balance's identifiers and consolidation settings as plain mutable data. Every
 * property reads and writes its own backing field with no checks, events or links between values,
 * so callers may set them in any order.
 */
using System;
using Galdalin.TrialBalance.BL.Models.Consolidate;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.UI.MVP.Consolidate
{
    public class TrialBalanceViewModel
    {
        /// <summary>
        /// Nothing initializes the fields, so the strings read as null until assigned.
        /// </summary>
        string _index;
        string _name;
        TrialBalanceGuid _trialBalanceGuid;
        Guid _subsidiaryDocId;
        WorkpaperGuid _workpaperGuid;
        /// <summary>
        /// The setter keeps any short value as given, including zero or negative counts.
        /// </summary>
        short _numberOfPriorPeriods;
        /// <summary>
        /// Enum fields start at their zero value until a caller assigns one.
        /// </summary>
        ConsolidationLevels _consolidationLevel;
        ConsolidationRoundingOptions _rounding;
        /// <summary>
        /// Both flags read false until set.
        /// </summary>
        bool _isReconsolidate;
        bool _isReadOnly;

        public string Index
        {
            get => _index;
            set => _index = value;
        }
        public string Name
        {
            get => _name;
            set => _name = value;
        }
        public TrialBalanceGuid TrialBalanceGuid
        {
            get => _trialBalanceGuid;
            set => _trialBalanceGuid = value;
        }
        public Guid SubsidiaryDocId
        {
            get => _subsidiaryDocId;
            set => _subsidiaryDocId = value;
        }
        public WorkpaperGuid WorkpaperGuid
        {
            get => _workpaperGuid;
            set => _workpaperGuid = value;
        }
        public short NumberOfPriorPeriods
        {
            get => _numberOfPriorPeriods;
            set => _numberOfPriorPeriods = value;
        }
        public ConsolidationLevels ConsolidationLevel
        {
            get => _consolidationLevel;
            set => _consolidationLevel = value;
        }
        public ConsolidationRoundingOptions Rounding
        {
            get => _rounding;
            set => _rounding = value;
        }
        public bool IsReconsolidate
        {
            get => _isReconsolidate;
            set => _isReconsolidate = value;
        }
        public bool IsReadOnly
        {
            get => _isReadOnly;
            set => _isReadOnly = value;
        }
    }
}
