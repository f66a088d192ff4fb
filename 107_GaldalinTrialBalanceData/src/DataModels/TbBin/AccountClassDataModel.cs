/*
 * Holds one account class row as a mutable data model: each value sits in a private field behind a
 * plain get/set property, with no validation, defaulting or change tracking, so whatever a caller
 * assigns is stored unchanged.
 */
using System;

namespace Galdalin.TrialBalance.Data.DataModels.TbBin
{
    public class AccountClassDataModel
    {
        private long _trialBalanceId;  

        public long TrialBalanceId
        {
            get => _trialBalanceId;
            set => _trialBalanceId = value;
        }

        private int _accountClassIntId;  

        public int AccountClassIntId
        {
            get => _accountClassIntId;
            set => _accountClassIntId = value;
        }

        /// <summary>
        /// Nullable, unlike the other numeric keys here, so an account class can carry no account
        /// type; its short type matches AccountTypeDataModel.AccountTypeIntId.
        /// </summary>
        private short? _accountTypeIntId;  

        public short? AccountTypeIntId
        {
            get => _accountTypeIntId;
            set => _accountTypeIntId = value;
        }

        private string _abbreviation;  

        public string Abbreviation
        {
            get => _abbreviation;
            set => _abbreviation = value;
        }

        private string _description;

        public string Description
        {
            get => _description;
            set => _description = value;
        }

        private short _sequence;

        public short Sequence
        {
            get => _sequence;
            set => _sequence = value;
        }

        /// <summary>
        /// DateTime is a value type, so an instance never assigned here reads as DateTime.MinValue
        /// rather than null.
        /// </summary>
        private DateTime _lastUpdatedDtTm; 

        public DateTime LastUpdatedDtTm
        {
            get => _lastUpdatedDtTm;
            set => _lastUpdatedDtTm = value;
        }
    }
}
