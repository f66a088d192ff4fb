using System;
using PostSharp.Patterns.Diagnostics;
namespace Galdalin.TrialBalance.Data.DataModels.TbAdmin
{
    /// <summary>
    /// Data model for TrialBalanceLastUpdate table
    /// </summary>
    public class TrialBalanceLastUpdateDataModel
    {
        /// <summary>
        /// TrialBalanceIntId
        /// </summary>
        [Log(AttributeExclude = true)] private long _trialBalanceIntId;
        /// <summary>
        /// TableIntId
        /// </summary>
        [Log(AttributeExclude = true)] private short _tableIntId;
        /// <summary>
        /// TableName
        /// </summary>
        [Log(AttributeExclude = true)] private string _tableName;
        /// <summary>
        /// SQLProcessIntId
        /// </summary>
        [Log(AttributeExclude = true)] private int _sQLProcessIntId;
        /// <summary>
        /// LastUpdatedDtTm
        /// </summary>
        [Log(AttributeExclude = true)] private DateTime _lastUpdatedDtTm;
        /// <summary>
        /// TrialBalanceIntId
        /// </summary>
        public long TrialBalanceIntId
        {
            // Typed long here, matching TrialBalanceIntId on TrialBalanceDataModel; narrowing it
            // to int would cut off large identifiers.
            get { return _trialBalanceIntId; }
            set { _trialBalanceIntId = value; }
        }
        /// <summary>
        /// TableIntId
        /// </summary>
        public short TableIntId
        {
            // TableIntId is a short, so values run only from -32768 to 32767; anything wider will
            // not fit.
            get { return _tableIntId; }
            set { _tableIntId = value; }
        }
        /// <summary>
        /// TableName
        /// </summary>
        public string TableName
        {
            get { return _tableName; }
            set { _tableName = value; }
        }
        /// <summary>
        /// SQLProcessIntId
        /// </summary>
        public int SQLProcessIntId
        {
            // An unset SQLProcessIntId reads as zero, with no separate "none" value.
            get { return _sQLProcessIntId; }
            set { _sQLProcessIntId = value; }
        }
        /// <summary>
        /// LastUpdatedDtTm
        /// </summary>
        public DateTime LastUpdatedDtTm
        {
            // DateTime is a value type, so an unset field reads as DateTime.MinValue rather than
            // null; the setter keeps the Kind it is given.
            get { return _lastUpdatedDtTm; }
            set { _lastUpdatedDtTm = value; }
        }
    }
}
