namespace Melrilix.Galdalin.Portal.Services.PortalAdmin {
    #pragma warning disable 1591
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="GaldalinClientIDMapping", Namespace="http://Galdalin.Net/Portal/GaldalinClientIDMapping")]
    [System.SerializableAttribute()]
    public partial class GaldalinClientIDMapping : EntityObject {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ClientNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ErrorField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool HasErrorOrWarningField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string GaldalinClientIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string GaldalinClientSubIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long PortalIntIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string PortalNameField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ClientName {
            get {
                return this.ClientNameField;
            }
            set {
                if ((object.ReferenceEquals(this.ClientNameField, value) != true)) {
                    this.ClientNameField = value;
                    this.RaisePropertyChanged("ClientName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Error {
            get {
                return this.ErrorField;
            }
            set {
                if ((object.ReferenceEquals(this.ErrorField, value) != true)) {
                    this.ErrorField = value;
                    this.RaisePropertyChanged("Error");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool HasErrorOrWarning {
            get {
                return this.HasErrorOrWarningField;
            }
            set {
                if ((this.HasErrorOrWarningField.Equals(value) != true)) {
                    this.HasErrorOrWarningField = value;
                    this.RaisePropertyChanged("HasErrorOrWarning");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string GaldalinClientID {
            get {
                return this.GaldalinClientIDField;
            }
            set {
                if ((object.ReferenceEquals(this.GaldalinClientIDField, value) != true)) {
                    this.GaldalinClientIDField = value;
                    this.RaisePropertyChanged("GaldalinClientID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string GaldalinClientSubID {
            get {
                return this.GaldalinClientSubIDField;
            }
            set {
                if ((object.ReferenceEquals(this.GaldalinClientSubIDField, value) != true)) {
                    this.GaldalinClientSubIDField = value;
                    this.RaisePropertyChanged("GaldalinClientSubID");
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
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="Announcements", Namespace="http://Galdalin.Net/Portal/Announcements")]
    [System.SerializableAttribute()]
    public partial class Announcements : EntityObject {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long AncmentIntIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string BodyField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CreatedByField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime CreatedDtTmField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTime> ExpiresOnField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Guid FirmGuidField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long FirmIntIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string LastUpdatedByField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime LastUpdatedDtTmField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long PortalIntIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private AnnouncementPortalListList PortalListField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private byte[] TimestampField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string TitleField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long AncmentIntID {
            get {
                return this.AncmentIntIDField;
            }
            set {
                if ((this.AncmentIntIDField.Equals(value) != true)) {
                    this.AncmentIntIDField = value;
                    this.RaisePropertyChanged("AncmentIntID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Body {
            get {
                return this.BodyField;
            }
            set {
                if ((object.ReferenceEquals(this.BodyField, value) != true)) {
                    this.BodyField = value;
                    this.RaisePropertyChanged("Body");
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
        public AnnouncementPortalListList PortalList {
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
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="FirmConfiguration", Namespace="http://Galdalin.Net/Portal/FirmConfiguration")]
    [System.SerializableAttribute()]
    public partial class FirmConfiguration : EntityObject {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool AllowElevatedPermissionFlgField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool AllowFileApprovalFlgField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool AllowPortalSelectionFlgField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long FirmConfigIntIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long FirmIntIDField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool AllowElevatedPermissionFlg {
            get {
                return this.AllowElevatedPermissionFlgField;
            }
            set {
                if ((this.AllowElevatedPermissionFlgField.Equals(value) != true)) {
                    this.AllowElevatedPermissionFlgField = value;
                    this.RaisePropertyChanged("AllowElevatedPermissionFlg");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool AllowFileApprovalFlg {
            get {
                return this.AllowFileApprovalFlgField;
            }
            set {
                if ((this.AllowFileApprovalFlgField.Equals(value) != true)) {
                    this.AllowFileApprovalFlgField = value;
                    this.RaisePropertyChanged("AllowFileApprovalFlg");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool AllowPortalSelectionFlg {
            get {
                return this.AllowPortalSelectionFlgField;
            }
            set {
                if ((this.AllowPortalSelectionFlgField.Equals(value) != true)) {
                    this.AllowPortalSelectionFlgField = value;
                    this.RaisePropertyChanged("AllowPortalSelectionFlg");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long FirmConfigIntID {
            get {
                return this.FirmConfigIntIDField;
            }
            set {
                if ((this.FirmConfigIntIDField.Equals(value) != true)) {
                    this.FirmConfigIntIDField = value;
                    this.RaisePropertyChanged("FirmConfigIntID");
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
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="LicenseUsed", Namespace="http://Galdalin.Net/Portal/LicenseUsed")]
    [System.SerializableAttribute()]
    public partial class LicenseUsed : EntityObject {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string AccountIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long ActiveField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long DeletedField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long FirmIntIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long InactiveField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long InternalDeletedField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long InternalQuantityField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long LicenseUsedIntIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private PortalType PortalTypeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private ProductType ProductTypeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long QuantityField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long UsedField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string AccountID {
            get {
                return this.AccountIDField;
            }
            set {
                if ((object.ReferenceEquals(this.AccountIDField, value) != true)) {
                    this.AccountIDField = value;
                    this.RaisePropertyChanged("AccountID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long Active {
            get {
                return this.ActiveField;
            }
            set {
                if ((this.ActiveField.Equals(value) != true)) {
                    this.ActiveField = value;
                    this.RaisePropertyChanged("Active");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long Deleted {
            get {
                return this.DeletedField;
            }
            set {
                if ((this.DeletedField.Equals(value) != true)) {
                    this.DeletedField = value;
                    this.RaisePropertyChanged("Deleted");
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
        public long Inactive {
            get {
                return this.InactiveField;
            }
            set {
                if ((this.InactiveField.Equals(value) != true)) {
                    this.InactiveField = value;
                    this.RaisePropertyChanged("Inactive");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long InternalDeleted {
            get {
                return this.InternalDeletedField;
            }
            set {
                if ((this.InternalDeletedField.Equals(value) != true)) {
                    this.InternalDeletedField = value;
                    this.RaisePropertyChanged("InternalDeleted");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long InternalQuantity {
            get {
                return this.InternalQuantityField;
            }
            set {
                if ((this.InternalQuantityField.Equals(value) != true)) {
                    this.InternalQuantityField = value;
                    this.RaisePropertyChanged("InternalQuantity");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long LicenseUsedIntID {
            get {
                return this.LicenseUsedIntIDField;
            }
            set {
                if ((this.LicenseUsedIntIDField.Equals(value) != true)) {
                    this.LicenseUsedIntIDField = value;
                    this.RaisePropertyChanged("LicenseUsedIntID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public PortalType PortalType {
            get {
                return this.PortalTypeField;
            }
            set {
                if ((this.PortalTypeField.Equals(value) != true)) {
                    this.PortalTypeField = value;
                    this.RaisePropertyChanged("PortalType");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ProductType ProductType {
            get {
                return this.ProductTypeField;
            }
            set {
                if ((this.ProductTypeField.Equals(value) != true)) {
                    this.ProductTypeField = value;
                    this.RaisePropertyChanged("ProductType");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long Quantity {
            get {
                return this.QuantityField;
            }
            set {
                if ((this.QuantityField.Equals(value) != true)) {
                    this.QuantityField = value;
                    this.RaisePropertyChanged("Quantity");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long Used {
            get {
                return this.UsedField;
            }
            set {
                if ((this.UsedField.Equals(value) != true)) {
                    this.UsedField = value;
                    this.RaisePropertyChanged("Used");
                }
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="TaxMapping", Namespace="http://Galdalin.Net/Portal/TaxMapping")]
    [System.SerializableAttribute()]
    public partial class TaxMapping : EntityObject {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long FirmIntIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string NamingFormatField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long TaxMappingIntIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string TaxReturnTypeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string TaxReturnTypeDisplayNameField;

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
        public string NamingFormat {
            get {
                return this.NamingFormatField;
            }
            set {
                if ((object.ReferenceEquals(this.NamingFormatField, value) != true)) {
                    this.NamingFormatField = value;
                    this.RaisePropertyChanged("NamingFormat");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long TaxMappingIntID {
            get {
                return this.TaxMappingIntIDField;
            }
            set {
                if ((this.TaxMappingIntIDField.Equals(value) != true)) {
                    this.TaxMappingIntIDField = value;
                    this.RaisePropertyChanged("TaxMappingIntID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string TaxReturnType {
            get {
                return this.TaxReturnTypeField;
            }
            set {
                if ((object.ReferenceEquals(this.TaxReturnTypeField, value) != true)) {
                    this.TaxReturnTypeField = value;
                    this.RaisePropertyChanged("TaxReturnType");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string TaxReturnTypeDisplayName {
            get {
                return this.TaxReturnTypeDisplayNameField;
            }
            set {
                if ((object.ReferenceEquals(this.TaxReturnTypeDisplayNameField, value) != true)) {
                    this.TaxReturnTypeDisplayNameField = value;
                    this.RaisePropertyChanged("TaxReturnTypeDisplayName");
                }
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="UserAccessAuditResultEntity", Namespace="http://Galdalin.Net/Portal/UserAccessAuditResultEntity")]
    [System.SerializableAttribute()]
    public partial class UserAccessAuditResultEntity : EntityObject {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private LastLoginAccessList LastLoginAccessListField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private UserAccessAuditList UerAccessAuditListField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public LastLoginAccessList LastLoginAccessList {
            get {
                return this.LastLoginAccessListField;
            }
            set {
                if ((object.ReferenceEquals(this.LastLoginAccessListField, value) != true)) {
                    this.LastLoginAccessListField = value;
                    this.RaisePropertyChanged("LastLoginAccessList");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public UserAccessAuditList UerAccessAuditList {
            get {
                return this.UerAccessAuditListField;
            }
            set {
                if ((object.ReferenceEquals(this.UerAccessAuditListField, value) != true)) {
                    this.UerAccessAuditListField = value;
                    this.RaisePropertyChanged("UerAccessAuditList");
                }
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="LastLoginAccess", Namespace="http://Galdalin.Net/Portal/LastLoginAccess")]
    [System.SerializableAttribute()]
    public partial class LastLoginAccess : EntityObject {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime LastLoginDateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string LoginIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long UserIntIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string UserNameField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime LastLoginDate {
            get {
                return this.LastLoginDateField;
            }
            set {
                if ((this.LastLoginDateField.Equals(value) != true)) {
                    this.LastLoginDateField = value;
                    this.RaisePropertyChanged("LastLoginDate");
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
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ImportResult", Namespace="http://Galdalin.Net/Portal/ImportResult")]
    [System.SerializableAttribute()]
    public partial class ImportResult : EntityObject {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string LogFileStringField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private ImportPortalList importErrorsField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string LogFileString {
            get {
                return this.LogFileStringField;
            }
            set {
                if ((object.ReferenceEquals(this.LogFileStringField, value) != true)) {
                    this.LogFileStringField = value;
                    this.RaisePropertyChanged("LogFileString");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ImportPortalList importErrors {
            get {
                return this.importErrorsField;
            }
            set {
                if ((object.ReferenceEquals(this.importErrorsField, value) != true)) {
                    this.importErrorsField = value;
                    this.RaisePropertyChanged("importErrors");
                }
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="FirmLogo", Namespace="http://Galdalin.Net/Portal/FirmLogo")]
    [System.SerializableAttribute()]
    public partial class FirmLogo : EntityObject {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int AccountIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CustomFirmNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Guid FirmGuidField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long FirmIntIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long FirmLogoIntIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string FirmSettingField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private char IsPortalLicenseField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private byte[] LargeLogoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string LargeLogoBase64StrField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private byte[] SmallLogoField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SmallLogoBase64StrField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int AccountID {
            get {
                return this.AccountIDField;
            }
            set {
                if ((this.AccountIDField.Equals(value) != true)) {
                    this.AccountIDField = value;
                    this.RaisePropertyChanged("AccountID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CustomFirmName {
            get {
                return this.CustomFirmNameField;
            }
            set {
                if ((object.ReferenceEquals(this.CustomFirmNameField, value) != true)) {
                    this.CustomFirmNameField = value;
                    this.RaisePropertyChanged("CustomFirmName");
                }
            }
        }
        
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
        public long FirmLogoIntID {
            get {
                return this.FirmLogoIntIDField;
            }
            set {
                if ((this.FirmLogoIntIDField.Equals(value) != true)) {
                    this.FirmLogoIntIDField = value;
                    this.RaisePropertyChanged("FirmLogoIntID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string FirmSetting {
            get {
                return this.FirmSettingField;
            }
            set {
                if ((object.ReferenceEquals(this.FirmSettingField, value) != true)) {
                    this.FirmSettingField = value;
                    this.RaisePropertyChanged("FirmSetting");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public char IsPortalLicense {
            get {
                return this.IsPortalLicenseField;
            }
            set {
                if ((this.IsPortalLicenseField.Equals(value) != true)) {
                    this.IsPortalLicenseField = value;
                    this.RaisePropertyChanged("IsPortalLicense");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte[] LargeLogo {
            get {
                return this.LargeLogoField;
            }
            set {
                if ((object.ReferenceEquals(this.LargeLogoField, value) != true)) {
                    this.LargeLogoField = value;
                    this.RaisePropertyChanged("LargeLogo");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string LargeLogoBase64Str {
            get {
                return this.LargeLogoBase64StrField;
            }
            set {
                if ((object.ReferenceEquals(this.LargeLogoBase64StrField, value) != true)) {
                    this.LargeLogoBase64StrField = value;
                    this.RaisePropertyChanged("LargeLogoBase64Str");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte[] SmallLogo {
            get {
                return this.SmallLogoField;
            }
            set {
                if ((object.ReferenceEquals(this.SmallLogoField, value) != true)) {
                    this.SmallLogoField = value;
                    this.RaisePropertyChanged("SmallLogo");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SmallLogoBase64Str {
            get {
                return this.SmallLogoBase64StrField;
            }
            set {
                if ((object.ReferenceEquals(this.SmallLogoBase64StrField, value) != true)) {
                    this.SmallLogoBase64StrField = value;
                    this.RaisePropertyChanged("SmallLogoBase64Str");
                }
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="UserAuditActivityReport", Namespace="http://Galdalin.Net/Portal/UserAuditActivityReport")]
    [System.SerializableAttribute()]
    public partial class UserAuditActivityReport : EntityObject {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private char AllActivityField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long FirmIntIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private char ForArchiveField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime FromField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime PriorToSpecField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime SinceSpecField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime ToField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string UserEntityAuditTypeCdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private longList UsersField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public char AllActivity {
            get {
                return this.AllActivityField;
            }
            set {
                if ((this.AllActivityField.Equals(value) != true)) {
                    this.AllActivityField = value;
                    this.RaisePropertyChanged("AllActivity");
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
        public char ForArchive {
            get {
                return this.ForArchiveField;
            }
            set {
                if ((this.ForArchiveField.Equals(value) != true)) {
                    this.ForArchiveField = value;
                    this.RaisePropertyChanged("ForArchive");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime From {
            get {
                return this.FromField;
            }
            set {
                if ((this.FromField.Equals(value) != true)) {
                    this.FromField = value;
                    this.RaisePropertyChanged("From");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime PriorToSpec {
            get {
                return this.PriorToSpecField;
            }
            set {
                if ((this.PriorToSpecField.Equals(value) != true)) {
                    this.PriorToSpecField = value;
                    this.RaisePropertyChanged("PriorToSpec");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime SinceSpec {
            get {
                return this.SinceSpecField;
            }
            set {
                if ((this.SinceSpecField.Equals(value) != true)) {
                    this.SinceSpecField = value;
                    this.RaisePropertyChanged("SinceSpec");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime To {
            get {
                return this.ToField;
            }
            set {
                if ((this.ToField.Equals(value) != true)) {
                    this.ToField = value;
                    this.RaisePropertyChanged("To");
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
        public longList Users {
            get {
                return this.UsersField;
            }
            set {
                if ((object.ReferenceEquals(this.UsersField, value) != true)) {
                    this.UsersField = value;
                    this.RaisePropertyChanged("Users");
                }
            }
        }
    }
    #pragma warning restore 1591
}
