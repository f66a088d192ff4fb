/*
 * Links a license to a staff member and a license type by GUIDs, exposing each field through a
 * get/set property that stores values unchanged.
 */
namespace Galdalin.TrialBalance.Data.DataModels.WmAdmin
{
	#region using
	using System;
	#endregion

	public class License
	{
		#region Private members
		private Guid _licenseguid;
		private Guid _staffguid;
		private Guid _licensetypeid;
		private Nullable<Int16> _dbflag;
		/// <summary>
		/// Both dbflag and this date are nullable and stay null until set, unlike the three GUIDs,
		/// which can never be null.
		/// </summary>
		private Nullable<DateTime> _lastchangeddate;
		#endregion

		#region Public members

		public Guid licenseguid
		{
			get { return _licenseguid; }
			set { _licenseguid = value; }
		}
		public Guid staffguid
		{
			get { return _staffguid; }
			set { _staffguid = value; }
		}
		public Guid licensetypeid
		{
			get { return _licensetypeid; }
			set { _licensetypeid = value; }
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
