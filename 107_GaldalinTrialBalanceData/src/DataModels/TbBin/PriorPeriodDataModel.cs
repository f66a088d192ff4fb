/*
 * Carries one prior-period row tied to a trial balance by a long identifier; each property passes
 * straight through to its private field, and unset strings stay null.
 */
using Galdalin.Common.Classes;
using PostSharp.Patterns.Diagnostics;
using System;

namespace Galdalin.TrialBalance.Data.DataModels.TbBin
{
    public class PriorPeriodDataModel
    {
        private long _trialBalanceIntId;
        /// <summary>
        /// Held as short; a new instance starts at zero until set.
        /// </summary>
        private short _priorPeriodNo;
        private string _name;
        private string _abbreviation;
        private DateTime _lastUpdatedDtTm;

        public long TrialBalanceIntId { get => _trialBalanceIntId; set => _trialBalanceIntId = value; }
        public short PriorPeriodNo { get => _priorPeriodNo; set => _priorPeriodNo = value; }
        public string Name { get => _name; set => _name = value; }
        public string Abbreviation { get => _abbreviation; set => _abbreviation = value; }
        public DateTime LastUpdatedDtTm { get => _lastUpdatedDtTm; set => _lastUpdatedDtTm = value; }
    }
}
