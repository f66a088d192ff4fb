/*
 * Holds one workpaper content object record as plain get and set properties, with no validation or
 * other logic, so each read returns the last value assigned or the field's default if none was.
 */
using System;
using Galdalin.Engagement.Infrastructure;


namespace Galdalin.Engagement.Data.DataModels.KCBin
{
	/// <summary>
	/// This is a definition for a Data Model. These data structure mimic database schema.
	/// </summary>
	public class KCBinderData_WorkpaperContentObjectDataModel
	{
		private Guid _kCWorkpaperGuid;
		private int _contentTypeIntID;
		/// <summary>
		/// The string fields start as null until assigned; nothing rejects null or empty text.
		/// </summary>
		private string _containerCharID;
		private string _contentObjectName;
		/// <summary>
		/// The parent and preceding objects are kept as names, not references, so nothing here
		/// checks that a named object exists.
		/// </summary>
		private string _parentContentObjectName;
		private string _preceedingContentObjectName;
		/// <summary>
		/// Being a non-nullable DateTime, an unset timestamp reads as DateTime.MinValue, never
		/// null.
		/// </summary>
		private DateTime _lastUpdatedDtTm;

		public Guid KCWorkpaperGuid
		{
			get
			{
				return _kCWorkpaperGuid;
			}
			set
			{
				_kCWorkpaperGuid = value;
			}
		}
		public int ContentTypeIntID
		{
			get
			{
				return _contentTypeIntID;
			}
			set
			{
				_contentTypeIntID = value;
			}
		}
		public string ContainerCharID
		{
			get
			{
				return _containerCharID;
			}
			set
			{
				_containerCharID = value;
			}
		}
		public string ContentObjectName
		{
			get
			{
				return _contentObjectName;
			}
			set
			{
				_contentObjectName = value;
			}
		}
		public string ParentContentObjectName
		{
			get
			{
				return _parentContentObjectName;
			}
			set
			{
				_parentContentObjectName = value;
			}
		}
		public string PreceedingContentObjectName
		{
			get
			{
				return _preceedingContentObjectName;
			}
			set
			{
				_preceedingContentObjectName = value;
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
