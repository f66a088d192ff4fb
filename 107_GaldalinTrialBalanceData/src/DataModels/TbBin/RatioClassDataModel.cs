/*
 * Carries one ratio class row that links a trial balance identifier, its own identifier and an
 * account class identifier with display text; properties read and write private fields without
 * checks.
 */
using Galdalin.Common.Classes;
using PostSharp.Patterns.Diagnostics;
using System;

namespace Galdalin.TrialBalance.Data.DataModels.TbBin
{
    public class RatioClassDataModel
    {
        private long _trialBalanceIntId;
        private int _ratioClassIntId;
        private string _abbreviation;
        private string _description;
        private int _accountClassIntId;
        /// <summary>
        /// Defaults to DateTime.MinValue until assigned, since no constructor or initializer sets
        /// it.
        /// </summary>
        private DateTime _lastUpdatedDtTm;

        public long TrialBalanceIntId { get => _trialBalanceIntId; set => _trialBalanceIntId = value; }
        public int RatioClassIntId { get => _ratioClassIntId; set => _ratioClassIntId = value; }
        public string Abbreviation { get => _abbreviation; set => _abbreviation = value; }
        public string Description { get => _description; set => _description = value; }
        public int AccountClassIntId { get => _accountClassIntId; set => _accountClassIntId = value; }
        public DateTime LastUpdatedDtTm { get => _lastUpdatedDtTm; set => _lastUpdatedDtTm = value; }
    }
}
