/*
 * Holds one rights group record as plain get/set properties, with no validation or logic between a
 * property and its backing field, so whatever value is assigned is read back unchanged.
 */
using System;
using System.Windows.Forms;

namespace Galdalin.TrialBalance.Data.DataModels.WmAdmin
{
    public class LU_RightsGroup
    {
		private Int16 _rightsgroupid;
		private System.String _title;
		/// <summary>
		/// The array is stored and returned by reference, so changes made through the caller's
		/// array or the returned one show up in this record too.
		/// </summary>
		private System.Byte[] _rights;
		private Nullable<Int16> _dbflag;
		private Nullable<DateTime> _lastchangeddate;
        private System.String _description;

        public Int16 RightsGroupid
        {
            get { return _rightsgroupid; }
			set {_rightsgroupid = value;}
        }

        public System.String Title
        {
            get { return _title; }
			set {_title = value;}
        }

        public System.Byte[] Rights
        {
            get { return _rights; }
			set {_rights = value;}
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

        public System.String Description
        {
            get { return _description; }
			set {_description = value;}
        }

    }
}
