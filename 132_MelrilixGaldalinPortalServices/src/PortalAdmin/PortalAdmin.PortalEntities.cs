namespace Melrilix.Galdalin.Portal.Services.PortalAdmin {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="PortalInformation", Namespace="http://Galdalin.Net/Portal/PortalInformation")]
    [System.SerializableAttribute()]
    public class PortalInformation : EntityObject {
        
        [System.Runtime.Serialization.OptionalField()]
        private string AccessGroupsField;
        
        [System.Runtime.Serialization.OptionalField()]
        private int AccountIDField;
        
        [System.Runtime.Serialization.OptionalField()]
        private System.Nullable<bool> ActiveFlgField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string AdminEmailAddressField;
        
        [System.Runtime.Serialization.OptionalField()]
        private long AdminUserIntIDField;
        
        [System.Runtime.Serialization.OptionalField()]
        private bool ApproverFlgField;
        
        [System.Runtime.Serialization.OptionalField()]
        private long AxcessFirmIntIDField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string BusinessPhoneField;
        
        [System.Runtime.Serialization.OptionalField()]
        private long CollaborationFolderTemplateIntIDField;

        [System.Runtime.Serialization.OptionalField()]
        private string CreatedByField;
        
        [System.Runtime.Serialization.OptionalField()]
        private System.DateTime CreatedDtTmField;
        
        [System.Runtime.Serialization.OptionalField()]
        private System.Nullable<long> DiskcostField;
        
        [System.Runtime.Serialization.OptionalField()]
        private System.Nullable<long> DocumentEntityTypeIntIDField;
        
        [System.Runtime.Serialization.OptionalField()]
        private System.Nullable<short> FileExpiryField;
        
        [System.Runtime.Serialization.OptionalField()]
        private System.Guid FirmGUIDField;
        
        [System.Runtime.Serialization.OptionalField()]
        private long FirmIntIDField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string FirmNameField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string LastUpdatedByField;
        
        [System.Runtime.Serialization.OptionalField()]
        private System.DateTime LastUpdatedDtTmField;
        
        [System.Runtime.Serialization.OptionalField()]
        private Melrilix.Galdalin.Portal.Services.PortalAdmin.LicenseType LicenseTypeField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string MobilePhoneField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string NameField;
        
        [System.Runtime.Serialization.OptionalField()]
        private long OfficeBusinessUnitIntIDField;
        
        [System.Runtime.Serialization.OptionalField()]
        private System.Nullable<Melrilix.Galdalin.Portal.Services.PortalAdmin.PeriodType> PeriodTypeField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string GaldalinClientIDField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string GaldalinClientSubIDField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string PortalAdminFirstNameField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string PortalAdminLastNameField;

        [System.Runtime.Serialization.OptionalField()]
        private System.Nullable<System.Guid> PortalGuidField;
        
        [System.Runtime.Serialization.OptionalField()]
        private long PortalIntIDField;
        
        [System.Runtime.Serialization.OptionalField()]
        private bool PrivateAreaFlgField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string PrivateAreaStoragePathField;
        
        [System.Runtime.Serialization.OptionalField()]
        private Melrilix.Galdalin.Portal.Services.PortalAdmin.UserPortalList RelatedUserListField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string SharedAreaStoragePathField;
        
        [System.Runtime.Serialization.OptionalField()]
        private byte[] TimestampField;
        
        [System.Runtime.Serialization.OptionalField()]
        private long UsedDiskSpaceField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string AccessGroups {
            get {
                return this.AccessGroupsField;
            }
            set {
                if ((object.ReferenceEquals(this.AccessGroupsField, value) != true)) {
                    this.AccessGroupsField = value;
                    this.RaisePropertyChanged("AccessGroups");
                }
            }
        }
        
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
        public System.Nullable<bool> ActiveFlg {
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
        public string AdminEmailAddress {
            get {
                return this.AdminEmailAddressField;
            }
            set {
                if ((object.ReferenceEquals(this.AdminEmailAddressField, value) != true)) {
                    this.AdminEmailAddressField = value;
                    this.RaisePropertyChanged("AdminEmailAddress");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long AdminUserIntID {
            get {
                return this.AdminUserIntIDField;
            }
            set {
                if ((this.AdminUserIntIDField.Equals(value) != true)) {
                    this.AdminUserIntIDField = value;
                    this.RaisePropertyChanged("AdminUserIntID");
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
        public long AxcessFirmIntID {
            get {
                return this.AxcessFirmIntIDField;
            }
            set {
                if ((this.AxcessFirmIntIDField.Equals(value) != true)) {
                    this.AxcessFirmIntIDField = value;
                    this.RaisePropertyChanged("AxcessFirmIntID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string BusinessPhone {
            get {
                return this.BusinessPhoneField;
            }
            set {
                if ((object.ReferenceEquals(this.BusinessPhoneField, value) != true)) {
                    this.BusinessPhoneField = value;
                    this.RaisePropertyChanged("BusinessPhone");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long CollaborationFolderTemplateIntID {
            get {
                return this.CollaborationFolderTemplateIntIDField;
            }
            set {
                if ((this.CollaborationFolderTemplateIntIDField.Equals(value) != true)) {
                    this.CollaborationFolderTemplateIntIDField = value;
                    this.RaisePropertyChanged("CollaborationFolderTemplateIntID");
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
        public System.Nullable<long> Diskcost {
            get {
                return this.DiskcostField;
            }
            set {
                if ((this.DiskcostField.Equals(value) != true)) {
                    this.DiskcostField = value;
                    this.RaisePropertyChanged("Diskcost");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<long> DocumentEntityTypeIntID {
            get {
                return this.DocumentEntityTypeIntIDField;
            }
            set {
                if ((this.DocumentEntityTypeIntIDField.Equals(value) != true)) {
                    this.DocumentEntityTypeIntIDField = value;
                    this.RaisePropertyChanged("DocumentEntityTypeIntID");
                }
            }
        }
        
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
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid FirmGUID {
            get {
                return this.FirmGUIDField;
            }
            set {
                if ((this.FirmGUIDField.Equals(value) != true)) {
                    this.FirmGUIDField = value;
                    this.RaisePropertyChanged("FirmGUID");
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
        public string FirmName {
            get {
                return this.FirmNameField;
            }
            set {
                if ((object.ReferenceEquals(this.FirmNameField, value) != true)) {
                    this.FirmNameField = value;
                    this.RaisePropertyChanged("FirmName");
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
        public string MobilePhone {
            get {
                return this.MobilePhoneField;
            }
            set {
                if ((object.ReferenceEquals(this.MobilePhoneField, value) != true)) {
                    this.MobilePhoneField = value;
                    this.RaisePropertyChanged("MobilePhone");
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
        public long OfficeBusinessUnitIntID {
            get {
                return this.OfficeBusinessUnitIntIDField;
            }
            set {
                if ((this.OfficeBusinessUnitIntIDField.Equals(value) != true)) {
                    this.OfficeBusinessUnitIntIDField = value;
                    this.RaisePropertyChanged("OfficeBusinessUnitIntID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<PeriodType> PeriodType {
            get {
                return this.PeriodTypeField;
            }
            set {
                if ((this.PeriodTypeField.Equals(value) != true)) {
                    this.PeriodTypeField = value;
                    this.RaisePropertyChanged("PeriodType");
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
        public string PortalAdminFirstName {
            get {
                return this.PortalAdminFirstNameField;
            }
            set {
                if ((object.ReferenceEquals(this.PortalAdminFirstNameField, value) != true)) {
                    this.PortalAdminFirstNameField = value;
                    this.RaisePropertyChanged("PortalAdminFirstName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PortalAdminLastName {
            get {
                return this.PortalAdminLastNameField;
            }
            set {
                if ((object.ReferenceEquals(this.PortalAdminLastNameField, value) != true)) {
                    this.PortalAdminLastNameField = value;
                    this.RaisePropertyChanged("PortalAdminLastName");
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
        public string PrivateAreaStoragePath {
            get {
                return this.PrivateAreaStoragePathField;
            }
            set {
                if ((object.ReferenceEquals(this.PrivateAreaStoragePathField, value) != true)) {
                    this.PrivateAreaStoragePathField = value;
                    this.RaisePropertyChanged("PrivateAreaStoragePath");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public UserPortalList RelatedUserList {
            get {
                return this.RelatedUserListField;
            }
            set {
                if ((object.ReferenceEquals(this.RelatedUserListField, value) != true)) {
                    this.RelatedUserListField = value;
                    this.RaisePropertyChanged("RelatedUserList");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SharedAreaStoragePath {
            get {
                return this.SharedAreaStoragePathField;
            }
            set {
                if ((object.ReferenceEquals(this.SharedAreaStoragePathField, value) != true)) {
                    this.SharedAreaStoragePathField = value;
                    this.RaisePropertyChanged("SharedAreaStoragePath");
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
        public long UsedDiskSpace {
            get {
                return this.UsedDiskSpaceField;
            }
            set {
                if ((this.UsedDiskSpaceField.Equals(value) != true)) {
                    this.UsedDiskSpaceField = value;
                    this.RaisePropertyChanged("UsedDiskSpace");
                }
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="EULAAcceptance", Namespace="http://Galdalin.Net/Portal/EULAAcceptance")]
    [System.SerializableAttribute()]
    public class EULAAcceptance : EntityObject {
        
        [System.Runtime.Serialization.OptionalField()]
        private string EulaAcceptanceFlgField;
        
        [System.Runtime.Serialization.OptionalField()]
        private long FirmIntIDField;
        
        [System.Runtime.Serialization.OptionalField()]
        private long UserIntIDField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string EulaAcceptanceFlg {
            get {
                return this.EulaAcceptanceFlgField;
            }
            set {
                if ((object.ReferenceEquals(this.EulaAcceptanceFlgField, value) != true)) {
                    this.EulaAcceptanceFlgField = value;
                    this.RaisePropertyChanged("EulaAcceptanceFlg");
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
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ImportPortal", Namespace="http://Galdalin.Net/Portal/ImportPortal")]
    [System.SerializableAttribute()]
    public class ImportPortal : EntityObject {
        
        [System.Runtime.Serialization.OptionalField()]
        private string AccessGroupsField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string ActiveField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string ApproverFlgField;
        
        [System.Runtime.Serialization.OptionalField()]
        private bool CanCreateClientAreaField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string ClientAreaField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string ClientAreaSizeField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string ErrorMessageField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string FileExpirationPeriodField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string FileExpirationUnitField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string FolderTemplateField;
        
        [System.Runtime.Serialization.OptionalField()]
        private bool HasErrorField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string GaldalinClientIDField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string GaldalinClientSubIDField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string PortalAdminEmailField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string PortalAdminFirstNameField;

        [System.Runtime.Serialization.OptionalField()]
        private string PortalAdminLastNameField;

        [System.Runtime.Serialization.OptionalField()]
        private string PortalNameField;

        [System.Runtime.Serialization.OptionalField()]
        private string WarningMessageField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string AccessGroups {
            get {
                return this.AccessGroupsField;
            }
            set {
                if ((object.ReferenceEquals(this.AccessGroupsField, value) != true)) {
                    this.AccessGroupsField = value;
                    this.RaisePropertyChanged("AccessGroups");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Active {
            get {
                return this.ActiveField;
            }
            set {
                if ((object.ReferenceEquals(this.ActiveField, value) != true)) {
                    this.ActiveField = value;
                    this.RaisePropertyChanged("Active");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ApproverFlg {
            get {
                return this.ApproverFlgField;
            }
            set {
                if ((object.ReferenceEquals(this.ApproverFlgField, value) != true)) {
                    this.ApproverFlgField = value;
                    this.RaisePropertyChanged("ApproverFlg");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool CanCreateClientArea {
            get {
                return this.CanCreateClientAreaField;
            }
            set {
                if ((this.CanCreateClientAreaField.Equals(value) != true)) {
                    this.CanCreateClientAreaField = value;
                    this.RaisePropertyChanged("CanCreateClientArea");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ClientArea {
            get {
                return this.ClientAreaField;
            }
            set {
                if ((object.ReferenceEquals(this.ClientAreaField, value) != true)) {
                    this.ClientAreaField = value;
                    this.RaisePropertyChanged("ClientArea");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ClientAreaSize {
            get {
                return this.ClientAreaSizeField;
            }
            set {
                if ((object.ReferenceEquals(this.ClientAreaSizeField, value) != true)) {
                    this.ClientAreaSizeField = value;
                    this.RaisePropertyChanged("ClientAreaSize");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ErrorMessage {
            get {
                return this.ErrorMessageField;
            }
            set {
                if ((object.ReferenceEquals(this.ErrorMessageField, value) != true)) {
                    this.ErrorMessageField = value;
                    this.RaisePropertyChanged("ErrorMessage");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string FileExpirationPeriod {
            get {
                return this.FileExpirationPeriodField;
            }
            set {
                if ((object.ReferenceEquals(this.FileExpirationPeriodField, value) != true)) {
                    this.FileExpirationPeriodField = value;
                    this.RaisePropertyChanged("FileExpirationPeriod");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string FileExpirationUnit {
            get {
                return this.FileExpirationUnitField;
            }
            set {
                if ((object.ReferenceEquals(this.FileExpirationUnitField, value) != true)) {
                    this.FileExpirationUnitField = value;
                    this.RaisePropertyChanged("FileExpirationUnit");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string FolderTemplate {
            get {
                return this.FolderTemplateField;
            }
            set {
                if ((object.ReferenceEquals(this.FolderTemplateField, value) != true)) {
                    this.FolderTemplateField = value;
                    this.RaisePropertyChanged("FolderTemplate");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool HasError {
            get {
                return this.HasErrorField;
            }
            set {
                if ((this.HasErrorField.Equals(value) != true)) {
                    this.HasErrorField = value;
                    this.RaisePropertyChanged("HasError");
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
        public string PortalAdminEmail {
            get {
                return this.PortalAdminEmailField;
            }
            set {
                if ((object.ReferenceEquals(this.PortalAdminEmailField, value) != true)) {
                    this.PortalAdminEmailField = value;
                    this.RaisePropertyChanged("PortalAdminEmail");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PortalAdminFirstName {
            get {
                return this.PortalAdminFirstNameField;
            }
            set {
                if ((object.ReferenceEquals(this.PortalAdminFirstNameField, value) != true)) {
                    this.PortalAdminFirstNameField = value;
                    this.RaisePropertyChanged("PortalAdminFirstName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PortalAdminLastName {
            get {
                return this.PortalAdminLastNameField;
            }
            set {
                if ((object.ReferenceEquals(this.PortalAdminLastNameField, value) != true)) {
                    this.PortalAdminLastNameField = value;
                    this.RaisePropertyChanged("PortalAdminLastName");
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
        public string WarningMessage {
            get {
                return this.WarningMessageField;
            }
            set {
                if ((object.ReferenceEquals(this.WarningMessageField, value) != true)) {
                    this.WarningMessageField = value;
                    this.RaisePropertyChanged("WarningMessage");
                }
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="PortalLicense", Namespace="http://Galdalin.Net/Portal/PortalLicense")]
    [System.SerializableAttribute()]
    public class PortalLicense : EntityObject {
        
        [System.Runtime.Serialization.OptionalField()]
        private bool ActiveFlgField;
        
        [System.Runtime.Serialization.OptionalField()]
        private long ClientAreaFileSizeField;
        
        [System.Runtime.Serialization.OptionalField()]
        private long ClientAreaFilesCountField;
        
        [System.Runtime.Serialization.OptionalField()]
        private long FileSizeField;
        
        [System.Runtime.Serialization.OptionalField()]
        private long FilesCountField;
        
        [System.Runtime.Serialization.OptionalField()]
        private long FirmIntIDField;
        
        [System.Runtime.Serialization.OptionalField()]
        private long FirmUsersCountField;
        
        [System.Runtime.Serialization.OptionalField()]
        private Melrilix.Galdalin.Portal.Services.PortalAdmin.LicenseType LicenseTypeField;
        
        [System.Runtime.Serialization.OptionalField()]
        private long PortalIntIDField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string PortalNameField;
        
        [System.Runtime.Serialization.OptionalField()]
        private long PortalUsersCountField;
        
        [System.Runtime.Serialization.OptionalField()]
        private bool PrivateAreaFlgField;
        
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
        public long ClientAreaFileSize {
            get {
                return this.ClientAreaFileSizeField;
            }
            set {
                if ((this.ClientAreaFileSizeField.Equals(value) != true)) {
                    this.ClientAreaFileSizeField = value;
                    this.RaisePropertyChanged("ClientAreaFileSize");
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
    }
}
