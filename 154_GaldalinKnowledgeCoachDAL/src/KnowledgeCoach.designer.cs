namespace Galdalin.KnowledgeCoach.DAL
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;

	public class USP_KC_GetTitleVersionsResult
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
		private int _MainTitleID;
		private string _TitleName;
		private string _TitleDescription;
		private string _TitleItemXML;
		private System.DateTime _DateCreated1;
		private System.Guid _CreatedBy1;
		private System.DateTime _DateChanged;
		private System.Guid _ModifiedBy1;
		public USP_KC_GetTitleVersionsResult()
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MainTitleID", DbType="Int NOT NULL")]
		public int MainTitleID
		{
			get
			{
				return this._MainTitleID;
			}
			set
			{
				if ((this._MainTitleID != value))
				{
					this._MainTitleID = value;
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

	public class USP_KC_GetTitleVersionResult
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
		private int _MainTitleID;
		private string _TitleName;
		private string _TitleDescription;
		private string _TitleItemXML;
		private System.DateTime _DateCreated1;
		private System.Guid _CreatedBy1;
		private System.DateTime _DateChanged;
		private System.Guid _ModifiedBy1;
		public USP_KC_GetTitleVersionResult()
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MainTitleID", DbType="Int NOT NULL")]
		public int MainTitleID
		{
			get
			{
				return this._MainTitleID;
			}
			set
			{
				if ((this._MainTitleID != value))
				{
					this._MainTitleID = value;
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
	
	public class USP_KC_AuditObjectiveSelByTitleAuditAreaIDResult
	{
		private string _AuditAreaRefTag;
		private string _RefTag;
		private string _AuditObjective;
		private string _AssertionDescription;
		public USP_KC_AuditObjectiveSelByTitleAuditAreaIDResult()
		{
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AuditAreaRefTag", DbType="NVarChar(MAX)")]
		public string AuditAreaRefTag
		{
			get
			{
				return this._AuditAreaRefTag;
			}
			set
			{
				if ((this._AuditAreaRefTag != value))
				{
					this._AuditAreaRefTag = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_RefTag", DbType="NVarChar(256)")]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AuditObjective", DbType="NVarChar(MAX)")]
		public string AuditObjective
		{
			get
			{
				return this._AuditObjective;
			}
			set
			{
				if ((this._AuditObjective != value))
				{
					this._AuditObjective = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AssertionDescription", DbType="NVarChar(MAX)")]
		public string AssertionDescription
		{
			get
			{
				return this._AssertionDescription;
			}
			set
			{
				if ((this._AssertionDescription != value))
				{
					this._AssertionDescription = value;
				}
			}
		}
	}
}
#pragma warning restore 1591
