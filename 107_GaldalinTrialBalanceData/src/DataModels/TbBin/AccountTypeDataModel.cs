/*
 * Holds one account type row as a mutable data model, each value in a private field behind an
 * unchecked get/set property.
 */
using System;

namespace Galdalin.TrialBalance.Data.DataModels.TbBin
{
    public class AccountTypeDataModel
    {
        /// <summary>
        /// Named TrialBalanceIntId here but TrialBalanceId in AccountClassDataModel, so code
        /// mapping both models must use each name as it stands.
        /// </summary>
        private long _trialBalanceIntId; 
       
        public long TrialBalanceIntId
        {
            get => _trialBalanceIntId;
            set => _trialBalanceIntId = value;
        }

        private short _accountTypeIntId; 
       
        public short AccountTypeIntId
        {
            get => _accountTypeIntId;
            set => _accountTypeIntId = value;
        }

        private string _name;   
      
        public string Name
        {
            get => _name;
            set => _name = value;
        }

        private string _description; 
        
        public string Description
        {
            get => _description;
            set => _description = value;
        }

        private DateTime _lastUpdatedDtTm;   

        public DateTime LastUpdatedDtTm
        {
            get => _lastUpdatedDtTm;
            set => _lastUpdatedDtTm= value;
        }
    }
}
