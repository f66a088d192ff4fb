/*
 * Holds one row of a stored-procedure result read through LINQ to SQL. Each property's Column
 * attribute ties it to a result column and names, in Storage, the private field that the mapper
 * fills directly, so rows are materialized without running the setters. Every column is declared
 * NOT NULL, which is why value types are used without Nullable and strings carry CanBeNull=false.
 * The class only holds these values and has no behaviour of its own.
 */
namespace Galdalin.KnowledgeCoach.DAL {
	
	
	public class USP_KC_Bin_WorkpaperSelByKCBinderGuidResult
	{
		
		private System.Guid _KCWorkpaperGuid;
		
		private System.Guid _KCBinderGuid;
		
		private System.Guid _WorkpaperGuid;
		
		private System.Guid _TitleVersionID;
		
		/// <summary>
		/// SmallInt maps to short, which matches the column's 16-bit range.
		/// </summary>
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
		/// The mapper needs a public parameterless constructor to create each row object before it
		/// fills the fields. Until then every field holds its type's default.
		/// </summary>
		public USP_KC_Bin_WorkpaperSelByKCBinderGuidResult()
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
				// The setter writes only when the new value differs. No change event is raised, so
				// assigning the same value simply leaves the field as it was.
				if ((this._KCWorkpaperGuid != value))
				{
					this._KCWorkpaperGuid = value;
				}
			}
		}
		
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
				// Strings compare by content with !=, so assigning an equal string from elsewhere
				// keeps the reference that is already stored.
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
		/// A one-character NVarChar column is read into a single char rather than a string, so this
		/// property cannot represent an empty or multi-character value.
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
		
		/// <summary>
		/// This uses the same single-char mapping as NotificationDataChangeFlg.
		/// </summary>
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
		/// The three Int settings columns are passed through as raw integers. This class attaches
		/// no meaning or validation to their values.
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
		
		/// <summary>
		/// NVarChar(MAX) puts no length limit on this text, so each row can carry a long string
		/// that is held whole in memory.
		/// </summary>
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
	}
}
