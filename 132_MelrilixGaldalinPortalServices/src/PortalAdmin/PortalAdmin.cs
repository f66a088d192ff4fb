namespace Melrilix.Galdalin.Portal.Services.PortalAdmin {
    using System.Runtime.Serialization;
    
    
    /// <summary>
    /// Indicates the password hint or security question in the Reset Password data entry form.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="LuPasswordQuestion", Namespace="http://Galdalin.Net/Portal/LuPasswordQuestion")]
    [System.SerializableAttribute()]
    public class LuPasswordQuestion : EntityObject {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string QuestionField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long QuestionIntIDField;
        
        /// <summary>
        /// Stores the description of the security question.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Question {
            get {
                return this.QuestionField;
            }
            set {
                if ((object.ReferenceEquals(this.QuestionField, value) != true)) {
                    this.QuestionField = value;
                    this.RaisePropertyChanged("Question");
                }
            }
        }
        
        /// <summary>
        /// Stores a unique value for each security question.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long QuestionIntID {
            get {
                return this.QuestionIntIDField;
            }
            set {
                if ((this.QuestionIntIDField.Equals(value) != true)) {
                    this.QuestionIntIDField = value;
                    this.RaisePropertyChanged("QuestionIntID");
                }
            }
        }
    }
    
    /// <summary>
    /// Indicates space occupied by the portal in the database.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="StorageDetails", Namespace="http://Galdalin.Net/Portal/StorageDetails")]
    [System.SerializableAttribute()]
    public class StorageDetails : EntityObject {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long FileCountField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long FirmDiskCostField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long FirmIntIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string LicenseTypeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long PortalIntIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string PortalNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SpaceAllocatedField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long SpaceUsedField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string StorageAreaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long UserIntIDField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long FileCount {
            get {
                return this.FileCountField;
            }
            set {
                if ((this.FileCountField.Equals(value) != true)) {
                    this.FileCountField = value;
                    this.RaisePropertyChanged("FileCount");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long FirmDiskCost {
            get {
                return this.FirmDiskCostField;
            }
            set {
                if ((this.FirmDiskCostField.Equals(value) != true)) {
                    this.FirmDiskCostField = value;
                    this.RaisePropertyChanged("FirmDiskCost");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long FirmIntId {
            get {
                return this.FirmIntIdField;
            }
            set {
                if ((this.FirmIntIdField.Equals(value) != true)) {
                    this.FirmIntIdField = value;
                    this.RaisePropertyChanged("FirmIntId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string LicenseType {
            get {
                return this.LicenseTypeField;
            }
            set {
                if ((object.ReferenceEquals(this.LicenseTypeField, value) != true)) {
                    this.LicenseTypeField = value;
                    this.RaisePropertyChanged("LicenseType");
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
        public string SpaceAllocated {
            get {
                return this.SpaceAllocatedField;
            }
            set {
                if ((object.ReferenceEquals(this.SpaceAllocatedField, value) != true)) {
                    this.SpaceAllocatedField = value;
                    this.RaisePropertyChanged("SpaceAllocated");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long SpaceUsed {
            get {
                return this.SpaceUsedField;
            }
            set {
                if ((this.SpaceUsedField.Equals(value) != true)) {
                    this.SpaceUsedField = value;
                    this.RaisePropertyChanged("SpaceUsed");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string StorageArea {
            get {
                return this.StorageAreaField;
            }
            set {
                if ((object.ReferenceEquals(this.StorageAreaField, value) != true)) {
                    this.StorageAreaField = value;
                    this.RaisePropertyChanged("StorageArea");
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
    
    /// <summary>
    /// Indicates the details of the Firm User Entity Audit table.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="LuUserEntityAuditType", Namespace="http://Galdalin.Net/Portal/LuUserEntityAuditType")]
    [System.SerializableAttribute()]
    public class LuUserEntityAuditType : EntityObject {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string NameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string UserEntityAuditTypeCdField;
        
        /// <summary>
        /// Indicates the Name.
        /// </summary>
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
        
        /// <summary>
        /// Indicates the User Entity Audit Type Cd.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string UserEntityAuditTypeCd {
            get {
                return this.UserEntityAuditTypeCdField;
            }
            set {
                if ((object.ReferenceEquals(this.UserEntityAuditTypeCdField, value) != true)) {
                    this.UserEntityAuditTypeCdField = value;
                    this.RaisePropertyChanged("UserEntityAuditTypeCd");
                }
            }
        }
    }
    
    /// <summary>
    /// Indicates the details of the Security Group table
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SecurityGroup", Namespace="http://Galdalin.Net/Portal/SecurityGroup")]
    [System.SerializableAttribute()]
    public class SecurityGroup : EntityObject {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CreatedByField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime CreatedDtTmField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CreatedNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DescriptionField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long FirmIntIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool FullRightsFlgField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool IsUserMappedField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string LastUpdatedByField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime LastUpdatedDtTmField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string LastUpdatedNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string NameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<long> PortalIntIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private SecurityGroupDetailList SecurityGroupDetailsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long SecurityGroupIntIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private SecurityGroupType SecurityGroupTypeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private byte[] TimestampField;
        
        /// <summary>
        /// Indicates the created by.
        /// </summary>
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
        
        /// <summary>
        /// The date on which security group is created.
        /// </summary>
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
        
        /// <summary>
        /// Indicates the created by name.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CreatedName {
            get {
                return this.CreatedNameField;
            }
            set {
                if ((object.ReferenceEquals(this.CreatedNameField, value) != true)) {
                    this.CreatedNameField = value;
                    this.RaisePropertyChanged("CreatedName");
                }
            }
        }
        
        /// <summary>
        /// Indicates the Description.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Description {
            get {
                return this.DescriptionField;
            }
            set {
                if ((object.ReferenceEquals(this.DescriptionField, value) != true)) {
                    this.DescriptionField = value;
                    this.RaisePropertyChanged("Description");
                }
            }
        }
        
        /// <summary>
        /// Indicates the firm internal id.
        /// </summary>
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
        
        /// <summary>
        /// Indicates the FullRights Flag.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool FullRightsFlg {
            get {
                return this.FullRightsFlgField;
            }
            set {
                if ((this.FullRightsFlgField.Equals(value) != true)) {
                    this.FullRightsFlgField = value;
                    this.RaisePropertyChanged("FullRightsFlg");
                }
            }
        }
        
        /// <summary>
        /// Indicates whether group is mapped to user.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsUserMapped {
            get {
                return this.IsUserMappedField;
            }
            set {
                if ((this.IsUserMappedField.Equals(value) != true)) {
                    this.IsUserMappedField = value;
                    this.RaisePropertyChanged("IsUserMapped");
                }
            }
        }
        
        /// <summary>
        /// Indicates the last updated by.
        /// </summary>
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
        
        /// <summary>
        /// The date the on which the security group was last updated.
        /// </summary>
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
        
        /// <summary>
        /// Indicates the last updated by name.
        /// </summary>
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
        
        /// <summary>
        /// Indicates the Name.
        /// </summary>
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
        
        /// <summary>
        /// Indicates the portal internal id.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<long> PortalIntID {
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
        
        /// <summary>
        /// Indicates the detail records of the security group.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public SecurityGroupDetailList SecurityGroupDetails {
            get {
                return this.SecurityGroupDetailsField;
            }
            set {
                if ((object.ReferenceEquals(this.SecurityGroupDetailsField, value) != true)) {
                    this.SecurityGroupDetailsField = value;
                    this.RaisePropertyChanged("SecurityGroupDetails");
                }
            }
        }
        
        /// <summary>
        /// Indicates the ID of the record in the Security Group table.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long SecurityGroupIntID {
            get {
                return this.SecurityGroupIntIDField;
            }
            set {
                if ((this.SecurityGroupIntIDField.Equals(value) != true)) {
                    this.SecurityGroupIntIDField = value;
                    this.RaisePropertyChanged("SecurityGroupIntID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public SecurityGroupType SecurityGroupType {
            get {
                return this.SecurityGroupTypeField;
            }
            set {
                if ((this.SecurityGroupTypeField.Equals(value) != true)) {
                    this.SecurityGroupTypeField = value;
                    this.RaisePropertyChanged("SecurityGroupType");
                }
            }
        }
        
        /// <summary>
        /// Indicates the timestamp.
        /// </summary>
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
    
    /// <summary>
    /// Indicates the details of the Security Group Detail table.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SecurityGroupDetail", Namespace="http://Galdalin.Net/Portal/SecurityGroupDetail")]
    [System.SerializableAttribute()]
    public class SecurityGroupDetail : EntityObject {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Permission AddField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private SecurityArea AreaCodeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CreatedByField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime CreatedDtTmField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Permission DeleteField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Permission EditField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string LastUpdatedByField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime LastUpdatedDtTmField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private byte LevelField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int ModuleCodeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ModuleNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long PortalIntIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long SecurityGroupDetailIntIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long SecurityGroupIntIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int SeqNoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private byte[] TimestampField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string TypeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Permission ViewField;
        
        /// <summary>
        /// Indicates whether the add permission is on.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Permission Add {
            get {
                return this.AddField;
            }
            set {
                if ((this.AddField.Equals(value) != true)) {
                    this.AddField = value;
                    this.RaisePropertyChanged("Add");
                }
            }
        }
        
        /// <summary>
        /// Indicates the area code.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public SecurityArea AreaCode {
            get {
                return this.AreaCodeField;
            }
            set {
                if ((this.AreaCodeField.Equals(value) != true)) {
                    this.AreaCodeField = value;
                    this.RaisePropertyChanged("AreaCode");
                }
            }
        }
        
        /// <summary>
        /// Indicates the created by.
        /// </summary>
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
        
        /// <summary>
        /// The date on which the record is created.
        /// </summary>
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
        
        /// <summary>
        /// Indicates whether the delete permission is on.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Permission Delete {
            get {
                return this.DeleteField;
            }
            set {
                if ((this.DeleteField.Equals(value) != true)) {
                    this.DeleteField = value;
                    this.RaisePropertyChanged("Delete");
                }
            }
        }
        
        /// <summary>
        /// Indicates whether the edit permission is on.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Permission Edit {
            get {
                return this.EditField;
            }
            set {
                if ((this.EditField.Equals(value) != true)) {
                    this.EditField = value;
                    this.RaisePropertyChanged("Edit");
                }
            }
        }
        
        /// <summary>
        /// Indicates the last updated by.
        /// </summary>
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
        
        /// <summary>
        /// The date on which the record was last updated.
        /// </summary>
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
        
        /// <summary>
        /// Indicates the level.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte Level {
            get {
                return this.LevelField;
            }
            set {
                if ((this.LevelField.Equals(value) != true)) {
                    this.LevelField = value;
                    this.RaisePropertyChanged("Level");
                }
            }
        }
        
        /// <summary>
        /// Indicates the module code.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int ModuleCode {
            get {
                return this.ModuleCodeField;
            }
            set {
                if ((this.ModuleCodeField.Equals(value) != true)) {
                    this.ModuleCodeField = value;
                    this.RaisePropertyChanged("ModuleCode");
                }
            }
        }
        
        /// <summary>
        /// Indicates the module name.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ModuleName {
            get {
                return this.ModuleNameField;
            }
            set {
                if ((object.ReferenceEquals(this.ModuleNameField, value) != true)) {
                    this.ModuleNameField = value;
                    this.RaisePropertyChanged("ModuleName");
                }
            }
        }
        
        /// <summary>
        /// Indicates the portal internal id.
        /// </summary>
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
        
        /// <summary>
        /// Indicates the ID of the security group detail record.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long SecurityGroupDetailIntID {
            get {
                return this.SecurityGroupDetailIntIDField;
            }
            set {
                if ((this.SecurityGroupDetailIntIDField.Equals(value) != true)) {
                    this.SecurityGroupDetailIntIDField = value;
                    this.RaisePropertyChanged("SecurityGroupDetailIntID");
                }
            }
        }
        
        /// <summary>
        /// Indicates the ID of the Security Group record in the Security Group table.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long SecurityGroupIntID {
            get {
                return this.SecurityGroupIntIDField;
            }
            set {
                if ((this.SecurityGroupIntIDField.Equals(value) != true)) {
                    this.SecurityGroupIntIDField = value;
                    this.RaisePropertyChanged("SecurityGroupIntID");
                }
            }
        }
        
        /// <summary>
        /// Indicates the sequence number.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int SeqNo {
            get {
                return this.SeqNoField;
            }
            set {
                if ((this.SeqNoField.Equals(value) != true)) {
                    this.SeqNoField = value;
                    this.RaisePropertyChanged("SeqNo");
                }
            }
        }
        
        /// <summary>
        /// Indicates the timestamp.
        /// </summary>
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
        
        /// <summary>
        /// Indicates the type.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Type {
            get {
                return this.TypeField;
            }
            set {
                if ((object.ReferenceEquals(this.TypeField, value) != true)) {
                    this.TypeField = value;
                    this.RaisePropertyChanged("Type");
                }
            }
        }
        
        /// <summary>
        /// Indicates whether the view permission is on.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Permission View {
            get {
                return this.ViewField;
            }
            set {
                if ((this.ViewField.Equals(value) != true)) {
                    this.ViewField = value;
                    this.RaisePropertyChanged("View");
                }
            }
        }
    }
    
    /// <summary>
    /// Indicates the details of the Folder Retention table.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="FolderRetention", Namespace="http://Galdalin.Net/Portal/FolderRetention")]
    [System.SerializableAttribute()]
    public class FolderRetention : EntityObject {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Guid BasedOnFolderField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<short> FileExpiryField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long FirmIntIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Guid FolderGuidField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long FolderRetentionIntIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string PeriodTypeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long PortalIntIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool SetFolderRetentionForExistingFilesField;
        
        /// <summary>
        /// Indicates an Id which the retention is based on.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid BasedOnFolder {
            get {
                return this.BasedOnFolderField;
            }
            set {
                if ((this.BasedOnFolderField.Equals(value) != true)) {
                    this.BasedOnFolderField = value;
                    this.RaisePropertyChanged("BasedOnFolder");
                }
            }
        }
        
        /// <summary>
        /// Indicates expiry for a files.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<short> FileExpiry {
            get {
                return this.FileExpiryField;
            }
            set {
                if ((this.FileExpiryField.Equals(value) != true)) {
                    this.FileExpiryField = value;
                    this.RaisePropertyChanged("FileExpiry");
                }
            }
        }
        
        /// <summary>
        /// Indicates the firm internal id.
        /// </summary>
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
        
        /// <summary>
        /// Indicates the unique ID of the folder.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid FolderGuid {
            get {
                return this.FolderGuidField;
            }
            set {
                if ((this.FolderGuidField.Equals(value) != true)) {
                    this.FolderGuidField = value;
                    this.RaisePropertyChanged("FolderGuid");
                }
            }
        }
        
        /// <summary>
        /// Indicates the unique ID for each record.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long FolderRetentionIntID {
            get {
                return this.FolderRetentionIntIDField;
            }
            set {
                if ((this.FolderRetentionIntIDField.Equals(value) != true)) {
                    this.FolderRetentionIntIDField = value;
                    this.RaisePropertyChanged("FolderRetentionIntID");
                }
            }
        }
        
        /// <summary>
        /// Indicates the period type.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PeriodType {
            get {
                return this.PeriodTypeField;
            }
            set {
                if ((object.ReferenceEquals(this.PeriodTypeField, value) != true)) {
                    this.PeriodTypeField = value;
                    this.RaisePropertyChanged("PeriodType");
                }
            }
        }
        
        /// <summary>
        /// Indicates the portal internal id.
        /// </summary>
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
        
        /// <summary>
        /// Indicates the set folder retention for existing files.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool SetFolderRetentionForExistingFiles {
            get {
                return this.SetFolderRetentionForExistingFilesField;
            }
            set {
                if ((this.SetFolderRetentionForExistingFilesField.Equals(value) != true)) {
                    this.SetFolderRetentionForExistingFilesField = value;
                    this.RaisePropertyChanged("SetFolderRetentionForExistingFiles");
                }
            }
        }
    }
}
