/*
 * Holds one phone-type record in read-write properties that store and return their private fields
 * unchanged.
 */
using System;

namespace Galdalin.TrialBalance.Data.DataModels.WmAdmin
{
    public class LU_PhoneType
    {
        private short _phoneTypeId;
        /// <summary>
        /// This is a string, so account numbers keep any leading zeros or letters. Like the other
        /// strings, it is null until set.
        /// </summary>
        private string _accamsAcctNum;
        private string _name;
        private string _description;
        /// <summary>
        /// Nullable, so null here means no value was set, which is distinct from 0. The same holds
        /// for lastchangeddate.
        /// </summary>
        private System.Nullable<short> _dbFlag;
        private System.Nullable<System.DateTime> _lastChangedDate;
        
        public short phonetypeid
        {
            get => this._phoneTypeId;
            set => this._phoneTypeId = value;
        }
        
        public string accams_acctnum
        {
            get => this._accamsAcctNum;
            set => this._accamsAcctNum = value;
        }
        
        public string name
        {
            get => this._name;
            set => this._name = value;
        }
        
        public string description
        {
            get => this._description;
            set => this._description = value;
        }
        
        public System.Nullable<short> dbflag
        {
            get => this._dbFlag;
            set => this._dbFlag = value;
        }
        
        public System.Nullable<System.DateTime> lastchangeddate
        {
            get => this._lastChangedDate;
            set => this._lastChangedDate = value;
        }
    }
}
