/*
 * Carries the settings of one binder type as plain fields behind pass-through properties. The
 * optional columns use nullable types. The period, sequence and flag values are value types that
 * can never be null and take their defaults when unset. No property checks its value or relates it
 * to another, so nothing here keeps the values consistent with each other.
 */
namespace Galdalin.TrialBalance.Data.DataModels.WmAdmin
{
	#region using
	using System;
	#endregion

	public class LU_BinderType
	{
		#region Private members
		private Int16 _bindertypeid;
		private String _description;
		private Nullable<Int16> _dbflag;
		private Nullable<Double> _version;
		private Nullable<DateTime> _lastchangeddate;
		private Int16 _ProductID;
		private Int16 _DCDPeriodStartDateTypeID;
		/// <summary>
		/// Int16 caps the day count at 32767, and the setter also accepts negative values because
		/// it does not check them.
		/// </summary>
		private Int16 _DCDPeriodDays;
		private Int16 _RetentionPeriodStartDateTypeID;
		private Int16 _RetentionPeriodYears;
		private Int16 _Sequence;
		/// <summary>
		/// Defaults to false when never assigned.
		/// </summary>
		private bool _Hidden;
		#endregion

		#region Public members

		public Int16 bindertypeid
		{
			get { return _bindertypeid; }
			set { _bindertypeid = value; }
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
		public Nullable<Double> version
		{
			get { return _version; }
			set { _version = value; }
		}
		public Nullable<DateTime> lastchangeddate
		{
			get { return _lastchangeddate; }
			set { _lastchangeddate = value; }
		}
		public Int16 ProductID
		{
			get { return _ProductID; }
			set { _ProductID = value; }
		}
		public Int16 DCDPeriodStartDateTypeID
		{
			get { return _DCDPeriodStartDateTypeID; }
			set { _DCDPeriodStartDateTypeID = value; }
		}
		public Int16 DCDPeriodDays
		{
			get { return _DCDPeriodDays; }
			set { _DCDPeriodDays = value; }
		}
		public Int16 RetentionPeriodStartDateTypeID
		{
			get { return _RetentionPeriodStartDateTypeID; }
			set { _RetentionPeriodStartDateTypeID = value; }
		}
		public Int16 RetentionPeriodYears
		{
			get { return _RetentionPeriodYears; }
			set { _RetentionPeriodYears = value; }
		}
		public Int16 Sequence
		{
			get { return _Sequence; }
			set { _Sequence = value; }
		}
		public bool Hidden
		{
			get { return _Hidden; }
			set { _Hidden = value; }
		}
		#endregion
	}
}
