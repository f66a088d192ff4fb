namespace Melrilix.Galdalin.Portal.Services.PortalAdmin {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="UserPortal", Namespace="http://Galdalin.Net/Portal/UserPortal")]
    public class UserPortal : EntityObject {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int AccessCountField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime AccessDateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool ActiveFlgField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool AdminFlgField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool ApproverFlagField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private UserPortalBasedOn BasedOnField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool ClientAreaAccessFlgField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTime> ExpiryField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long FileManagmentRoleIntIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool GrantAccessField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime LastAccessDateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private LicenseType LicenseTypeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool LoggedInFlgField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool PortalActiveFlgField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.Guid> PortalGuidField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long PortalIntIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string PortalNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool PrivateAreaFlgField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.Guid> UserGuidField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long UserIntIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string UserNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long UserPortalIntIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int AccessCount {
            get {
                return this.AccessCountField;
            }
            set {
                if ((this.AccessCountField.Equals(value) != true)) {
                    this.AccessCountField = value;
                    this.RaisePropertyChanged("AccessCount");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.DateTime AccessDate {
            get {
                return this.AccessDateField;
            }
            set {
                if ((this.AccessDateField.Equals(value) != true)) {
                    this.AccessDateField = value;
                    this.RaisePropertyChanged("AccessDate");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool ActiveFlg {
            get {
                return this.ActiveFlgField;
            }
            set {
                if ((this.ActiveFlgField.Equals(value) != true)) {
                    this.ActiveFlgField = value;
                    this.RaisePropertyChanged("ActiveFlg");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool AdminFlg {
            get {
                return this.AdminFlgField;
            }
            set {
                if ((this.AdminFlgField.Equals(value) != true)) {
                    this.AdminFlgField = value;
                    this.RaisePropertyChanged("AdminFlg");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool ApproverFlag {
            get {
                return this.ApproverFlagField;
            }
            set {
                if ((this.ApproverFlagField.Equals(value) != true)) {
                    this.ApproverFlagField = value;
                    this.RaisePropertyChanged("ApproverFlag");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public UserPortalBasedOn BasedOn {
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
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<System.DateTime> Expiry {
            get {
                return this.ExpiryField;
            }
            set {
                if ((this.ExpiryField.Equals(value) != true)) {
                    this.ExpiryField = value;
                    this.RaisePropertyChanged("Expiry");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long FileManagmentRoleIntId {
            get {
                return this.FileManagmentRoleIntIdField;
            }
            set {
                if ((this.FileManagmentRoleIntIdField.Equals(value) != true)) {
                    this.FileManagmentRoleIntIdField = value;
                    this.RaisePropertyChanged("FileManagmentRoleIntId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool GrantAccess {
            get {
                return this.GrantAccessField;
            }
            set {
                if ((this.GrantAccessField.Equals(value) != true)) {
                    this.GrantAccessField = value;
                    this.RaisePropertyChanged("GrantAccess");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.DateTime LastAccessDate {
            get {
                return this.LastAccessDateField;
            }
            set {
                if ((this.LastAccessDateField.Equals(value) != true)) {
                    this.LastAccessDateField = value;
                    this.RaisePropertyChanged("LastAccessDate");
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
        public bool LoggedInFlg {
            get {
                return this.LoggedInFlgField;
            }
            set {
                if ((this.LoggedInFlgField.Equals(value) != true)) {
                    this.LoggedInFlgField = value;
                    this.RaisePropertyChanged("LoggedInFlg");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool PortalActiveFlg {
            get {
                return this.PortalActiveFlgField;
            }
            set {
                if ((this.PortalActiveFlgField.Equals(value) != true)) {
                    this.PortalActiveFlgField = value;
                    this.RaisePropertyChanged("PortalActiveFlg");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.Guid> PortalGuid {
            get {
                return this.PortalGuidField;
            }
            set {
                if ((this.PortalGuidField.Equals(value) != true)) {
                    this.PortalGuidField = value;
                    this.RaisePropertyChanged("PortalGuid");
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
        public bool PrivateAreaFlg {
            get {
                return this.PrivateAreaFlgField;
            }
            set {
                if ((this.PrivateAreaFlgField.Equals(value) != true)) {
                    this.PrivateAreaFlgField = value;
                    this.RaisePropertyChanged("PrivateAreaFlg");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.Guid> UserGuid {
            get {
                return this.UserGuidField;
            }
            set {
                if ((this.UserGuidField.Equals(value) != true)) {
                    this.UserGuidField = value;
                    this.RaisePropertyChanged("UserGuid");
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
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long UserPortalIntID {
            get {
                return this.UserPortalIntIDField;
            }
            set {
                if ((this.UserPortalIntIDField.Equals(value) != true)) {
                    this.UserPortalIntIDField = value;
                    this.RaisePropertyChanged("UserPortalIntID");
                }
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="Reminder", Namespace="http://Galdalin.Net/Portal/Reminder")]
    public class Reminder : EntityObject {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DetailsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime ReminderDateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long ReminderIntIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string TitleField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long UserIntIDField;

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
        public System.DateTime ReminderDate {
            get {
                return this.ReminderDateField;
            }
            set {
                if ((this.ReminderDateField.Equals(value) != true)) {
                    this.ReminderDateField = value;
                    this.RaisePropertyChanged("ReminderDate");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long ReminderIntID {
            get {
                return this.ReminderIntIDField;
            }
            set {
                if ((this.ReminderIntIDField.Equals(value) != true)) {
                    this.ReminderIntIDField = value;
                    this.RaisePropertyChanged("ReminderIntID");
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

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="UserAccessAudit", Namespace="http://Galdalin.Net/Portal/UserAccessAudit")]
    public class UserAccessAudit : EntityObject {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.TimeSpan DurationField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long FirmIntIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime LogOffDateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime LoginDateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string LoginIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Guid SessionPairField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long UserAccessAuditIntIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string UserAreaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long UserIntIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string UserNameField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.TimeSpan Duration {
            get {
                return this.DurationField;
            }
            set {
                if ((this.DurationField.Equals(value) != true)) {
                    this.DurationField = value;
                    this.RaisePropertyChanged("Duration");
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
        public System.DateTime LogOffDate {
            get {
                return this.LogOffDateField;
            }
            set {
                if ((this.LogOffDateField.Equals(value) != true)) {
                    this.LogOffDateField = value;
                    this.RaisePropertyChanged("LogOffDate");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime LoginDate {
            get {
                return this.LoginDateField;
            }
            set {
                if ((this.LoginDateField.Equals(value) != true)) {
                    this.LoginDateField = value;
                    this.RaisePropertyChanged("LoginDate");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string LoginID {
            get {
                return this.LoginIDField;
            }
            set {
                if ((object.ReferenceEquals(this.LoginIDField, value) != true)) {
                    this.LoginIDField = value;
                    this.RaisePropertyChanged("LoginID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid SessionPair {
            get {
                return this.SessionPairField;
            }
            set {
                if ((this.SessionPairField.Equals(value) != true)) {
                    this.SessionPairField = value;
                    this.RaisePropertyChanged("SessionPair");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long UserAccessAuditIntID {
            get {
                return this.UserAccessAuditIntIDField;
            }
            set {
                if ((this.UserAccessAuditIntIDField.Equals(value) != true)) {
                    this.UserAccessAuditIntIDField = value;
                    this.RaisePropertyChanged("UserAccessAuditIntID");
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

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="GlobalStorage", Namespace="http://Galdalin.Net/Portal/GlobalStorage")]
    public class GlobalStorage : EntityObject {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CatalogNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool DefaultFlgField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string IndexServiceURLField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string NameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long StorageIntIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string StoragePathField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private StorageAreaType StorageTypeField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CatalogName {
            get {
                return this.CatalogNameField;
            }
            set {
                if ((object.ReferenceEquals(this.CatalogNameField, value) != true)) {
                    this.CatalogNameField = value;
                    this.RaisePropertyChanged("CatalogName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool DefaultFlg {
            get {
                return this.DefaultFlgField;
            }
            set {
                if ((this.DefaultFlgField.Equals(value) != true)) {
                    this.DefaultFlgField = value;
                    this.RaisePropertyChanged("DefaultFlg");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string IndexServiceURL {
            get {
                return this.IndexServiceURLField;
            }
            set {
                if ((object.ReferenceEquals(this.IndexServiceURLField, value) != true)) {
                    this.IndexServiceURLField = value;
                    this.RaisePropertyChanged("IndexServiceURL");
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
        public long StorageIntID {
            get {
                return this.StorageIntIDField;
            }
            set {
                if ((this.StorageIntIDField.Equals(value) != true)) {
                    this.StorageIntIDField = value;
                    this.RaisePropertyChanged("StorageIntID");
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
        public StorageAreaType StorageType {
            get {
                return this.StorageTypeField;
            }
            set {
                if ((this.StorageTypeField.Equals(value) != true)) {
                    this.StorageTypeField = value;
                    this.RaisePropertyChanged("StorageType");
                }
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="PortalIntegration", Namespace="http://Galdalin.Net/Portal/PortalIntegration")]
    public class PortalIntegration : EntityObject {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Guid FirmGuidField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string IntegrationInProgressField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long IntegrationIntIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string IntegrationMessageField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string IntegrationUtcStartTimeField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid FirmGuid {
            get {
                return this.FirmGuidField;
            }
            set {
                if ((this.FirmGuidField.Equals(value) != true)) {
                    this.FirmGuidField = value;
                    this.RaisePropertyChanged("FirmGuid");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string IntegrationInProgress {
            get {
                return this.IntegrationInProgressField;
            }
            set {
                if ((object.ReferenceEquals(this.IntegrationInProgressField, value) != true)) {
                    this.IntegrationInProgressField = value;
                    this.RaisePropertyChanged("IntegrationInProgress");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long IntegrationIntID {
            get {
                return this.IntegrationIntIDField;
            }
            set {
                if ((this.IntegrationIntIDField.Equals(value) != true)) {
                    this.IntegrationIntIDField = value;
                    this.RaisePropertyChanged("IntegrationIntID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string IntegrationMessage {
            get {
                return this.IntegrationMessageField;
            }
            set {
                if ((object.ReferenceEquals(this.IntegrationMessageField, value) != true)) {
                    this.IntegrationMessageField = value;
                    this.RaisePropertyChanged("IntegrationMessage");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string IntegrationUtcStartTime {
            get {
                return this.IntegrationUtcStartTimeField;
            }
            set {
                if ((object.ReferenceEquals(this.IntegrationUtcStartTimeField, value) != true)) {
                    this.IntegrationUtcStartTimeField = value;
                    this.RaisePropertyChanged("IntegrationUtcStartTime");
                }
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="PortalApprover", Namespace="http://Galdalin.Net/Portal/PortalApprover")]
    public class PortalApprover : EntityObject {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool IsApproverField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string NameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long UserPortalIntIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsApprover {
            get {
                return this.IsApproverField;
            }
            set {
                if ((this.IsApproverField.Equals(value) != true)) {
                    this.IsApproverField = value;
                    this.RaisePropertyChanged("IsApprover");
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
        public long UserPortalIntID {
            get {
                return this.UserPortalIntIDField;
            }
            set {
                if ((this.UserPortalIntIDField.Equals(value) != true)) {
                    this.UserPortalIntIDField = value;
                    this.RaisePropertyChanged("UserPortalIntID");
                }
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="SFEStorageDetail", Namespace="http://Galdalin.Net/Portal/SFEStorageDetail")]
    public class SFEStorageDetail : EntityObject {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long StorageUsedField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public long StorageUsed {
            get {
                return this.StorageUsedField;
            }
            set {
                if ((this.StorageUsedField.Equals(value) != true)) {
                    this.StorageUsedField = value;
                    this.RaisePropertyChanged("StorageUsed");
                }
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="UserHomePagePanel", Namespace="http://Galdalin.Net/Portal/UserHomePagePanel")]
    public class UserHomePagePanel : EntityObject {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string AllowSubFoldersOnDDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string FirstLoginAfterReleaseField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string HomePagePanelsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime LastUpdatedDtTmField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int NotificationExpiryDaysField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string PortalListSortOrderField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long UserHomePagePanelIntIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long UserIntIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string AllowSubFoldersOnDD {
            get {
                return this.AllowSubFoldersOnDDField;
            }
            set {
                if ((object.ReferenceEquals(this.AllowSubFoldersOnDDField, value) != true)) {
                    this.AllowSubFoldersOnDDField = value;
                    this.RaisePropertyChanged("AllowSubFoldersOnDD");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string FirstLoginAfterRelease {
            get {
                return this.FirstLoginAfterReleaseField;
            }
            set {
                if ((object.ReferenceEquals(this.FirstLoginAfterReleaseField, value) != true)) {
                    this.FirstLoginAfterReleaseField = value;
                    this.RaisePropertyChanged("FirstLoginAfterRelease");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string HomePagePanels {
            get {
                return this.HomePagePanelsField;
            }
            set {
                if ((object.ReferenceEquals(this.HomePagePanelsField, value) != true)) {
                    this.HomePagePanelsField = value;
                    this.RaisePropertyChanged("HomePagePanels");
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
        public int NotificationExpiryDays {
            get {
                return this.NotificationExpiryDaysField;
            }
            set {
                if ((this.NotificationExpiryDaysField.Equals(value) != true)) {
                    this.NotificationExpiryDaysField = value;
                    this.RaisePropertyChanged("NotificationExpiryDays");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PortalListSortOrder {
            get {
                return this.PortalListSortOrderField;
            }
            set {
                if ((object.ReferenceEquals(this.PortalListSortOrderField, value) != true)) {
                    this.PortalListSortOrderField = value;
                    this.RaisePropertyChanged("PortalListSortOrder");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long UserHomePagePanelIntID {
            get {
                return this.UserHomePagePanelIntIDField;
            }
            set {
                if ((this.UserHomePagePanelIntIDField.Equals(value) != true)) {
                    this.UserHomePagePanelIntIDField = value;
                    this.RaisePropertyChanged("UserHomePagePanelIntID");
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

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="AccessGroupUser", Namespace="http://Galdalin.Net/Portal/AccessGroupUser")]
    public class AccessGroupUser : EntityObject {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long AccessGroupIntIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long AccessGroupUserIntIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long UserIntIDField;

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
        public long AccessGroupUserIntID {
            get {
                return this.AccessGroupUserIntIDField;
            }
            set {
                if ((this.AccessGroupUserIntIDField.Equals(value) != true)) {
                    this.AccessGroupUserIntIDField = value;
                    this.RaisePropertyChanged("AccessGroupUserIntID");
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
}
