/*
 * Holds one tip record as a plain property bag. Every property returns its private field unchanged
 * and assigns any value it is given, with no checks and nothing else run on get or set.
 */
using System;
namespace Galdalin.TrialBalance.Data.DataModels.WmAdmin {
    public class TipOfTheDay {
        #region Properties
        private int _TipID;
        public int   tipid {
            get { return _TipID; }
            set { _TipID = value;} 
        }
        private string _Subject;
        public string subject {
            get { return _Subject; }
            set { _Subject = value;} 
        }
        private string _Body;
        public string body {
            get { return _Body; }
            set { _Body = value;} 
        }
        /// <summary>
        /// From here on every member is a Nullable type, so each reads null until it is set. This
        /// lets callers tell an absent value from zero, false or a default date.
        /// </summary>
        private Nullable<short> _Type;
        public  Nullable<short>  type {
            get { return _Type; }
            set { _Type = value;} 
        }
        private Nullable<System.Guid> _CreatedBy;
        public Nullable<System.Guid> createdby
        {
            get { return _CreatedBy; }
            set { _CreatedBy = value; } 
        }
        private Nullable<System.DateTime> _CreatedDate;
        public Nullable<System.DateTime> createddate
        {
            get { return _CreatedDate; }
            set { _CreatedDate = value; } 
        }
        private Nullable<System.DateTime> _LastChangedDate;
        public Nullable<System.DateTime> lastchangeddate
        {
            get { return _LastChangedDate; }
            set { _LastChangedDate = value; } 
        }
        /// <summary>
        /// lasttip has three states: true, false and null. A test such as lasttip == true treats
        /// null the same as false.
        /// </summary>
        private Nullable<bool> _LastTip;
        public Nullable<bool> lasttip
        {
            get { return _LastTip; }
            set { _LastTip = value; } 
        }
        /// <summary>
        /// dbflag here is Nullable&lt;short&gt;, while Team.dbflag is a plain short. Copying this
        /// value into a Team needs a cast or a fallback for null.
        /// </summary>
        private Nullable<short> _dbFlag;
        public Nullable<short> dbflag
        {
            get { return _dbFlag; }
            set { _dbFlag = value; } 
        }
        #endregion
    }
}
