/*
 * Holds one staff title record as plain properties; each setter stores its value unchanged and
 * each getter returns it, with no validation.
 */
using System;
using System.Windows.Forms;

namespace Galdalin.TrialBalance.Data.DataModels.WmAdmin
{
    public class LU_StaffTitle
    {
		/// <summary>
		/// A 16-bit signed field, so identifiers above 32767 cannot be held.
		/// </summary>
		private Int16 _stafftitleid;
		private System.String _accams_acctnum;
		private System.String _name;
        private System.String _description;
        /// <summary>
        /// These nullable fields start as null and may stay null, so readers must check HasValue
        /// before using them as numbers or dates.
        /// </summary>
        private Nullable<Int16> _dbflag;
		private Nullable<DateTime> _lastchangeddate;

        public Int16 stafftitleid
        {
            get { return _stafftitleid; }
			set {_stafftitleid = value;}
        }

        public System.String accams_acctnum
        {
            get { return _accams_acctnum; }
			set {_accams_acctnum = value;}
        }

        public System.String name
        {
            get { return _name; }
			set {_name = value;}
        }

        public System.String description
        {
            get { return _description; }
            set { _description = value; }
        }

        public Nullable<Int16> dbflag
        {
            get { return _dbflag; }
			set {_dbflag = value;}
        }

        public Nullable<DateTime> lastchangeddate
        {
            get { return _lastchangeddate; }
			set {_lastchangeddate = value;}
        }

    }
}
