/*
 * Holds one tab record as a mutable set of values. Each public property reads and writes its own
 * private field directly, with no checks, conversions or links between properties. Callers alone
 * decide what the values mean and keep them consistent. Nothing is computed or loaded here; an
 * instance only carries what is set on it.
 */
using System;

namespace Galdalin.TrialBalance.Data.DataModels.WmBin
{
    public class Tab
    {
        private System.Guid _bid;

        private System.Guid _lfrGuid;

        private System.Guid _tabGuid;

        /// <summary>
        /// This is a plain Guid rather than a nullable one, so it always holds a value. Until it is
        /// set, it is Guid.Empty, like every other Guid field here.
        /// </summary>
        private System.Guid _parentTab;

        private string _name;

        /// <summary>
        /// Kept as a string, so comparing two values compares text, and "10" sorts before "2".
        /// </summary>
        private string _tabIndex;

        /// <summary>
        /// Stored as a double, so exact equality between two versions can fail when they come from
        /// arithmetic rather than direct assignment.
        /// </summary>
        private double _version;

        private short _dbFlag;

        /// <summary>
        /// This has three states: true, false, or null when never assigned. A test such as deleted
        /// == true treats null as not deleted, while deleted != false treats null as deleted.
        /// </summary>
        private System.Nullable<bool> _deleted;

        /// <summary>
        /// These audit values are nullable and stay null until assigned; nothing here fills them
        /// in.
        /// </summary>
        private System.Nullable<System.Guid> _createdBy;

        private System.Nullable<System.DateTime> _createdDt;

        private System.Nullable<System.Guid> _changedBy;

        private System.Nullable<System.DateTime> _lastChangedDate;

        public System.Guid BID
        {
            get
            {
                return this._bid;
            }

            set
            {
                this._bid = value;
            }
        }

        public System.Guid LfrGuid
        {
            get
            {
                return this._lfrGuid;
            }

            set
            {
                this._lfrGuid = value;
            }
        }

        public System.Guid TabGuid
        {
            get
            {
                return this._tabGuid;
            }

            set
            {
                this._tabGuid = value;
            }
        }

        public System.Guid ParentTab
        {
            get
            {
                return this._parentTab;
            }

            set
            {
                this._parentTab = value;
            }
        }

        public string Name
        {
            get
            {
                return this._name;
            }

            set
            {
                this._name = value;
            }
        }

        public string TabIndex
        {
            get
            {
                return this._tabIndex;
            }

            set
            {
                this._tabIndex = value;
            }
        }

        public double Version
        {
            get
            {
                return this._version;
            }

            set
            {
                this._version = value;
            }
        }

        public short DBFlag
        {
            get
            {
                return this._dbFlag;
            }

            set
            {
                this._dbFlag = value;
            }
        }

        public System.Nullable<bool> deleted
        {
            get
            {
                return this._deleted;
            }

            set
            {
                this._deleted = value;
            }
        }

        public System.Nullable<System.Guid> createdby
        {
            get
            {
                return this._createdBy;
            }

            set
            {
                this._createdBy = value;
            }
        }

        public System.Nullable<System.DateTime> createddt
        {
            get
            {
                return this._createdDt;
            }

            set
            {
                this._createdDt = value;
            }
        }

        public System.Nullable<System.Guid> changedby
        {
            get
            {
                return this._changedBy;
            }

            set
            {
                this._changedBy = value;
            }
        }

        public System.Nullable<System.DateTime> lastchangeddate
        {
            get
            {
                return this._lastChangedDate;
            }

            set
            {
                this._lastChangedDate = value;
            }
        }

        /// <summary>
        /// Sets nothing, so each Guid starts as Guid.Empty, each string and nullable value as null,
        /// and Version and DBFlag as zero.
        /// </summary>
        public Tab()
        {
        }
    }
}
