namespace Galdalin.KnowledgeCoach.DAL
{
	public partial class USP_KC_GetShortWorkpaperDefinationsResult
	{
		
		private System.Guid _WorkpaperDefinitionCID;
		
		private string _Name;
		
		private int _SkeletonID;
		
		private int _WorkpaperBindingType;
		
		private string _WorkpaperBindingID;
		
		private System.Xml.Linq.XElement _MetaDataXML;
		
		private string _ItemXML;
		
		private string _Reftag;
		
		private int _skeletonID1;
		
		private int _renderType;
		
		public USP_KC_GetShortWorkpaperDefinationsResult()
		{
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_WorkpaperDefinitionCID", DbType="UniqueIdentifier NOT NULL")]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Name", DbType="NVarChar(256) NOT NULL", CanBeNull=false)]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SkeletonID", DbType="Int NOT NULL")]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_WorkpaperBindingType", DbType="Int NOT NULL")]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_WorkpaperBindingID", DbType="NVarChar(256) NOT NULL", CanBeNull=false)]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MetaDataXML", DbType="Xml NOT NULL", CanBeNull=false)]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ItemXML", DbType="NVarChar(MAX) NOT NULL", CanBeNull=false)]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Reftag", DbType="NVarChar(256) NOT NULL", CanBeNull=false)]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_skeletonID1", DbType="Int NOT NULL")]
		public int skeletonID1
		{
			get
			{
				return this._skeletonID1;
			}
			set
			{
				if ((this._skeletonID1 != value))
				{
					this._skeletonID1 = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_renderType", DbType="Int NOT NULL")]
		public int renderType
		{
			get
			{
				return this._renderType;
			}
			set
			{
				if ((this._renderType != value))
				{
					this._renderType = value;
				}
			}
		}
	}
	
	public partial class USP_KC_GetShortWorkpaperDefinationResult
	{
		
		private System.Guid _WorkpaperDefinitionCID;
		
		private string _Name;
		
		private int _SkeletonID;
		
		private int _WorkpaperBindingType;
		
		private string _WorkpaperBindingID;
		
		private System.Xml.Linq.XElement _MetaDataXML;
		
		private string _ItemXML;
		
		private string _Reftag;
		
		private int _skeletonID1;
		
		private int _renderType;
		
		public USP_KC_GetShortWorkpaperDefinationResult()
		{
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_WorkpaperDefinitionCID", DbType="UniqueIdentifier NOT NULL")]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Name", DbType="NVarChar(256) NOT NULL", CanBeNull=false)]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SkeletonID", DbType="Int NOT NULL")]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_WorkpaperBindingType", DbType="Int NOT NULL")]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_WorkpaperBindingID", DbType="NVarChar(256) NOT NULL", CanBeNull=false)]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MetaDataXML", DbType="Xml NOT NULL", CanBeNull=false)]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ItemXML", DbType="NVarChar(MAX) NOT NULL", CanBeNull=false)]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Reftag", DbType="NVarChar(256) NOT NULL", CanBeNull=false)]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_skeletonID1", DbType="Int NOT NULL")]
		public int skeletonID1
		{
			get
			{
				return this._skeletonID1;
			}
			set
			{
				if ((this._skeletonID1 != value))
				{
					this._skeletonID1 = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_renderType", DbType="Int NOT NULL")]
		public int renderType
		{
			get
			{
				return this._renderType;
			}
			set
			{
				if ((this._renderType != value))
				{
					this._renderType = value;
				}
			}
		}
	}
	
	public partial class USP_KC_GetLatestTitleVersionIDResult
	{
		
		private System.Guid _TitleVersionID;
		
		private int _TitleID;
		
		private string _Name;
		
		private string _Version;
		
		private short _Year;
		
		private short _Status;
		
		private System.DateTime _DateApproved;
		
		private System.DateTime _MELRILIXReleaseDate;
		
		private System.Guid _ApprovedBy;
		
		private System.DateTime _DateReleasedToStaff;
		
		private System.Guid _ReleasedToStaffBy;
		
		private string _ItemXML;
		
		private System.DateTime _DateCreated;
		
		private System.Guid _CreatedBy;
		
		private System.DateTime _DateModified;
		
		private System.Guid _ModifiedBy;
		
		public USP_KC_GetLatestTitleVersionIDResult()
		{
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TitleID", DbType="Int NOT NULL")]
		public int TitleID
		{
			get
			{
				return this._TitleID;
			}
			set
			{
				if ((this._TitleID != value))
				{
					this._TitleID = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Name", DbType="NVarChar(128) NOT NULL", CanBeNull=false)]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Version", DbType="NVarChar(64) NOT NULL", CanBeNull=false)]
		public string Version
		{
			get
			{
				return this._Version;
			}
			set
			{
				if ((this._Version != value))
				{
					this._Version = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Year", DbType="SmallInt NOT NULL")]
		public short Year
		{
			get
			{
				return this._Year;
			}
			set
			{
				if ((this._Year != value))
				{
					this._Year = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Status", DbType="SmallInt NOT NULL")]
		public short Status
		{
			get
			{
				return this._Status;
			}
			set
			{
				if ((this._Status != value))
				{
					this._Status = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DateApproved", DbType="DateTime NOT NULL")]
		public System.DateTime DateApproved
		{
			get
			{
				return this._DateApproved;
			}
			set
			{
				if ((this._DateApproved != value))
				{
					this._DateApproved = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MELRILIXReleaseDate", DbType="DateTime NOT NULL")]
		public System.DateTime MELRILIXReleaseDate
		{
			get
			{
				return this._MELRILIXReleaseDate;
			}
			set
			{
				if ((this._MELRILIXReleaseDate != value))
				{
					this._MELRILIXReleaseDate = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ApprovedBy", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid ApprovedBy
		{
			get
			{
				return this._ApprovedBy;
			}
			set
			{
				if ((this._ApprovedBy != value))
				{
					this._ApprovedBy = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DateReleasedToStaff", DbType="DateTime NOT NULL")]
		public System.DateTime DateReleasedToStaff
		{
			get
			{
				return this._DateReleasedToStaff;
			}
			set
			{
				if ((this._DateReleasedToStaff != value))
				{
					this._DateReleasedToStaff = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ReleasedToStaffBy", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid ReleasedToStaffBy
		{
			get
			{
				return this._ReleasedToStaffBy;
			}
			set
			{
				if ((this._ReleasedToStaffBy != value))
				{
					this._ReleasedToStaffBy = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ItemXML", DbType="NVarChar(MAX) NOT NULL", CanBeNull=false)]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DateCreated", DbType="DateTime NOT NULL")]
		public System.DateTime DateCreated
		{
			get
			{
				return this._DateCreated;
			}
			set
			{
				if ((this._DateCreated != value))
				{
					this._DateCreated = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CreatedBy", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid CreatedBy
		{
			get
			{
				return this._CreatedBy;
			}
			set
			{
				if ((this._CreatedBy != value))
				{
					this._CreatedBy = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DateModified", DbType="DateTime NOT NULL")]
		public System.DateTime DateModified
		{
			get
			{
				return this._DateModified;
			}
			set
			{
				if ((this._DateModified != value))
				{
					this._DateModified = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ModifiedBy", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid ModifiedBy
		{
			get
			{
				return this._ModifiedBy;
			}
			set
			{
				if ((this._ModifiedBy != value))
				{
					this._ModifiedBy = value;
				}
			}
		}
	}
	
    public partial class USP_KC_GetAuditAreaListResult
	{
		
		private System.Guid _AuditAreaCID;
		
		private string _RefTag;
		
		private string _Name;
		
		private decimal _Sequence;
		
		private string _MetaDataXML;
		
		private System.DateTime _DateCreated;
		
		private System.Guid _CreatedBy;
		
		private System.DateTime _DateModified;
		
		private System.Guid _ModifiedBy;
		
		private System.Guid _LibraryItemID;
    
        private System.Guid _CID;
		
		private System.Guid _TitleVersionID;
		
		private int _ElementTypeID;
		
		private string _RefTag1;
    
        private string _ItemXML;
		
		public USP_KC_GetAuditAreaListResult()
		{
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AuditAreaCID", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid AuditAreaCID
		{
			get
			{
				return this._AuditAreaCID;
			}
			set
			{
				if ((this._AuditAreaCID != value))
				{
					this._AuditAreaCID = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_RefTag", DbType="NVarChar(256) NOT NULL", CanBeNull=false)]
		public string RefTag
		{
			get
			{
				return this._RefTag;
			}
			set
			{
				if ((this._RefTag != value))
				{
					this._RefTag = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Name", DbType="NVarChar(512) NOT NULL", CanBeNull=false)]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Sequence", DbType="Decimal(28,22) NOT NULL")]
		public decimal Sequence
		{
			get
			{
				return this._Sequence;
			}
			set
			{
				if ((this._Sequence != value))
				{
					this._Sequence = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MetaDataXML", DbType="NVarChar(MAX) NOT NULL", CanBeNull=false)]
		public string MetaDataXML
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DateCreated", DbType="DateTime NOT NULL")]
		public System.DateTime DateCreated
		{
			get
			{
				return this._DateCreated;
			}
			set
			{
				if ((this._DateCreated != value))
				{
					this._DateCreated = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CreatedBy", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid CreatedBy
		{
			get
			{
				return this._CreatedBy;
			}
			set
			{
				if ((this._CreatedBy != value))
				{
					this._CreatedBy = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DateModified", DbType="DateTime NOT NULL")]
		public System.DateTime DateModified
		{
			get
			{
				return this._DateModified;
			}
			set
			{
				if ((this._DateModified != value))
				{
					this._DateModified = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ModifiedBy", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid ModifiedBy
		{
			get
			{
				return this._ModifiedBy;
			}
			set
			{
				if ((this._ModifiedBy != value))
				{
					this._ModifiedBy = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_LibraryItemID", DbType="UniqueIdentifier NOT NULL")]
        public System.Guid LibraryItemID
			{
			get
			{
				return this._LibraryItemID;
			}
			set
			{
				if ((this._LibraryItemID != value))
				{
					this._LibraryItemID = value;
				}
			}
		}
    
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CID", DbType="UniqueIdentifier NOT NULL")]
        public System.Guid CID
			{
			get
			{
				return this._CID;
			}
			set
			{
				if ((this._CID != value))
				{
					this._CID = value;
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ElementTypeID", DbType="Int NOT NULL")]
		public int ElementTypeID
		{
			get
			{
				return this._ElementTypeID;
			}
			set
			{
				if ((this._ElementTypeID != value))
				{
					this._ElementTypeID = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_RefTag1", DbType="NVarChar(256) NOT NULL", CanBeNull=false)]
		public string RefTag1
		{
			get
			{
				return this._RefTag1;
			}
			set
			{
				if ((this._RefTag1 != value))
				{
					this._RefTag1 = value;
				}
			}
		}
    
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ItemXML", DbType="NVarChar(MAX) NOT NULL", CanBeNull=false)]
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
	}
	
	public partial class USP_KC_GetAllTitleVersionsAscendingResult
	{
		
		private System.Guid _TitleVersionID;
		
		private int _TitleID;
		
		private string _TitleVersionName;
		
		private string _Version;
		
		private short _Year;
		
		private short _Status;
		
		private System.DateTime _DateApproved;
		
		private System.DateTime _MELRILIXReleaseDate;
		
		private System.Guid _ApprovedBy;
		
		private System.DateTime _DateReleasedToStaff;
		
		private System.Guid _ReleasedToStaffBy;
		
		private string _TitleVersionItemXML;
		
		private System.DateTime _DateCreated;
		
		private System.Guid _CreatedBy;
		
		private System.DateTime _DateModified;
		
		private System.Guid _ModifiedBy;
		
		private int _TitleID1;
		
		private string _TitleName;
		
		private string _TitleDescription;
		
		private string _TitleItemXML;
		
		private System.DateTime _DateCreated1;
		
		private System.Guid _CreatedBy1;
		
		private System.DateTime _DateChanged;
		
		private System.Guid _ModifiedBy1;
		
		public USP_KC_GetAllTitleVersionsAscendingResult()
		{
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TitleID", DbType="Int NOT NULL")]
		public int TitleID
		{
			get
			{
				return this._TitleID;
			}
			set
			{
				if ((this._TitleID != value))
				{
					this._TitleID = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TitleVersionName", DbType="NVarChar(128) NOT NULL", CanBeNull=false)]
		public string TitleVersionName
		{
			get
			{
				return this._TitleVersionName;
			}
			set
			{
				if ((this._TitleVersionName != value))
				{
					this._TitleVersionName = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Version", DbType="NVarChar(64) NOT NULL", CanBeNull=false)]
		public string Version
		{
			get
			{
				return this._Version;
			}
			set
			{
				if ((this._Version != value))
				{
					this._Version = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Year", DbType="SmallInt NOT NULL")]
		public short Year
		{
			get
			{
				return this._Year;
			}
			set
			{
				if ((this._Year != value))
				{
					this._Year = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Status", DbType="SmallInt NOT NULL")]
		public short Status
		{
			get
			{
				return this._Status;
			}
			set
			{
				if ((this._Status != value))
				{
					this._Status = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DateApproved", DbType="DateTime NOT NULL")]
		public System.DateTime DateApproved
		{
			get
			{
				return this._DateApproved;
			}
			set
			{
				if ((this._DateApproved != value))
				{
					this._DateApproved = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MELRILIXReleaseDate", DbType="DateTime NOT NULL")]
		public System.DateTime MELRILIXReleaseDate
		{
			get
			{
				return this._MELRILIXReleaseDate;
			}
			set
			{
				if ((this._MELRILIXReleaseDate != value))
				{
					this._MELRILIXReleaseDate = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ApprovedBy", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid ApprovedBy
		{
			get
			{
				return this._ApprovedBy;
			}
			set
			{
				if ((this._ApprovedBy != value))
				{
					this._ApprovedBy = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DateReleasedToStaff", DbType="DateTime NOT NULL")]
		public System.DateTime DateReleasedToStaff
		{
			get
			{
				return this._DateReleasedToStaff;
			}
			set
			{
				if ((this._DateReleasedToStaff != value))
				{
					this._DateReleasedToStaff = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ReleasedToStaffBy", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid ReleasedToStaffBy
		{
			get
			{
				return this._ReleasedToStaffBy;
			}
			set
			{
				if ((this._ReleasedToStaffBy != value))
				{
					this._ReleasedToStaffBy = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TitleVersionItemXML", DbType="NVarChar(MAX) NOT NULL", CanBeNull=false)]
		public string TitleVersionItemXML
		{
			get
			{
				return this._TitleVersionItemXML;
			}
			set
			{
				if ((this._TitleVersionItemXML != value))
				{
					this._TitleVersionItemXML = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DateCreated", DbType="DateTime NOT NULL")]
		public System.DateTime DateCreated
		{
			get
			{
				return this._DateCreated;
			}
			set
			{
				if ((this._DateCreated != value))
				{
					this._DateCreated = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CreatedBy", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid CreatedBy
		{
			get
			{
				return this._CreatedBy;
			}
			set
			{
				if ((this._CreatedBy != value))
				{
					this._CreatedBy = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DateModified", DbType="DateTime NOT NULL")]
		public System.DateTime DateModified
		{
			get
			{
				return this._DateModified;
			}
			set
			{
				if ((this._DateModified != value))
				{
					this._DateModified = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ModifiedBy", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid ModifiedBy
		{
			get
			{
				return this._ModifiedBy;
			}
			set
			{
				if ((this._ModifiedBy != value))
				{
					this._ModifiedBy = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TitleID1", DbType="Int NOT NULL")]
		public int TitleID1
		{
			get
			{
				return this._TitleID1;
			}
			set
			{
				if ((this._TitleID1 != value))
				{
					this._TitleID1 = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TitleName", DbType="NVarChar(128) NOT NULL", CanBeNull=false)]
		public string TitleName
		{
			get
			{
				return this._TitleName;
			}
			set
			{
				if ((this._TitleName != value))
				{
					this._TitleName = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TitleDescription", DbType="NVarChar(256) NOT NULL", CanBeNull=false)]
		public string TitleDescription
		{
			get
			{
				return this._TitleDescription;
			}
			set
			{
				if ((this._TitleDescription != value))
				{
					this._TitleDescription = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TitleItemXML", DbType="NVarChar(MAX) NOT NULL", CanBeNull=false)]
		public string TitleItemXML
		{
			get
			{
				return this._TitleItemXML;
			}
			set
			{
				if ((this._TitleItemXML != value))
				{
					this._TitleItemXML = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DateCreated1", DbType="DateTime NOT NULL")]
		public System.DateTime DateCreated1
		{
			get
			{
				return this._DateCreated1;
			}
			set
			{
				if ((this._DateCreated1 != value))
				{
					this._DateCreated1 = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CreatedBy1", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid CreatedBy1
		{
			get
			{
				return this._CreatedBy1;
			}
			set
			{
				if ((this._CreatedBy1 != value))
				{
					this._CreatedBy1 = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DateChanged", DbType="DateTime NOT NULL")]
		public System.DateTime DateChanged
		{
			get
			{
				return this._DateChanged;
			}
			set
			{
				if ((this._DateChanged != value))
				{
					this._DateChanged = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ModifiedBy1", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid ModifiedBy1
		{
			get
			{
				return this._ModifiedBy1;
			}
			set
			{
				if ((this._ModifiedBy1 != value))
				{
					this._ModifiedBy1 = value;
				}
			}
		}
	}
}
#pragma warning restore 1591
