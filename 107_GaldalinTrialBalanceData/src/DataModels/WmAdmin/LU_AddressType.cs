/*
 * Holds one record of an address type as plain fields. Each field is exposed by a get/set property
 * that stores and returns the value unchanged, with no checks or side effects.
 */
namespace Galdalin.TrialBalance.Data.DataModels.WmAdmin
{
    #region using
    using System;
    #endregion

    public class LU_AddressType
	{
		#region Private members
		private Int16 _addresstypeid;
		private String _accams_acctnum;
		private String _name;
		private String _description;
		/// <summary>
		/// Stays null until it is set, so readers must allow for a missing value; the non-nullable
		/// addresstypeid instead starts at 0.
		/// </summary>
		private Nullable<Int16> _dbflag;
		private Nullable<DateTime> _lastchangeddate;
		#endregion

		#region Public members
		public Int16 addresstypeid
		{
			get { return _addresstypeid; }
			set { _addresstypeid = value; }
		}
		public String accams_acctnum
		{
			get { return _accams_acctnum; }
			set { _accams_acctnum = value; }
		}
		public String name
		{
			get { return _name; }
			set { _name = value; }
		}
		public String description
		{
			get { return _description; }
			set { _description = value; }
		}
		public Nullable<Int16> dbflag
		{
			get { return _dbflag; }
			set { _dbflag = value; }
		}
		public Nullable<DateTime> lastchangeddate
		{
			get { return _lastchangeddate; }
			set { _lastchangeddate = value; }
		}
		#endregion
	}
}
