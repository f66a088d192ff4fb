/*
 * Holds a system binder status entry as plain properties that store and return values unchanged,
 * including a 16-bit sequence value.
 */
using System;
using System.Windows.Forms;

namespace Galdalin.TrialBalance.Data.DataModels.WmAdmin
{
    public class LU_SystemBinderStatus
    {
		private Int16 _statusid;
		private System.String _name;
		/// <summary>
		/// Unlike the nullable fields in the other models, these are value types, so an unset
		/// record reads DateTime.MinValue and 0 rather than null.
		/// </summary>
		private DateTime _lastchangeddate;
		private int _dbflag;
		private Int16 _sequence;

        public Int16 StatusID
        {
            get { return _statusid; }
			set {_statusid = value;}
        }

        public System.String Name
        {
            get { return _name; }
			set {_name = value;}
        }

        public DateTime lastchangeddate
        {
            get { return _lastchangeddate; }
			set {_lastchangeddate = value;}
        }

        public int dbflag
        {
            get { return _dbflag; }
			set {_dbflag = value;}
        }

        public Int16 sequence
        {
            get { return _sequence; }
			set {_sequence = value;}
        }

    }
}
