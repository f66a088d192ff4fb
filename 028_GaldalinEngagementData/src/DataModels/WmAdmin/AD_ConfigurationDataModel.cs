/*
 * Holds one record of group settings as mutable values: GroupName, GroupGuid, DomainName,
 * rightsgroupid, dbflag and two timestamps. Each property's getter returns its private field and
 * its setter overwrites it, with no checks or conversion. Instances share nothing and need no call
 * order. A fresh instance reads as Guid.Empty, null strings, zero numbers and DateTime.MinValue
 * until each value is set.
 */
using System;

namespace Galdalin.Engagement.Data.DataModels.WmAdmin
{
    using PostSharp;

    public class AD_ConfigurationDataModel
    {
        private Guid _guid;
        private string _GroupName;
        private Guid _GroupGuid;
        /// <summary>
        /// This is a non-nullable DateTime, so an import time that was never set cannot be told
        /// apart from a stored DateTime.MinValue.
        /// </summary>
        private DateTime _LastImportedDateTime;
        /// <summary>
        /// A short holds -32768 to 32767. An int source needs an explicit cast, and in an unchecked
        /// context (short)40000 wraps to -25536 rather than failing.
        /// </summary>
        private short _rightsgroupid;
        private DateTime _lastchangeddate;
        private int _dbflag;
        private string _DomainName;

        public Guid guid
        {
            get
            {
                return this._guid;
            }
            set
            {
                this._guid = value;
            }
        }
        public string GroupName
        {
            get
            {
                return this._GroupName;
            }
            set
            {
                this._GroupName = value;
            }
        }
        public Guid GroupGuid
        {
            get
            {
                return this._GroupGuid;
            }
            set
            {
                this._GroupGuid = value;
            }
        }
        public DateTime LastImportedDateTime
        {
            get
            {
                return this._LastImportedDateTime;
            }
            set
            {
                this._LastImportedDateTime = value;
            }
        }
        public short rightsgroupid
        {
            get
            {
                return this._rightsgroupid;
            }
            set
            {
                this._rightsgroupid = value;
            }
        }
        public DateTime lastchangeddate
        {
            get
            {
                return this._lastchangeddate;
            }
            set
            {
                this._lastchangeddate = value;
            }
        }
        public int dbflag
        {
            get
            {
                return this._dbflag;
            }
            set
            {
                this._dbflag = value;
            }
        }
        public string DomainName
        {
            get
            {
                return this._DomainName;
            }
            set
            {
                this._DomainName = value;
            }
        }
    }
}
