/*
 * Carries one application version record as settable properties that store and return each value
 * unchanged, with no checks.
 */
using System;
using Galdalin.Engagement.Infrastructure;


namespace Galdalin.Engagement.Data.DataModels.WmAdmin
{
	/// <summary>
	/// This is a definition for a Data Model. These data structure mimic database schema.
	/// </summary>
	public class yDBAppVersionDataModel
	{
		private string _appName;
		private string _appVersion;
		/// <summary>
		/// Nullable dates let a missing start or end stay null rather than DateTime.MinValue;
		/// nothing requires the start to come before the end.
		/// </summary>
		private DateTime? _dtStart;
		private DateTime? _dtEnd;
		private string _descrption;
		/// <summary>
		/// VersionID is nullable here, so a record can have no version number and an unset one
		/// reads as null.
		/// </summary>
		private int? _versionID;

		public string AppName
		{
			get
			{
				return _appName;
			}
			set
			{
				_appName = value;
			}
		}
		public string AppVersion
		{
			get
			{
				return _appVersion;
			}
			set
			{
				_appVersion = value;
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
		public string Descrption
		{
			get
			{
				return _descrption;
			}
			set
			{
				_descrption = value;
			}
		}
		public int? VersionID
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
	}
}
