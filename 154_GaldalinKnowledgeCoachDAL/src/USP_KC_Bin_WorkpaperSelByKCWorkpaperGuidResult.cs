/*
 * Holds one row of a stored-procedure result read through LINQ to SQL, with the same columns as
 * USP_KC_Bin_WorkpaperSelByKCBinderGuidResult plus WorkpaperOtherInfo. Each property's Column
 * attribute ties it to a result column and names the private field that the mapper fills directly,
 * so materialization bypasses the setters. Every column is NOT NULL, hence the non-nullable value
 * types and CanBeNull=false on the strings.
 */
namespace Galdalin.KnowledgeCoach.DAL {
	
	
	public class USP_KC_Bin_WorkpaperSelByKCWorkpaperGuidResult
	{
		
		private System.Guid _KCWorkpaperGuid;
		
		private System.Guid _KCBinderGuid;
		
		private System.Guid _WorkpaperGuid;
		
		private System.Guid _TitleVersionID;
		
		private short _AssociationTypeID;
		
		private string _AssociationName;
		
		private string _WorkpaperDefinitionID;
		
		private char _NotificationDataChangeFlg;
		
		private char _WorkpaperState;
		
		private int _RollForwardSettings;
		
		private int _CopyPasteSettings;
		
		private int _UpdateWorkpaperSettings;
		
		private string _WorkpaperReferencesInfo;
		
		/// <summary>
		/// This field is the only member that the binder-keyed result class lacks. It is what
		/// separates the two row shapes.
		/// </summary>
		private string _WorkpaperOtherInfo;
		
		/// <summary>
		/// LINQ to SQL needs this public parameterless constructor to create each row object before
		/// filling it. Until then every field keeps its type's default.
		/// </summary>
		public USP_KC_Bin_WorkpaperSelByKCWorkpaperGuidResult()
		{
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_KCWorkpaperGuid", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid KCWorkpaperGuid
		{
			get
			{
				return this._KCWorkpaperGuid;
			}
			set
			{
				// The value is stored only when it differs from the current one. Nothing else
				// reacts to a change, because the class raises no notification events.
				if ((this._KCWorkpaperGuid != value))
				{
					this._KCWorkpaperGuid = value;
				}
			}
		}
		
		/// <summary>
		/// Each UniqueIdentifier NOT NULL column maps to a non-nullable Guid. A row object built by
		/// hand keeps the default Guid until the property is set.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_KCBinderGuid", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid KCBinderGuid
		{
			get
			{
				return this._KCBinderGuid;
			}
			set
			{
				if ((this._KCBinderGuid != value))
				{
					this._KCBinderGuid = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_WorkpaperGuid", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid WorkpaperGuid
		{
			get
			{
				return this._WorkpaperGuid;
			}
			set
			{
				if ((this._WorkpaperGuid != value))
				{
					this._WorkpaperGuid = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TitleVersionID", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid TitleVersionID
		{
			get
			{
				return this._TitleVersionID;
			}
			set
			{
				if ((this._TitleVersionID != value))
				{
					this._TitleVersionID = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AssociationTypeID", DbType="SmallInt NOT NULL")]
		public short AssociationTypeID
		{
			get
			{
				return this._AssociationTypeID;
			}
			set
			{
				if ((this._AssociationTypeID != value))
				{
					this._AssociationTypeID = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AssociationName", DbType="NVarChar(4000) NOT NULL", CanBeNull=false)]
		public string AssociationName
		{
			get
			{
				return this._AssociationName;
			}
			set
			{
				// String != compares by content, so an equal string from another source leaves the
				// stored reference unchanged.
				if ((this._AssociationName != value))
				{
					this._AssociationName = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_WorkpaperDefinitionID", DbType="NVarChar(256) NOT NULL", CanBeNull=false)]
		public string WorkpaperDefinitionID
		{
			get
			{
				return this._WorkpaperDefinitionID;
			}
			set
			{
				if ((this._WorkpaperDefinitionID != value))
				{
					this._WorkpaperDefinitionID = value;
				}
			}
		}
		
		/// <summary>
		/// A one-character NVarChar column becomes a single char here, so this property cannot
		/// represent an empty or longer value.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_NotificationDataChangeFlg", DbType="NVarChar(1) NOT NULL")]
		public char NotificationDataChangeFlg
		{
			get
			{
				return this._NotificationDataChangeFlg;
			}
			set
			{
				if ((this._NotificationDataChangeFlg != value))
				{
					this._NotificationDataChangeFlg = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_WorkpaperState", DbType="NVarChar(1) NOT NULL")]
		public char WorkpaperState
		{
			get
			{
				return this._WorkpaperState;
			}
			set
			{
				if ((this._WorkpaperState != value))
				{
					this._WorkpaperState = value;
				}
			}
		}
		
		/// <summary>
		/// The settings columns arrive as plain integers. This class applies no interpretation or
		/// range check to them.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_RollForwardSettings", DbType="Int NOT NULL")]
		public int RollForwardSettings
		{
			get
			{
				return this._RollForwardSettings;
			}
			set
			{
				if ((this._RollForwardSettings != value))
				{
					this._RollForwardSettings = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CopyPasteSettings", DbType="Int NOT NULL")]
		public int CopyPasteSettings
		{
			get
			{
				return this._CopyPasteSettings;
			}
			set
			{
				if ((this._CopyPasteSettings != value))
				{
					this._CopyPasteSettings = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_UpdateWorkpaperSettings", DbType="Int NOT NULL")]
		public int UpdateWorkpaperSettings
		{
			get
			{
				return this._UpdateWorkpaperSettings;
			}
			set
			{
				if ((this._UpdateWorkpaperSettings != value))
				{
					this._UpdateWorkpaperSettings = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_WorkpaperReferencesInfo", DbType="NVarChar(MAX) NOT NULL", CanBeNull=false)]
		public string WorkpaperReferencesInfo
		{
			get
			{
				return this._WorkpaperReferencesInfo;
			}
			set
			{
				if ((this._WorkpaperReferencesInfo != value))
				{
					this._WorkpaperReferencesInfo = value;
				}
			}
		}
		
		/// <summary>
		/// Like WorkpaperReferencesInfo, this is NVarChar(MAX), so each row may hold an arbitrarily
		/// long string. CanBeNull=false records that the column is declared NOT NULL.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_WorkpaperOtherInfo", DbType="NVarChar(MAX) NOT NULL", CanBeNull=false)]
		public string WorkpaperOtherInfo
		{
			get
			{
				return this._WorkpaperOtherInfo;
			}
			set
			{
				if ((this._WorkpaperOtherInfo != value))
				{
					this._WorkpaperOtherInfo = value;
				}
			}
		}
	}
}
