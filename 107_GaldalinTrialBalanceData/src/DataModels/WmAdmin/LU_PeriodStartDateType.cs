/*
 * Carries one period-start-date type record as read-write properties backed by private fields,
 * with no validation or other logic.
 */
using System;

namespace Galdalin.TrialBalance.Data.DataModels.WmAdmin
{
    public class LU_PeriodStartDateType
    {
        private short _periodStartDateTypeId;
        private string _description;
        private bool _useInDcdPeriod;
        private bool _useInRetentionPeriod;
        /// <summary>
        /// Unlike the nullable short dbflag in the other classes here, this is a non-nullable int,
        /// so values moved between them need a conversion.
        /// </summary>
        private int _dbFlag;
        /// <summary>
        /// This field is non-nullable, so a new object reads DateTime.MinValue here until a value
        /// is assigned.
        /// </summary>
        private System.DateTime _lastChangedDate;
        
        public short PeriodStartDateTypeID
        {
            get => this._periodStartDateTypeId;
            set => this._periodStartDateTypeId = value;
        }
        
        public string Description
        {
            get => this._description;
            set => this._description = value;
        }
        
        public bool UseInDCDPeriod
        {
            get => this._useInDcdPeriod;
            set => this._useInDcdPeriod = value;
        }
        
        public bool UseInRetentionPeriod
        {
            get => this._useInRetentionPeriod;
            set => this._useInRetentionPeriod = value;
        }
        
        public int dbflag
        {
            get => this._dbFlag;
            set => this._dbFlag = value;
        }
        
        public System.DateTime LastChangedDate
        {
            get => this._lastChangedDate;
            set => this._lastChangedDate = value;
        }
    }
}
