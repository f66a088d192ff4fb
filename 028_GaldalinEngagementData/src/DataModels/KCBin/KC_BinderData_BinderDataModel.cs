using System;
using Galdalin.Engagement.Infrastructure;


namespace Galdalin.Engagement.Data.DataModels.KCBin
{
	/// <summary>
	/// This is a definition for a Data Model. These data structure mimic database schema.
	/// </summary>
	public class KC_BinderData_BinderDataModel
	{
		/// <summary>
		/// Both Guid fields default to Guid.Empty and the DateTime to DateTime.MinValue, so an
		/// unset record still carries values that look valid.
		/// </summary>
		private Guid _kCBinderGuid;
		private Guid _primaryTitleVersionId;
		private DateTime _lastUpdatedDtTm;

		public Guid KCBinderGuid
		{
			get
			{
				return _kCBinderGuid;
			}
			set
			{
				_kCBinderGuid = value;
			}
		}
		public Guid PrimaryTitleVersionId
		{
			get
			{
				return _primaryTitleVersionId;
			}
			set
			{
				_primaryTitleVersionId = value;
			}
		}
		public DateTime LastUpdatedDtTm
		{
			get
			{
				return _lastUpdatedDtTm;
			}
			set
			{
				_lastUpdatedDtTm = value;
			}
		}
	}
}
