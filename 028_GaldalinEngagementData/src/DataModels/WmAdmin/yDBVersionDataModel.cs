/*
 * Carries one database version record as settable properties that store and return each value
 * unchanged, with no checks.
 */
using System;
using Galdalin.Engagement.Infrastructure;


namespace Galdalin.Engagement.Data.DataModels.WmAdmin
{
	/// <summary>
	/// This is a definition for a Data Model. These data structure mimic database schema.
	/// </summary>
	public class yDBVersionDataModel
	{
		/// <summary>
		/// VersionID is a plain int here, so an unset value reads as 0 rather than null.
		/// </summary>
		private int _versionID;
		private string _versionName;
		/// <summary>
		/// Both dates are nullable, so an absent start or end stays null; nothing checks their
		/// order.
		/// </summary>
		private DateTime? _dtStart;
		/// <summary>
		/// DBName starts as null until assigned and is never validated.
		/// </summary>
		private string _dBName;
		private DateTime? _dtEnd;
		private string _description;

		public int VersionID
		{
			get
			{
				return _versionID;
			}
			set
			{
				_versionID = value;
			}
		}
		public string VersionName
		{
			get
			{
				return _versionName;
			}
			set
			{
				_versionName = value;
			}
		}
		public DateTime? DtStart
		{
			get
			{
				return _dtStart;
			}
			set
			{
				_dtStart = value;
			}
		}
		public string DBName
		{
			get
			{
				return _dBName;
			}
			set
			{
				_dBName = value;
			}
		}
		public DateTime? DtEnd
		{
			get
			{
				return _dtEnd;
			}
			set
			{
				_dtEnd = value;
			}
		}
		public string Description
		{
			get
			{
				return _description;
			}
			set
			{
				_description = value;
			}
		}
	}
}
