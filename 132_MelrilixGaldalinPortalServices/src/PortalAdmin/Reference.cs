#pragma warning disable 1591

namespace Melrilix.Galdalin.Portal.Services.PortalAdmin {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="PortalSecuringFolder", Namespace="http://Galdalin.Net/Portal/PortalSecuringFolder")]
    public partial class PortalSecuringFolder : EntityObject {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CreatedByField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime CreatedDtTmField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string EmailAddressField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long FirmIntIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string FirstNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Guid FolderGUIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string GrantFlgField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string IsAdminField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string LastNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string LastUpdatedByField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime LastUpdatedDtTmField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string PortalAreaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long PortalIntIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long SecuringFolderIntIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private byte[] TimestampField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long UserIntIDField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CreatedBy {
            get {
                return this.CreatedByField;
            }
            set {
                if ((object.ReferenceEquals(this.CreatedByField, value) != true)) {
                    this.CreatedByField = value;
                    this.RaisePropertyChanged("CreatedBy");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime CreatedDtTm {
            get {
                return this.CreatedDtTmField;
            }
            set {
                if ((this.CreatedDtTmField.Equals(value) != true)) {
                    this.CreatedDtTmField = value;
                    this.RaisePropertyChanged("CreatedDtTm");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string EmailAddress {
            get {
                return this.EmailAddressField;
            }
            set {
                if ((object.ReferenceEquals(this.EmailAddressField, value) != true)) {
                    this.EmailAddressField = value;
                    this.RaisePropertyChanged("EmailAddress");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long FirmIntID {
            get {
                return this.FirmIntIDField;
            }
            set {
                if ((this.FirmIntIDField.Equals(value) != true)) {
                    this.FirmIntIDField = value;
                    this.RaisePropertyChanged("FirmIntID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string FirstName {
            get {
                return this.FirstNameField;
            }
            set {
                if ((object.ReferenceEquals(this.FirstNameField, value) != true)) {
                    this.FirstNameField = value;
                    this.RaisePropertyChanged("FirstName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid FolderGUID {
            get {
                return this.FolderGUIDField;
            }
            set {
                if ((this.FolderGUIDField.Equals(value) != true)) {
                    this.FolderGUIDField = value;
                    this.RaisePropertyChanged("FolderGUID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string GrantFlg {
            get {
                return this.GrantFlgField;
            }
            set {
                if ((object.ReferenceEquals(this.GrantFlgField, value) != true)) {
                    this.GrantFlgField = value;
                    this.RaisePropertyChanged("GrantFlg");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string IsAdmin {
            get {
                return this.IsAdminField;
            }
            set {
                if ((object.ReferenceEquals(this.IsAdminField, value) != true)) {
                    this.IsAdminField = value;
                    this.RaisePropertyChanged("IsAdmin");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string LastName {
            get {
                return this.LastNameField;
            }
            set {
                if ((object.ReferenceEquals(this.LastNameField, value) != true)) {
                    this.LastNameField = value;
                    this.RaisePropertyChanged("LastName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string LastUpdatedBy {
            get {
                return this.LastUpdatedByField;
            }
            set {
                if ((object.ReferenceEquals(this.LastUpdatedByField, value) != true)) {
                    this.LastUpdatedByField = value;
                    this.RaisePropertyChanged("LastUpdatedBy");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime LastUpdatedDtTm {
            get {
                return this.LastUpdatedDtTmField;
            }
            set {
                if ((this.LastUpdatedDtTmField.Equals(value) != true)) {
                    this.LastUpdatedDtTmField = value;
                    this.RaisePropertyChanged("LastUpdatedDtTm");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PortalArea {
            get {
                return this.PortalAreaField;
            }
            set {
                if ((object.ReferenceEquals(this.PortalAreaField, value) != true)) {
                    this.PortalAreaField = value;
                    this.RaisePropertyChanged("PortalArea");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long PortalIntID {
            get {
                return this.PortalIntIDField;
            }
            set {
                if ((this.PortalIntIDField.Equals(value) != true)) {
                    this.PortalIntIDField = value;
                    this.RaisePropertyChanged("PortalIntID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long SecuringFolderIntID {
            get {
                return this.SecuringFolderIntIDField;
            }
            set {
                if ((this.SecuringFolderIntIDField.Equals(value) != true)) {
                    this.SecuringFolderIntIDField = value;
                    this.RaisePropertyChanged("SecuringFolderIntID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte[] Timestamp {
            get {
                return this.TimestampField;
            }
            set {
                if ((object.ReferenceEquals(this.TimestampField, value) != true)) {
                    this.TimestampField = value;
                    this.RaisePropertyChanged("Timestamp");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long UserIntID {
            get {
                return this.UserIntIDField;
            }
            set {
                if ((this.UserIntIDField.Equals(value) != true)) {
                    this.UserIntIDField = value;
                    this.RaisePropertyChanged("UserIntID");
                }
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="PortalCustomFolder", Namespace="http://Galdalin.Net/Portal/PortalCustomFolder")]
    public partial class PortalCustomFolder : EntityObject {

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Guid CollaborationFolderTemplateDetailGUIDField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CreatedByField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime CreatedDtTmField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long FilesCountField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long FirmIntIDField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int FolderColorIDField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private short FolderLevelField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string HasPermissionField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string IsSecuredField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string LastUpdatedByField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime LastUpdatedDtTmField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string LastUpdatedNameField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string NameField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Guid ParentFolderGUIDField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Guid PortalCustomFolderGUIDField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long PortalCustomFolderIntIDField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long PortalIntIDField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private byte[] TimestampField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid CollaborationFolderTemplateDetailGUID {
            get {
                return this.CollaborationFolderTemplateDetailGUIDField;
            }
            set {
                if ((this.CollaborationFolderTemplateDetailGUIDField.Equals(value) != true)) {
                    this.CollaborationFolderTemplateDetailGUIDField = value;
                    this.RaisePropertyChanged("CollaborationFolderTemplateDetailGUID");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CreatedBy {
            get {
                return this.CreatedByField;
            }
            set {
                if ((object.ReferenceEquals(this.CreatedByField, value) != true)) {
                    this.CreatedByField = value;
                    this.RaisePropertyChanged("CreatedBy");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime CreatedDtTm {
            get {
                return this.CreatedDtTmField;
            }
            set {
                if ((this.CreatedDtTmField.Equals(value) != true)) {
                    this.CreatedDtTmField = value;
                    this.RaisePropertyChanged("CreatedDtTm");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public long FilesCount {
            get {
                return this.FilesCountField;
            }
            set {
                if ((this.FilesCountField.Equals(value) != true)) {
                    this.FilesCountField = value;
                    this.RaisePropertyChanged("FilesCount");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public long FirmIntID {
            get {
                return this.FirmIntIDField;
            }
            set {
                if ((this.FirmIntIDField.Equals(value) != true)) {
                    this.FirmIntIDField = value;
                    this.RaisePropertyChanged("FirmIntID");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int FolderColorID {
            get {
                return this.FolderColorIDField;
            }
            set {
                if ((this.FolderColorIDField.Equals(value) != true)) {
                    this.FolderColorIDField = value;
                    this.RaisePropertyChanged("FolderColorID");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public short FolderLevel {
            get {
                return this.FolderLevelField;
            }
            set {
                if ((this.FolderLevelField.Equals(value) != true)) {
                    this.FolderLevelField = value;
                    this.RaisePropertyChanged("FolderLevel");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string HasPermission {
            get {
                return this.HasPermissionField;
            }
            set {
                if ((object.ReferenceEquals(this.HasPermissionField, value) != true)) {
                    this.HasPermissionField = value;
                    this.RaisePropertyChanged("HasPermission");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string IsSecured {
            get {
                return this.IsSecuredField;
            }
            set {
                if ((object.ReferenceEquals(this.IsSecuredField, value) != true)) {
                    this.IsSecuredField = value;
                    this.RaisePropertyChanged("IsSecured");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string LastUpdatedBy {
            get {
                return this.LastUpdatedByField;
            }
            set {
                if ((object.ReferenceEquals(this.LastUpdatedByField, value) != true)) {
                    this.LastUpdatedByField = value;
                    this.RaisePropertyChanged("LastUpdatedBy");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime LastUpdatedDtTm {
            get {
                return this.LastUpdatedDtTmField;
            }
            set {
                if ((this.LastUpdatedDtTmField.Equals(value) != true)) {
                    this.LastUpdatedDtTmField = value;
                    this.RaisePropertyChanged("LastUpdatedDtTm");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string LastUpdatedName {
            get {
                return this.LastUpdatedNameField;
            }
            set {
                if ((object.ReferenceEquals(this.LastUpdatedNameField, value) != true)) {
                    this.LastUpdatedNameField = value;
                    this.RaisePropertyChanged("LastUpdatedName");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Name {
            get {
                return this.NameField;
            }
            set {
                if ((object.ReferenceEquals(this.NameField, value) != true)) {
                    this.NameField = value;
                    this.RaisePropertyChanged("Name");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid ParentFolderGUID {
            get {
                return this.ParentFolderGUIDField;
            }
            set {
                if ((this.ParentFolderGUIDField.Equals(value) != true)) {
                    this.ParentFolderGUIDField = value;
                    this.RaisePropertyChanged("ParentFolderGUID");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid PortalCustomFolderGUID {
            get {
                return this.PortalCustomFolderGUIDField;
            }
            set {
                if ((this.PortalCustomFolderGUIDField.Equals(value) != true)) {
                    this.PortalCustomFolderGUIDField = value;
                    this.RaisePropertyChanged("PortalCustomFolderGUID");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public long PortalCustomFolderIntID {
            get {
                return this.PortalCustomFolderIntIDField;
            }
            set {
                if ((this.PortalCustomFolderIntIDField.Equals(value) != true)) {
                    this.PortalCustomFolderIntIDField = value;
                    this.RaisePropertyChanged("PortalCustomFolderIntID");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public long PortalIntID {
            get {
                return this.PortalIntIDField;
            }
            set {
                if ((this.PortalIntIDField.Equals(value) != true)) {
                    this.PortalIntIDField = value;
                    this.RaisePropertyChanged("PortalIntID");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte[] Timestamp {
            get {
                return this.TimestampField;
            }
            set {
                if ((object.ReferenceEquals(this.TimestampField, value) != true)) {
                    this.TimestampField = value;
                    this.RaisePropertyChanged("Timestamp");
                }
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="MELRILIXAuditLog", Namespace="http://Galdalin.Net/Portal/MELRILIXAuditLog")]
    public partial class MELRILIXAuditLog : EntityObject {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string AuditLogFileNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long MELRILIXAuditLogIntIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime FileCreateDateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTime> FileLastUpdatedDtTmField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long FileSizeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long FirmIntIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string StoragePathField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long UserIntIDField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string AuditLogFileName {
            get {
                return this.AuditLogFileNameField;
            }
            set {
                if ((object.ReferenceEquals(this.AuditLogFileNameField, value) != true)) {
                    this.AuditLogFileNameField = value;
                    this.RaisePropertyChanged("AuditLogFileName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long MELRILIXAuditLogIntID {
            get {
                return this.MELRILIXAuditLogIntIDField;
            }
            set {
                if ((this.MELRILIXAuditLogIntIDField.Equals(value) != true)) {
                    this.MELRILIXAuditLogIntIDField = value;
                    this.RaisePropertyChanged("MELRILIXAuditLogIntID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime FileCreateDate {
            get {
                return this.FileCreateDateField;
            }
            set {
                if ((this.FileCreateDateField.Equals(value) != true)) {
                    this.FileCreateDateField = value;
                    this.RaisePropertyChanged("FileCreateDate");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> FileLastUpdatedDtTm {
            get {
                return this.FileLastUpdatedDtTmField;
            }
            set {
                if ((this.FileLastUpdatedDtTmField.Equals(value) != true)) {
                    this.FileLastUpdatedDtTmField = value;
                    this.RaisePropertyChanged("FileLastUpdatedDtTm");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long FileSize {
            get {
                return this.FileSizeField;
            }
            set {
                if ((this.FileSizeField.Equals(value) != true)) {
                    this.FileSizeField = value;
                    this.RaisePropertyChanged("FileSize");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long FirmIntID {
            get {
                return this.FirmIntIDField;
            }
            set {
                if ((this.FirmIntIDField.Equals(value) != true)) {
                    this.FirmIntIDField = value;
                    this.RaisePropertyChanged("FirmIntID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string StoragePath {
            get {
                return this.StoragePathField;
            }
            set {
                if ((object.ReferenceEquals(this.StoragePathField, value) != true)) {
                    this.StoragePathField = value;
                    this.RaisePropertyChanged("StoragePath");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long UserIntID {
            get {
                return this.UserIntIDField;
            }
            set {
                if ((this.UserIntIDField.Equals(value) != true)) {
                    this.UserIntIDField = value;
                    this.RaisePropertyChanged("UserIntID");
                }
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="AccessGroupPortal", Namespace="http://Galdalin.Net/Portal/AccessGroupPortal")]
    public partial class AccessGroupPortal : EntityObject {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long AccessGroupIntIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long AccessGroupPortalIntIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private AccessGroupPortalIntIDInfoList AccessGroupPortalIntIDLstField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string AccessGroupPortalIntIDLstXMLField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool ApproverFlgField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private AccessGroupBasedOn BasedOnField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTime> ExpiresOnField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private AccessGroupType GroupTypeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long IndividualUsersCountField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool IsSelectedField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string NameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long PortalIntIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private AccessGroupPortalDataList PortalListField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string PortalListXMLField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string PortalNameField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long AccessGroupIntID {
            get {
                return this.AccessGroupIntIDField;
            }
            set {
                if ((this.AccessGroupIntIDField.Equals(value) != true)) {
                    this.AccessGroupIntIDField = value;
                    this.RaisePropertyChanged("AccessGroupIntID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long AccessGroupPortalIntID {
            get {
                return this.AccessGroupPortalIntIDField;
            }
            set {
                if ((this.AccessGroupPortalIntIDField.Equals(value) != true)) {
                    this.AccessGroupPortalIntIDField = value;
                    this.RaisePropertyChanged("AccessGroupPortalIntID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public AccessGroupPortalIntIDInfoList AccessGroupPortalIntIDLst {
            get {
                return this.AccessGroupPortalIntIDLstField;
            }
            set {
                if ((object.ReferenceEquals(this.AccessGroupPortalIntIDLstField, value) != true)) {
                    this.AccessGroupPortalIntIDLstField = value;
                    this.RaisePropertyChanged("AccessGroupPortalIntIDLst");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string AccessGroupPortalIntIDLstXML {
            get {
                return this.AccessGroupPortalIntIDLstXMLField;
            }
            set {
                if ((object.ReferenceEquals(this.AccessGroupPortalIntIDLstXMLField, value) != true)) {
                    this.AccessGroupPortalIntIDLstXMLField = value;
                    this.RaisePropertyChanged("AccessGroupPortalIntIDLstXML");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool ApproverFlg {
            get {
                return this.ApproverFlgField;
            }
            set {
                if ((this.ApproverFlgField.Equals(value) != true)) {
                    this.ApproverFlgField = value;
                    this.RaisePropertyChanged("ApproverFlg");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public AccessGroupBasedOn BasedOn {
            get {
                return this.BasedOnField;
            }
            set {
                if ((this.BasedOnField.Equals(value) != true)) {
                    this.BasedOnField = value;
                    this.RaisePropertyChanged("BasedOn");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> ExpiresOn {
            get {
                return this.ExpiresOnField;
            }
            set {
                if ((this.ExpiresOnField.Equals(value) != true)) {
                    this.ExpiresOnField = value;
                    this.RaisePropertyChanged("ExpiresOn");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public AccessGroupType GroupType {
            get {
                return this.GroupTypeField;
            }
            set {
                if ((this.GroupTypeField.Equals(value) != true)) {
                    this.GroupTypeField = value;
                    this.RaisePropertyChanged("GroupType");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long IndividualUsersCount {
            get {
                return this.IndividualUsersCountField;
            }
            set {
                if ((this.IndividualUsersCountField.Equals(value) != true)) {
                    this.IndividualUsersCountField = value;
                    this.RaisePropertyChanged("IndividualUsersCount");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsSelected {
            get {
                return this.IsSelectedField;
            }
            set {
                if ((this.IsSelectedField.Equals(value) != true)) {
                    this.IsSelectedField = value;
                    this.RaisePropertyChanged("IsSelected");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Name {
            get {
                return this.NameField;
            }
            set {
                if ((object.ReferenceEquals(this.NameField, value) != true)) {
                    this.NameField = value;
                    this.RaisePropertyChanged("Name");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long PortalIntID {
            get {
                return this.PortalIntIDField;
            }
            set {
                if ((this.PortalIntIDField.Equals(value) != true)) {
                    this.PortalIntIDField = value;
                    this.RaisePropertyChanged("PortalIntID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public AccessGroupPortalDataList PortalList {
            get {
                return this.PortalListField;
            }
            set {
                if ((object.ReferenceEquals(this.PortalListField, value) != true)) {
                    this.PortalListField = value;
                    this.RaisePropertyChanged("PortalList");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PortalListXML {
            get {
                return this.PortalListXMLField;
            }
            set {
                if ((object.ReferenceEquals(this.PortalListXMLField, value) != true)) {
                    this.PortalListXMLField = value;
                    this.RaisePropertyChanged("PortalListXML");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PortalName {
            get {
                return this.PortalNameField;
            }
            set {
                if ((object.ReferenceEquals(this.PortalNameField, value) != true)) {
                    this.PortalNameField = value;
                    this.RaisePropertyChanged("PortalName");
                }
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="AccessGroupPortalIntIDInfo", Namespace="http://Galdalin.Net/Portal/AccessGroupPortal")]
    public partial class AccessGroupPortalIntIDInfo : EntityObject {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long AccessGroupPortalIntIDField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long AccessGroupPortalIntID {
            get {
                return this.AccessGroupPortalIntIDField;
            }
            set {
                if ((this.AccessGroupPortalIntIDField.Equals(value) != true)) {
                    this.AccessGroupPortalIntIDField = value;
                    this.RaisePropertyChanged("AccessGroupPortalIntID");
                }
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="AccessGroupPortalData", Namespace="http://Galdalin.Net/Portal/AccessGroupPortal")]
    public partial class AccessGroupPortalData : EntityObject {

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long PortalIntIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public long PortalIntID {
            get {
                return this.PortalIntIDField;
            }
            set {
                if ((this.PortalIntIDField.Equals(value) != true)) {
                    this.PortalIntIDField = value;
                    this.RaisePropertyChanged("PortalIntID");
                }
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="ManagePortalInformation", Namespace="http://Galdalin.Net/Portal/ManagePortalInformation")]
    public partial class ManagePortalInformation : EntityObject {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool ClientAreaAccessFlgField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long ClientAreaFilesCountField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long FilesCountField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long FirmIntIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long FirmUsersCountField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private LicenseType LicenseTypeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long LinkedClientsCountField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long PortalIntIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string PortalNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long PortalUsersCountField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool ClientAreaAccessFlg {
            get {
                return this.ClientAreaAccessFlgField;
            }
            set {
                if ((this.ClientAreaAccessFlgField.Equals(value) != true)) {
                    this.ClientAreaAccessFlgField = value;
                    this.RaisePropertyChanged("ClientAreaAccessFlg");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long ClientAreaFilesCount {
            get {
                return this.ClientAreaFilesCountField;
            }
            set {
                if ((this.ClientAreaFilesCountField.Equals(value) != true)) {
                    this.ClientAreaFilesCountField = value;
                    this.RaisePropertyChanged("ClientAreaFilesCount");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long FilesCount {
            get {
                return this.FilesCountField;
            }
            set {
                if ((this.FilesCountField.Equals(value) != true)) {
                    this.FilesCountField = value;
                    this.RaisePropertyChanged("FilesCount");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long FirmIntID {
            get {
                return this.FirmIntIDField;
            }
            set {
                if ((this.FirmIntIDField.Equals(value) != true)) {
                    this.FirmIntIDField = value;
                    this.RaisePropertyChanged("FirmIntID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long FirmUsersCount {
            get {
                return this.FirmUsersCountField;
            }
            set {
                if ((this.FirmUsersCountField.Equals(value) != true)) {
                    this.FirmUsersCountField = value;
                    this.RaisePropertyChanged("FirmUsersCount");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public LicenseType LicenseType {
            get {
                return this.LicenseTypeField;
            }
            set {
                if ((this.LicenseTypeField.Equals(value) != true)) {
                    this.LicenseTypeField = value;
                    this.RaisePropertyChanged("LicenseType");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long LinkedClientsCount {
            get {
                return this.LinkedClientsCountField;
            }
            set {
                if ((this.LinkedClientsCountField.Equals(value) != true)) {
                    this.LinkedClientsCountField = value;
                    this.RaisePropertyChanged("LinkedClientsCount");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long PortalIntID {
            get {
                return this.PortalIntIDField;
            }
            set {
                if ((this.PortalIntIDField.Equals(value) != true)) {
                    this.PortalIntIDField = value;
                    this.RaisePropertyChanged("PortalIntID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PortalName {
            get {
                return this.PortalNameField;
            }
            set {
                if ((object.ReferenceEquals(this.PortalNameField, value) != true)) {
                    this.PortalNameField = value;
                    this.RaisePropertyChanged("PortalName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long PortalUsersCount {
            get {
                return this.PortalUsersCountField;
            }
            set {
                if ((this.PortalUsersCountField.Equals(value) != true)) {
                    this.PortalUsersCountField = value;
                    this.RaisePropertyChanged("PortalUsersCount");
                }
            }
        }
    }
}

#pragma warning restore 1591
