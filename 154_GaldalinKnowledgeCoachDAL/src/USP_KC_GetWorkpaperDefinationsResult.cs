/*
 * Holds one row returned by a stored procedure through LINQ to SQL. Each public property carries a
 * ColumnAttribute whose Storage names a private field, so the mapper can fill that field directly,
 * and callers then read the values through the properties. Setters assign only when the incoming
 * value differs, and they raise no change events.
 */
namespace Galdalin.KnowledgeCoach.DAL
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System;
	using System.Xml;
	using System.Xml.Linq;

	public class USP_KC_GetWorkpaperDefinationsResult
	{

		/// <summary>
		/// Each field name must match the Storage string in its property's attribute below;
		/// renaming one without the other breaks column mapping at runtime.
		/// </summary>
		private System.Guid _WorkpaperDefinitionCID;

		private string _Name;

		private int _SkeletonID;

		private System.Guid _WorkpaperDefinitionCID1;

		private int _WorkpaperBindingType;

		private string _WorkpaperBindingID;

		private System.Xml.Linq.XElement _MetaDataXML;

		private string _ItemXML;

		private string _Reftag;

		/// <summary>
		/// LINQ to SQL needs this parameterless constructor to create an instance before it fills
		/// in the columns.
		/// </summary>
		public USP_KC_GetWorkpaperDefinationsResult()
		{

		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_WorkpaperDefinitionCID", DbType = "UniqueIdentifier NOT NULL")]
		public System.Guid WorkpaperDefinitionCID
		{
			get
			{
				return this._WorkpaperDefinitionCID;
			}
			set
			{
				if ((this._WorkpaperDefinitionCID != value))
				{
					this._WorkpaperDefinitionCID = value;
				}
			}
		}

		/// <summary>
		/// CanBeNull = false tells the mapping that the column is non-nullable, but the setter
		/// still accepts null because string is a reference type.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Name", DbType = "NVarChar(256) NOT NULL", CanBeNull = false)]
		public string Name
		{
			get
			{
				return this._Name;
			}
			set
			{
				if ((this._Name != value))
				{
					this._Name = value;
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_SkeletonID", DbType = "Int NOT NULL")]
		public int SkeletonID
		{
			get
			{
				return this._SkeletonID;
			}
			set
			{
				if ((this._SkeletonID != value))
				{
					this._SkeletonID = value;
				}
			}
		}

		/// <summary>
		/// This is a second GUID column with its own storage field, filled independently of
		/// WorkpaperDefinitionCID.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_WorkpaperDefinitionCID1", DbType = "UniqueIdentifier NOT NULL")]
		public System.Guid WorkpaperDefinitionCID1
		{
			get
			{
				return this._WorkpaperDefinitionCID1;
			}
			set
			{
				if ((this._WorkpaperDefinitionCID1 != value))
				{
					this._WorkpaperDefinitionCID1 = value;
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_WorkpaperBindingType", DbType = "Int NOT NULL")]
		public int WorkpaperBindingType
		{
			get
			{
				return this._WorkpaperBindingType;
			}
			set
			{
				if ((this._WorkpaperBindingType != value))
				{
					this._WorkpaperBindingType = value;
				}
			}
		}
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_WorkpaperBindingID", DbType = "NVarChar(256) NOT NULL", CanBeNull = false)]
		public string WorkpaperBindingID
		{
			get
			{
				return this._WorkpaperBindingID;
			}
			set
			{
				if ((this._WorkpaperBindingID != value))
				{
					this._WorkpaperBindingID = value;
				}
			}
		}
		/// <summary>
		/// XElement does not overload !=, so this setter compares references: a different XElement
		/// with identical content still replaces the field.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_MetaDataXML", DbType = "Xml NOT NULL", CanBeNull = false)]
		public System.Xml.Linq.XElement MetaDataXML
		{
			get
			{
				return this._MetaDataXML;
			}
			set
			{
				if ((this._MetaDataXML != value))
				{
					this._MetaDataXML = value;
				}
			}
		}
		/// <summary>
		/// Unlike MetaDataXML, this column arrives as a raw string, so reading the row does not
		/// parse it as XML.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_ItemXML", DbType = "NVarChar(MAX) NOT NULL", CanBeNull = false)]
		public string ItemXML
		{
			get
			{
				return this._ItemXML;
			}
			set
			{
				if ((this._ItemXML != value))
				{
					this._ItemXML = value;
				}
			}
		}
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Reftag", DbType = "NVarChar(256) NOT NULL", CanBeNull = false)]
		public string Reftag
		{
			get
			{
				return this._Reftag;
			}
			set
			{
				if ((this._Reftag != value))
				{
					this._Reftag = value;
				}
			}
		}
	}

}
