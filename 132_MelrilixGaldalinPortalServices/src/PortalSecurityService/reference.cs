namespace Melrilix.Galdalin.Portal.Services.PortalSecurityService {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="Firm", Namespace="http://tax-portal.example/Portal/Firm")]
    public class Firm : Melrilix.Galdalin.Portal.Services.PortalSecurityService.EntityObject {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int AccountIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string AccountStatusFlgField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool ActiveFlgField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long AxcessFirmIntIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CreatedByField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime CreatedDtTmField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<int> DiskCostField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string FirmAdminEmailField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Guid FirmGUIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long FirmIntIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string FirmNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string LastUpdatedByField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime LastUpdatedDtTmField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Melrilix.Galdalin.Portal.Services.PortalSecurityService.PortalType PortalTypeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Melrilix.Galdalin.Portal.Services.PortalSecurityService.FirmSearchType SearchTypeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private byte[] TimestampField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string WebserviceURLField;
        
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
        public string AccountStatusFlg {
            get {
                return this.AccountStatusFlgField;
            }
            set {
                if ((object.ReferenceEquals(this.AccountStatusFlgField, value) != true)) {
                    this.AccountStatusFlgField = value;
                    this.RaisePropertyChanged("AccountStatusFlg");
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
        public System.Nullable<int> DiskCost {
            get {
                return this.DiskCostField;
            }
            set {
                if ((this.DiskCostField.Equals(value) != true)) {
                    this.DiskCostField = value;
                    this.RaisePropertyChanged("DiskCost");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string FirmAdminEmail {
            get {
                return this.FirmAdminEmailField;
            }
            set {
                if ((object.ReferenceEquals(this.FirmAdminEmailField, value) != true)) {
                    this.FirmAdminEmailField = value;
                    this.RaisePropertyChanged("FirmAdminEmail");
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
        public Melrilix.Galdalin.Portal.Services.PortalSecurityService.PortalType PortalType {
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
        public Melrilix.Galdalin.Portal.Services.PortalSecurityService.FirmSearchType SearchType {
            get {
                return this.SearchTypeField;
            }
            set {
                if ((this.SearchTypeField.Equals(value) != true)) {
                    this.SearchTypeField = value;
                    this.RaisePropertyChanged("SearchType");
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
        public string WebserviceURL {
            get {
                return this.WebserviceURLField;
            }
            set {
                if ((object.ReferenceEquals(this.WebserviceURLField, value) != true)) {
                    this.WebserviceURLField = value;
                    this.RaisePropertyChanged("WebserviceURL");
                }
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="User", Namespace="http://tax-portal.example/Portal/User")]
    public class User : Melrilix.Galdalin.Portal.Services.PortalSecurityService.EntityObject {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int AccountIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool ActiveFlgField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Melrilix.Galdalin.Portal.Services.PortalSecurityService.UserAddress AddressField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool AdminFlgField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<bool> ChangePasswordFlgField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CreatedByField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime CreatedDtTmField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long DefaultFileMgmtRoleIntIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DescriptionField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string EmailAddressField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string EmailSignatureField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<bool> EnableSignatureFlgField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime EulaAcceptanceDateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string EulaAcceptanceFlgField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Guid FirmGUIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long FirmIntIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string FirstNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string LastNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string LastUpdatedByField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime LastUpdatedDtTmField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTime> LoginLockTimeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<short> NoOfBadAttemptsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string PasswordField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string PasswordHintField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string GaldalinStaffIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Melrilix.Galdalin.Portal.Services.PortalSecurityService.UserPortalList RelatedPortalListField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private byte[] TimestampField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Melrilix.Galdalin.Portal.Services.PortalSecurityService.UserArea UserAreaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Guid UserGUIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string UserIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long UserIntIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Melrilix.Galdalin.Portal.Services.PortalSecurityService.UserSecurityGroupList UserSecurityGroupsField;
        
        private bool _isSelected;
        
        private System.Nullable<System.DateTime> _accessExpiry;
        
        private Melrilix.Galdalin.Portal.Services.PortalAdmin.SecurityGroup _fileMgmtSecurityGroup;
        
        private long _defaultFileManagementGroupIntID;
        
        private Melrilix.Galdalin.Portal.Services.PortalAdmin.UserPortalBasedOn _basedOn = Melrilix.Galdalin.Portal.Services.PortalAdmin.UserPortalBasedOn.Group;
        
        private Melrilix.Galdalin.Portal.Services.PortalSecurityService.UserSecurityGroup _oldSecurityGroup;
        
        private bool _approverFlg;
        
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
        public Melrilix.Galdalin.Portal.Services.PortalSecurityService.UserAddress Address {
            get {
                return this.AddressField;
            }
            set {
                if ((object.ReferenceEquals(this.AddressField, value) != true)) {
                    this.AddressField = value;
                    this.RaisePropertyChanged("Address");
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
        public System.Nullable<bool> ChangePasswordFlg {
            get {
                return this.ChangePasswordFlgField;
            }
            set {
                if ((this.ChangePasswordFlgField.Equals(value) != true)) {
                    this.ChangePasswordFlgField = value;
                    this.RaisePropertyChanged("ChangePasswordFlg");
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
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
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
        public long DefaultFileMgmtRoleIntID {
            get {
                return this.DefaultFileMgmtRoleIntIDField;
            }
            set {
                if ((this.DefaultFileMgmtRoleIntIDField.Equals(value) != true)) {
                    this.DefaultFileMgmtRoleIntIDField = value;
                    this.RaisePropertyChanged("DefaultFileMgmtRoleIntID");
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
        public string EmailSignature {
            get {
                return this.EmailSignatureField;
            }
            set {
                if ((object.ReferenceEquals(this.EmailSignatureField, value) != true)) {
                    this.EmailSignatureField = value;
                    this.RaisePropertyChanged("EmailSignature");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<bool> EnableSignatureFlg {
            get {
                return this.EnableSignatureFlgField;
            }
            set {
                if ((this.EnableSignatureFlgField.Equals(value) != true)) {
                    this.EnableSignatureFlgField = value;
                    this.RaisePropertyChanged("EnableSignatureFlg");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.DateTime EulaAcceptanceDate {
            get {
                return this.EulaAcceptanceDateField;
            }
            set {
                if ((this.EulaAcceptanceDateField.Equals(value) != true)) {
                    this.EulaAcceptanceDateField = value;
                    this.RaisePropertyChanged("EulaAcceptanceDate");
                }
            }
        }
        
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
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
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
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<System.DateTime> LoginLockTime {
            get {
                return this.LoginLockTimeField;
            }
            set {
                if ((this.LoginLockTimeField.Equals(value) != true)) {
                    this.LoginLockTimeField = value;
                    this.RaisePropertyChanged("LoginLockTime");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<short> NoOfBadAttempts {
            get {
                return this.NoOfBadAttemptsField;
            }
            set {
                if ((this.NoOfBadAttemptsField.Equals(value) != true)) {
                    this.NoOfBadAttemptsField = value;
                    this.RaisePropertyChanged("NoOfBadAttempts");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Password {
            get {
                return this.PasswordField;
            }
            set {
                if ((object.ReferenceEquals(this.PasswordField, value) != true)) {
                    this.PasswordField = value;
                    this.RaisePropertyChanged("Password");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PasswordHint {
            get {
                return this.PasswordHintField;
            }
            set {
                if ((object.ReferenceEquals(this.PasswordHintField, value) != true)) {
                    this.PasswordHintField = value;
                    this.RaisePropertyChanged("PasswordHint");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string GaldalinStaffID {
            get {
                return this.GaldalinStaffIDField;
            }
            set {
                if ((object.ReferenceEquals(this.GaldalinStaffIDField, value) != true)) {
                    this.GaldalinStaffIDField = value;
                    this.RaisePropertyChanged("GaldalinStaffID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Melrilix.Galdalin.Portal.Services.PortalSecurityService.UserPortalList RelatedPortalList {
            get {
                return this.RelatedPortalListField;
            }
            set {
                if ((object.ReferenceEquals(this.RelatedPortalListField, value) != true)) {
                    this.RelatedPortalListField = value;
                    this.RaisePropertyChanged("RelatedPortalList");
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
        public Melrilix.Galdalin.Portal.Services.PortalSecurityService.UserArea UserArea {
            get {
                return this.UserAreaField;
            }
            set {
                if ((this.UserAreaField.Equals(value) != true)) {
                    this.UserAreaField = value;
                    this.RaisePropertyChanged("UserArea");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid UserGUID {
            get {
                return this.UserGUIDField;
            }
            set {
                if ((this.UserGUIDField.Equals(value) != true)) {
                    this.UserGUIDField = value;
                    this.RaisePropertyChanged("UserGUID");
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
        public Melrilix.Galdalin.Portal.Services.PortalSecurityService.UserSecurityGroupList UserSecurityGroups {
            get {
                return this.UserSecurityGroupsField;
            }
            set {
                if ((object.ReferenceEquals(this.UserSecurityGroupsField, value) != true)) {
                    this.UserSecurityGroupsField = value;
                    this.RaisePropertyChanged("UserSecurityGroups");
                }
            }
        }
        
        public string UserFullName {
            get {
                return FirstName + " " + LastName;
            }
        }
        
        public bool IsSelected {
            get
            {
                return this._isSelected;
            }
            set
            {
                if (this._isSelected != value) {
                    this._isSelected = value;
                    this.RaisePropertyChanged("IsSelected");
                }
            }
        }
        
        public System.Nullable<System.DateTime> AccessExpiry {
            get
            {
                return this._accessExpiry;
            }
            set
            {
                if ((this._accessExpiry.HasValue == value.HasValue)) {
                    if ((value.HasValue == false) || (this._accessExpiry.GetValueOrDefault() == value.GetValueOrDefault())) {
                        return;
                    }
                }
                this._accessExpiry = value;
                this.RaisePropertyChanged("AccessExpiry");
            }
        }
        
        public string EulaStatus {
            get
            {
                if (this.EulaAcceptanceFlg == "A")
                    return "Accepted";
                else
                    if (this.EulaAcceptanceFlg == "D")
                        return "Declined";
                return "";
            }
        }
        
        public string EulaStatusDate {
            get
            {
                var date = this.EulaAcceptanceDate.Date.ToShortDateString();
                if (this.EulaAcceptanceFlg == "A")
                    return date;
                else
                    if (this.EulaAcceptanceFlg == "D")
                        return date;
                return null;
            }
        }
        
        public Melrilix.Galdalin.Portal.Services.PortalAdmin.SecurityGroup FileMgmtSecurityGroup {
            get
            {
                return this._fileMgmtSecurityGroup;
            }
            set
            {
                if ((object.ReferenceEquals(this._fileMgmtSecurityGroup, value) != true)) {
                    this._fileMgmtSecurityGroup = value;
                    this.RaisePropertyChanged("FileMgmtSecurityGroup");
                }
            }
        }
        
        public long DefaultFileManagementGroupIntID {
            get
            {
                return this._defaultFileManagementGroupIntID;
            }
            set
            {
                if ((this._defaultFileManagementGroupIntID != value)) {
                    this._defaultFileManagementGroupIntID = value;
                    this.RaisePropertyChanged("DefaultFileManagementGroupIntID");
                }
            }
        }
        
        public Melrilix.Galdalin.Portal.Services.PortalAdmin.UserPortalBasedOn BasedOn {
            get
            {
                return this._basedOn;
            }
            set
            {
                if ((this._basedOn != value)) {
                    this._basedOn = value;
                    this.RaisePropertyChanged("BasedOn");
                }
            }
        }

        public Melrilix.Galdalin.Portal.Services.PortalSecurityService.UserSecurityGroup OldSecurityGroup
        {
            get
            {
                return this._oldSecurityGroup;
            }
            set
            {
                if ((object.ReferenceEquals(this._oldSecurityGroup, value) != true))
                {
                    this._oldSecurityGroup = value;
                    this.RaisePropertyChanged("OldSecurityGroup");
                }
            }
        }
        
        public bool ApproverFlg {
            get {
                return this._approverFlg;
            }
            set {
                this._approverFlg = value;
                this.RaisePropertyChanged("ApproverFlg");
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="DeleteUser", Namespace="http://tax-portal.example/Portal/DeleteUser")]
    public class DeleteUser : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long FirmIntIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Melrilix.Galdalin.Portal.Services.PortalSecurityService.UserArea UserAreaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string UserIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long UserIntIDField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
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
        public Melrilix.Galdalin.Portal.Services.PortalSecurityService.UserArea UserArea {
            get {
                return this.UserAreaField;
            }
            set {
                if ((this.UserAreaField.Equals(value) != true)) {
                    this.UserAreaField = value;
                    this.RaisePropertyChanged("UserArea");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string UserId {
            get {
                return this.UserIdField;
            }
            set {
                if ((object.ReferenceEquals(this.UserIdField, value) != true)) {
                    this.UserIdField = value;
                    this.RaisePropertyChanged("UserId");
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

        public event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            global::System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
