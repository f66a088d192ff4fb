namespace Melrilix.Galdalin.Portal.Services.PortalAdmin {
    using System;
    
    
    [System.Runtime.Serialization.DataContractAttribute(Name="Task", Namespace="http://Galdalin.Net/Portal/Task")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    public class Task : EntityObject {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long CreatedByIntIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime CreatedDtTmField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CreatedUserField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CreatedUserEmailAddressField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DetailsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime DueDateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long FirmIntIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long LastUpdatedByIntIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime LastUpdatedDtTmField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Melrilix.Galdalin.Portal.Services.PortalAdmin.TaskAssignedList TaskAssignedField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long TaskIntIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private byte[] TimestampField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string TitleField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long CreatedByIntID {
            get {
                return this.CreatedByIntIDField;
            }
            set {
                if ((this.CreatedByIntIDField.Equals(value) != true)) {
                    this.CreatedByIntIDField = value;
                    this.RaisePropertyChanged("CreatedByIntID");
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
        public string CreatedUser {
            get {
                return this.CreatedUserField;
            }
            set {
                if ((object.ReferenceEquals(this.CreatedUserField, value) != true)) {
                    this.CreatedUserField = value;
                    this.RaisePropertyChanged("CreatedUser");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CreatedUserEmailAddress {
            get {
                return this.CreatedUserEmailAddressField;
            }
            set {
                if ((object.ReferenceEquals(this.CreatedUserEmailAddressField, value) != true)) {
                    this.CreatedUserEmailAddressField = value;
                    this.RaisePropertyChanged("CreatedUserEmailAddress");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Details {
            get {
                return this.DetailsField;
            }
            set {
                if ((object.ReferenceEquals(this.DetailsField, value) != true)) {
                    this.DetailsField = value;
                    this.RaisePropertyChanged("Details");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime DueDate {
            get {
                return this.DueDateField;
            }
            set {
                if ((this.DueDateField.Equals(value) != true)) {
                    this.DueDateField = value;
                    this.RaisePropertyChanged("DueDate");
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
        public long LastUpdatedByIntID {
            get {
                return this.LastUpdatedByIntIDField;
            }
            set {
                if ((this.LastUpdatedByIntIDField.Equals(value) != true)) {
                    this.LastUpdatedByIntIDField = value;
                    this.RaisePropertyChanged("LastUpdatedByIntID");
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
        public Melrilix.Galdalin.Portal.Services.PortalAdmin.TaskAssignedList TaskAssigned {
            get {
                return this.TaskAssignedField;
            }
            set {
                if ((object.ReferenceEquals(this.TaskAssignedField, value) != true)) {
                    this.TaskAssignedField = value;
                    this.RaisePropertyChanged("TaskAssigned");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long TaskIntID {
            get {
                return this.TaskIntIDField;
            }
            set {
                if ((this.TaskIntIDField.Equals(value) != true)) {
                    this.TaskIntIDField = value;
                    this.RaisePropertyChanged("TaskIntID");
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
        public string Title {
            get {
                return this.TitleField;
            }
            set {
                if ((object.ReferenceEquals(this.TitleField, value) != true)) {
                    this.TitleField = value;
                    this.RaisePropertyChanged("Title");
                }
            }
        }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="TaskAssigned", Namespace="http://Galdalin.Net/Portal/TaskAssigned")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    public class TaskAssigned : EntityObject {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string AssignedUserField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string AssignedUserEmailAddressField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long AssignedUserIntIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTime> CompletedField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool HideFlgField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long TaskAssignedIntIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long TaskIntIDField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string AssignedUser {
            get {
                return this.AssignedUserField;
            }
            set {
                if ((object.ReferenceEquals(this.AssignedUserField, value) != true)) {
                    this.AssignedUserField = value;
                    this.RaisePropertyChanged("AssignedUser");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string AssignedUserEmailAddress {
            get {
                return this.AssignedUserEmailAddressField;
            }
            set {
                if ((object.ReferenceEquals(this.AssignedUserEmailAddressField, value) != true)) {
                    this.AssignedUserEmailAddressField = value;
                    this.RaisePropertyChanged("AssignedUserEmailAddress");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long AssignedUserIntID {
            get {
                return this.AssignedUserIntIDField;
            }
            set {
                if ((this.AssignedUserIntIDField.Equals(value) != true)) {
                    this.AssignedUserIntIDField = value;
                    this.RaisePropertyChanged("AssignedUserIntID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> Completed {
            get {
                return this.CompletedField;
            }
            set {
                if ((this.CompletedField.Equals(value) != true)) {
                    this.CompletedField = value;
                    this.RaisePropertyChanged("Completed");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool HideFlg {
            get {
                return this.HideFlgField;
            }
            set {
                if ((this.HideFlgField.Equals(value) != true)) {
                    this.HideFlgField = value;
                    this.RaisePropertyChanged("HideFlg");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long TaskAssignedIntID {
            get {
                return this.TaskAssignedIntIDField;
            }
            set {
                if ((this.TaskAssignedIntIDField.Equals(value) != true)) {
                    this.TaskAssignedIntIDField = value;
                    this.RaisePropertyChanged("TaskAssignedIntID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long TaskIntID {
            get {
                return this.TaskIntIDField;
            }
            set {
                if ((this.TaskIntIDField.Equals(value) != true)) {
                    this.TaskIntIDField = value;
                    this.RaisePropertyChanged("TaskIntID");
                }
            }
        }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="DiskSpace", Namespace="http://Galdalin.Net/Portal/DiskSpace")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    public class DiskSpace : EntityObject {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long ClientDiskCostField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long ClientSpaceAvailableField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long ClientSpaceUsedField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long CollaborationDiskCostField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long CollaborationSpaceAvailableField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long CollaborationSpaceUsedField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long FirmDiskCostField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long FirmDiskSpaceUsedField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long FirmIntIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string LicenseTypeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long PortalIntIDField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long ClientDiskCost {
            get {
                return this.ClientDiskCostField;
            }
            set {
                if ((this.ClientDiskCostField.Equals(value) != true)) {
                    this.ClientDiskCostField = value;
                    this.RaisePropertyChanged("ClientDiskCost");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long ClientSpaceAvailable {
            get {
                return this.ClientSpaceAvailableField;
            }
            set {
                if ((this.ClientSpaceAvailableField.Equals(value) != true)) {
                    this.ClientSpaceAvailableField = value;
                    this.RaisePropertyChanged("ClientSpaceAvailable");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long ClientSpaceUsed {
            get {
                return this.ClientSpaceUsedField;
            }
            set {
                if ((this.ClientSpaceUsedField.Equals(value) != true)) {
                    this.ClientSpaceUsedField = value;
                    this.RaisePropertyChanged("ClientSpaceUsed");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long CollaborationDiskCost {
            get {
                return this.CollaborationDiskCostField;
            }
            set {
                if ((this.CollaborationDiskCostField.Equals(value) != true)) {
                    this.CollaborationDiskCostField = value;
                    this.RaisePropertyChanged("CollaborationDiskCost");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long CollaborationSpaceAvailable {
            get {
                return this.CollaborationSpaceAvailableField;
            }
            set {
                if ((this.CollaborationSpaceAvailableField.Equals(value) != true)) {
                    this.CollaborationSpaceAvailableField = value;
                    this.RaisePropertyChanged("CollaborationSpaceAvailable");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long CollaborationSpaceUsed {
            get {
                return this.CollaborationSpaceUsedField;
            }
            set {
                if ((this.CollaborationSpaceUsedField.Equals(value) != true)) {
                    this.CollaborationSpaceUsedField = value;
                    this.RaisePropertyChanged("CollaborationSpaceUsed");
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
        public long FirmDiskSpaceUsed {
            get {
                return this.FirmDiskSpaceUsedField;
            }
            set {
                if ((this.FirmDiskSpaceUsedField.Equals(value) != true)) {
                    this.FirmDiskSpaceUsedField = value;
                    this.RaisePropertyChanged("FirmDiskSpaceUsed");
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
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="UserEntityAudit", Namespace="http://Galdalin.Net/Portal/UserEntityAudit")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    public class UserEntityAudit : EntityObject {

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime AuditDateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DescriptionField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DetailsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<long> EntityIntIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string EntityTypeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long FirmIntIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ResultField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string UserAreaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long UserEntityAuditIntIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string UserEntityAuditTypeCdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string UserIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long UserIntIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string UserNameField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime AuditDate {
            get {
                return this.AuditDateField;
            }
            set {
                if ((this.AuditDateField.Equals(value) != true)) {
                    this.AuditDateField = value;
                    this.RaisePropertyChanged("AuditDate");
                }
            }
        }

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
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Details {
            get {
                return this.DetailsField;
            }
            set {
                if ((object.ReferenceEquals(this.DetailsField, value) != true)) {
                    this.DetailsField = value;
                    this.RaisePropertyChanged("Details");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<long> EntityIntID {
            get {
                return this.EntityIntIDField;
            }
            set {
                if ((this.EntityIntIDField.Equals(value) != true)) {
                    this.EntityIntIDField = value;
                    this.RaisePropertyChanged("EntityIntID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string EntityType {
            get {
                return this.EntityTypeField;
            }
            set {
                if ((object.ReferenceEquals(this.EntityTypeField, value) != true)) {
                    this.EntityTypeField = value;
                    this.RaisePropertyChanged("EntityType");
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
        public string Result {
            get {
                return this.ResultField;
            }
            set {
                if ((object.ReferenceEquals(this.ResultField, value) != true)) {
                    this.ResultField = value;
                    this.RaisePropertyChanged("Result");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string UserArea {
            get {
                return this.UserAreaField;
            }
            set {
                if ((object.ReferenceEquals(this.UserAreaField, value) != true)) {
                    this.UserAreaField = value;
                    this.RaisePropertyChanged("UserArea");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public long UserEntityAuditIntID {
            get {
                return this.UserEntityAuditIntIDField;
            }
            set {
                if ((this.UserEntityAuditIntIDField.Equals(value) != true)) {
                    this.UserEntityAuditIntIDField = value;
                    this.RaisePropertyChanged("UserEntityAuditIntID");
                }
            }
        }
        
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
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string UserID {
            get {
                return this.UserIDField;
            }
            set {
                if ((object.ReferenceEquals(this.UserIDField, value) != true)) {
                    this.UserIDField = value;
                    this.RaisePropertyChanged("UserID");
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
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string UserName {
            get {
                return this.UserNameField;
            }
            set {
                if ((object.ReferenceEquals(this.UserNameField, value) != true)) {
                    this.UserNameField = value;
                    this.RaisePropertyChanged("UserName");
                }
            }
        }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="AuditTrialConfig", Namespace="http://Galdalin.Net/Portal/AuditTrialConfig")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    public class AuditTrialConfig : EntityObject {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ArchieveLogTypeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Melrilix.Galdalin.Portal.Services.PortalAdmin.AuditPurgeConfigureList AuditPurgeConfigureField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long AuditTrialConfigIntIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string AuditTypeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool EnableAuditFlgField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long FirmIntIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string PurgeArchieveTypeField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ArchieveLogType {
            get {
                return this.ArchieveLogTypeField;
            }
            set {
                if ((object.ReferenceEquals(this.ArchieveLogTypeField, value) != true)) {
                    this.ArchieveLogTypeField = value;
                    this.RaisePropertyChanged("ArchieveLogType");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Melrilix.Galdalin.Portal.Services.PortalAdmin.AuditPurgeConfigureList AuditPurgeConfigure {
            get {
                return this.AuditPurgeConfigureField;
            }
            set {
                if ((object.ReferenceEquals(this.AuditPurgeConfigureField, value) != true)) {
                    this.AuditPurgeConfigureField = value;
                    this.RaisePropertyChanged("AuditPurgeConfigure");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long AuditTrialConfigIntID {
            get {
                return this.AuditTrialConfigIntIDField;
            }
            set {
                if ((this.AuditTrialConfigIntIDField.Equals(value) != true)) {
                    this.AuditTrialConfigIntIDField = value;
                    this.RaisePropertyChanged("AuditTrialConfigIntID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string AuditType {
            get {
                return this.AuditTypeField;
            }
            set {
                if ((object.ReferenceEquals(this.AuditTypeField, value) != true)) {
                    this.AuditTypeField = value;
                    this.RaisePropertyChanged("AuditType");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool EnableAuditFlg {
            get {
                return this.EnableAuditFlgField;
            }
            set {
                if ((this.EnableAuditFlgField.Equals(value) != true)) {
                    this.EnableAuditFlgField = value;
                    this.RaisePropertyChanged("EnableAuditFlg");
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
        public string PurgeArchieveType {
            get {
                return this.PurgeArchieveTypeField;
            }
            set {
                if ((object.ReferenceEquals(this.PurgeArchieveTypeField, value) != true)) {
                    this.PurgeArchieveTypeField = value;
                    this.RaisePropertyChanged("PurgeArchieveType");
                }
            }
        }
    }
}
