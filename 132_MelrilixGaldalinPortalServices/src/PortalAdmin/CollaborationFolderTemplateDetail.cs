using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.ServiceModel;
using System.Runtime.Serialization;

namespace Melrilix.Galdalin.Portal.Services.PortalAdmin
{
	[GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
	[Serializable]
	[DebuggerStepThrough]
	[DataContract(Name = "CollaborationFolderTemplateDetail", Namespace = "http://Galdalin.Net/Portal/CollaborationFolderTemplateDetail")]
	public class CollaborationFolderTemplateDetail : EntityObject
	{
		[System.Runtime.Serialization.OptionalField()]
		private System.Guid CollaborationFolderTemplateDetailGUIDField;

		[System.Runtime.Serialization.OptionalField()]
		private long CollaborationFolderTemplateDetailIntIDField;

		[System.Runtime.Serialization.OptionalField()]
		private long CollaborationFolderTemplateIntIDField;

		[System.Runtime.Serialization.OptionalField()]
		private string CreatedByField;

		[System.Runtime.Serialization.OptionalField()]
		private System.DateTime CreatedDtTmField;

		[System.Runtime.Serialization.OptionalField()]
		private string CreatedNameField;

		[System.Runtime.Serialization.OptionalField()]
		private long FilesCountField;

		[System.Runtime.Serialization.OptionalField()]
		private long FirmIntIDField;

		[System.Runtime.Serialization.OptionalField()]
		private short FolderLevelField;

		[System.Runtime.Serialization.OptionalField()]
		private string HasPermissionField;

		[System.Runtime.Serialization.OptionalField()]
		private string IsSecuredField;

		[System.Runtime.Serialization.OptionalField()]
		private string LastUpdatedByField;

		[System.Runtime.Serialization.OptionalField()]
		private System.DateTime LastUpdatedDtTmField;

		[System.Runtime.Serialization.OptionalField()]
		private string LastUpdatedNameField;

		[System.Runtime.Serialization.OptionalField()]
		private string NameField;

		[System.Runtime.Serialization.OptionalField()]
		private System.Guid ParentFolderTemplateDetailGUIDField;

		[System.Runtime.Serialization.OptionalField()]
		private int SortOrderField;

		[System.Runtime.Serialization.OptionalField()]
		private byte[] TimestampField;
		public string Path { get; set; }
    public object ParentItem { get; set; }
    public int FolderColorID { get; set; }
    [System.Runtime.Serialization.DataMemberAttribute()]
		public System.Guid CollaborationFolderTemplateDetailGUID
		{
			get
			{
				return this.CollaborationFolderTemplateDetailGUIDField;
			}
			set
			{
				if ((this.CollaborationFolderTemplateDetailGUIDField.Equals(value) != true))
				{
					this.CollaborationFolderTemplateDetailGUIDField = value;
					this.RaisePropertyChanged("CollaborationFolderTemplateDetailGUID");
				}
			}
		}
		
		[System.Runtime.Serialization.DataMemberAttribute()]
		public long CollaborationFolderTemplateDetailIntID
		{
			get
			{
				return this.CollaborationFolderTemplateDetailIntIDField;
			}
			set
			{
				if ((this.CollaborationFolderTemplateDetailIntIDField.Equals(value) != true))
				{
					this.CollaborationFolderTemplateDetailIntIDField = value;
					this.RaisePropertyChanged("CollaborationFolderTemplateDetailIntID");
				}
			}
		}
		
		[System.Runtime.Serialization.DataMemberAttribute()]
		public long CollaborationFolderTemplateIntID
		{
			get
			{
				return this.CollaborationFolderTemplateIntIDField;
			}
			set
			{
				if ((this.CollaborationFolderTemplateIntIDField.Equals(value) != true))
				{
					this.CollaborationFolderTemplateIntIDField = value;
					this.RaisePropertyChanged("CollaborationFolderTemplateIntID");
				}
			}
		}
		
		[System.Runtime.Serialization.DataMemberAttribute()]
		public string CreatedBy
		{
			get
			{
				return this.CreatedByField;
			}
			set
			{
				if ((object.ReferenceEquals(this.CreatedByField, value) != true))
				{
					this.CreatedByField = value;
					this.RaisePropertyChanged("CreatedBy");
				}
			}
		}
		
		[System.Runtime.Serialization.DataMemberAttribute()]
		public System.DateTime CreatedDtTm
		{
			get
			{
				return this.CreatedDtTmField;
			}
			set
			{
				if ((this.CreatedDtTmField.Equals(value) != true))
				{
					this.CreatedDtTmField = value;
					this.RaisePropertyChanged("CreatedDtTm");
				}
			}
		}
		
		[System.Runtime.Serialization.DataMemberAttribute()]
		public string CreatedName
		{
			get
			{
				return this.CreatedNameField;
			}
			set
			{
				if ((object.ReferenceEquals(this.CreatedNameField, value) != true))
				{
					this.CreatedNameField = value;
					this.RaisePropertyChanged("CreatedName");
				}
			}
		}
		
		[System.Runtime.Serialization.DataMemberAttribute()]
		public long FilesCount
		{
			get
			{
				return this.FilesCountField;
			}
			set
			{
				if ((this.FilesCountField.Equals(value) != true))
				{
					this.FilesCountField = value;
					this.RaisePropertyChanged("FilesCount");
				}
			}
		}
		
		[System.Runtime.Serialization.DataMemberAttribute()]
		public long FirmIntID
		{
			get
			{
				return this.FirmIntIDField;
			}
			set
			{
				if ((this.FirmIntIDField.Equals(value) != true))
				{
					this.FirmIntIDField = value;
					this.RaisePropertyChanged("FirmIntID");
				}
			}
		}
		
		[System.Runtime.Serialization.DataMemberAttribute()]
		public short FolderLevel
		{
			get
			{
				return this.FolderLevelField;
			}
			set
			{
				if ((this.FolderLevelField.Equals(value) != true))
				{
					this.FolderLevelField = value;
					this.RaisePropertyChanged("FolderLevel");
				}
			}
		}
		
		[System.Runtime.Serialization.DataMemberAttribute()]
		public string HasPermission
		{
			get
			{
				return this.HasPermissionField;
			}
			set
			{
				if ((object.ReferenceEquals(this.HasPermissionField, value) != true))
				{
					this.HasPermissionField = value;
					this.RaisePropertyChanged("HasPermission");
				}
			}
		}
		
		[System.Runtime.Serialization.DataMemberAttribute()]
		public string IsSecured
		{
			get
			{
				return this.IsSecuredField;
			}
			set
			{
				if ((object.ReferenceEquals(this.IsSecuredField, value) != true))
				{
					this.IsSecuredField = value;
					this.RaisePropertyChanged("IsSecured");
				}
			}
		}
		
		[System.Runtime.Serialization.DataMemberAttribute()]
		public string LastUpdatedBy
		{
			get
			{
				return this.LastUpdatedByField;
			}
			set
			{
				if ((object.ReferenceEquals(this.LastUpdatedByField, value) != true))
				{
					this.LastUpdatedByField = value;
					this.RaisePropertyChanged("LastUpdatedBy");
				}
			}
		}
		
		[System.Runtime.Serialization.DataMemberAttribute()]
		public System.DateTime LastUpdatedDtTm
		{
			get
			{
				return this.LastUpdatedDtTmField;
			}
			set
			{
				if ((this.LastUpdatedDtTmField.Equals(value) != true))
				{
					this.LastUpdatedDtTmField = value;
					this.RaisePropertyChanged("LastUpdatedDtTm");
				}
			}
		}
		
		[System.Runtime.Serialization.DataMemberAttribute()]
		public string LastUpdatedName
		{
			get
			{
				return this.LastUpdatedNameField;
			}
			set
			{
				if ((object.ReferenceEquals(this.LastUpdatedNameField, value) != true))
				{
					this.LastUpdatedNameField = value;
					this.RaisePropertyChanged("LastUpdatedName");
				}
			}
		}
		
		[System.Runtime.Serialization.DataMemberAttribute()]
		public string Name
		{
			get
			{
				return this.NameField;
			}
			set
			{
				if ((object.ReferenceEquals(this.NameField, value) != true))
				{
					this.NameField = value;
					this.RaisePropertyChanged("Name");
				}
			}
		}
		
		[System.Runtime.Serialization.DataMemberAttribute()]
		public System.Guid ParentFolderTemplateDetailGUID
		{
			get
			{
				return this.ParentFolderTemplateDetailGUIDField;
			}
			set
			{
				if ((this.ParentFolderTemplateDetailGUIDField.Equals(value) != true))
				{
					this.ParentFolderTemplateDetailGUIDField = value;
					this.RaisePropertyChanged("ParentFolderTemplateDetailGUID");
				}
			}
		}
		
		[System.Runtime.Serialization.DataMemberAttribute()]
		public int SortOrder
		{
			get
			{
				return this.SortOrderField;
			}
			set
			{
				if ((this.SortOrderField.Equals(value) != true))
				{
					this.SortOrderField = value;
					this.RaisePropertyChanged("SortOrder");
				}
			}
		}
		
		[System.Runtime.Serialization.DataMemberAttribute()]
		public byte[] Timestamp
		{
			get
			{
				return this.TimestampField;
			}
			set
			{
				if ((object.ReferenceEquals(this.TimestampField, value) != true))
				{
					this.TimestampField = value;
					this.RaisePropertyChanged("Timestamp");
				}
			}
		}
	}
}
