namespace Melrilix.Galdalin.Portal.Services.PortalEmailNotificationService {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="EmailEventConfiguration", Namespace="http://Galdalin.Net/Portal/EmailEventConfiguration")]
    [System.SerializableAttribute()]
    public class EmailEventConfiguration : EntityObject {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CreatedByField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime CreatedDtTmField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Melrilix.Galdalin.Portal.Services.PortalEmailNotificationService.EmailEventConfigAttachList EmailConfigAttachListField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long EmailEventConfigurationIntIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long EmailEventTemplateIntIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Melrilix.Galdalin.Portal.Services.PortalEmailNotificationService.EmailFromType EmailFromTypeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string EmailSignatureField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool EnabledFlgField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long FirmIntIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string FirmNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string FromEmailAddressField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<long> FromUserIntIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string FromUserNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string LastUpdatedByField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime LastUpdatedDtTmField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string MailEventTemplateNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Melrilix.Galdalin.Portal.Services.PortalEmailNotificationService.EmailEventConfigurationDetailList MailToListField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string Message1Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string Message2Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string Message3Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string PortalAdminEmailAddressField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long PortalIntIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string PortalNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Melrilix.Galdalin.Portal.Services.PortalEmailNotificationService.EmailPriority PriorityField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Melrilix.Galdalin.Portal.Services.PortalEmailNotificationService.EmailSendOption SendOptionField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SubjectField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private byte[] TimestampField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ToPortalEmailAddressField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<long> ToPortalUserIntIDField;
        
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
        public Melrilix.Galdalin.Portal.Services.PortalEmailNotificationService.EmailEventConfigAttachList EmailConfigAttachList {
            get {
                return this.EmailConfigAttachListField;
            }
            set {
                if ((object.ReferenceEquals(this.EmailConfigAttachListField, value) != true)) {
                    this.EmailConfigAttachListField = value;
                    this.RaisePropertyChanged("EmailConfigAttachList");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long EmailEventConfigurationIntID {
            get {
                return this.EmailEventConfigurationIntIDField;
            }
            set {
                if ((this.EmailEventConfigurationIntIDField.Equals(value) != true)) {
                    this.EmailEventConfigurationIntIDField = value;
                    this.RaisePropertyChanged("EmailEventConfigurationIntID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long EmailEventTemplateIntID {
            get {
                return this.EmailEventTemplateIntIDField;
            }
            set {
                if ((this.EmailEventTemplateIntIDField.Equals(value) != true)) {
                    this.EmailEventTemplateIntIDField = value;
                    this.RaisePropertyChanged("EmailEventTemplateIntID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Melrilix.Galdalin.Portal.Services.PortalEmailNotificationService.EmailFromType EmailFromType {
            get {
                return this.EmailFromTypeField;
            }
            set {
                if ((this.EmailFromTypeField.Equals(value) != true)) {
                    this.EmailFromTypeField = value;
                    this.RaisePropertyChanged("EmailFromType");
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
        public bool EnabledFlg {
            get {
                return this.EnabledFlgField;
            }
            set {
                if ((this.EnabledFlgField.Equals(value) != true)) {
                    this.EnabledFlgField = value;
                    this.RaisePropertyChanged("EnabledFlg");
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
        public string FromEmailAddress {
            get {
                return this.FromEmailAddressField;
            }
            set {
                if ((object.ReferenceEquals(this.FromEmailAddressField, value) != true)) {
                    this.FromEmailAddressField = value;
                    this.RaisePropertyChanged("FromEmailAddress");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<long> FromUserIntID {
            get {
                return this.FromUserIntIDField;
            }
            set {
                if ((this.FromUserIntIDField.Equals(value) != true)) {
                    this.FromUserIntIDField = value;
                    this.RaisePropertyChanged("FromUserIntID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string FromUserName {
            get {
                return this.FromUserNameField;
            }
            set {
                if ((object.ReferenceEquals(this.FromUserNameField, value) != true)) {
                    this.FromUserNameField = value;
                    this.RaisePropertyChanged("FromUserName");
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
        public string MailEventTemplateName {
            get {
                return this.MailEventTemplateNameField;
            }
            set {
                if ((object.ReferenceEquals(this.MailEventTemplateNameField, value) != true)) {
                    this.MailEventTemplateNameField = value;
                    this.RaisePropertyChanged("MailEventTemplateName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Melrilix.Galdalin.Portal.Services.PortalEmailNotificationService.EmailEventConfigurationDetailList MailToList {
            get {
                return this.MailToListField;
            }
            set {
                if ((object.ReferenceEquals(this.MailToListField, value) != true)) {
                    this.MailToListField = value;
                    this.RaisePropertyChanged("MailToList");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Message1 {
            get {
                return this.Message1Field;
            }
            set {
                if ((object.ReferenceEquals(this.Message1Field, value) != true)) {
                    this.Message1Field = value;
                    this.RaisePropertyChanged("Message1");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Message2 {
            get {
                return this.Message2Field;
            }
            set {
                if ((object.ReferenceEquals(this.Message2Field, value) != true)) {
                    this.Message2Field = value;
                    this.RaisePropertyChanged("Message2");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Message3 {
            get {
                return this.Message3Field;
            }
            set {
                if ((object.ReferenceEquals(this.Message3Field, value) != true)) {
                    this.Message3Field = value;
                    this.RaisePropertyChanged("Message3");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PortalAdminEmailAddress {
            get {
                return this.PortalAdminEmailAddressField;
            }
            set {
                if ((object.ReferenceEquals(this.PortalAdminEmailAddressField, value) != true)) {
                    this.PortalAdminEmailAddressField = value;
                    this.RaisePropertyChanged("PortalAdminEmailAddress");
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
        public Melrilix.Galdalin.Portal.Services.PortalEmailNotificationService.EmailPriority Priority {
            get {
                return this.PriorityField;
            }
            set {
                if ((this.PriorityField.Equals(value) != true)) {
                    this.PriorityField = value;
                    this.RaisePropertyChanged("Priority");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Melrilix.Galdalin.Portal.Services.PortalEmailNotificationService.EmailSendOption SendOption {
            get {
                return this.SendOptionField;
            }
            set {
                if ((this.SendOptionField.Equals(value) != true)) {
                    this.SendOptionField = value;
                    this.RaisePropertyChanged("SendOption");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Subject {
            get {
                return this.SubjectField;
            }
            set {
                if ((object.ReferenceEquals(this.SubjectField, value) != true)) {
                    this.SubjectField = value;
                    this.RaisePropertyChanged("Subject");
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
        public string ToPortalEmailAddress {
            get {
                return this.ToPortalEmailAddressField;
            }
            set {
                if ((object.ReferenceEquals(this.ToPortalEmailAddressField, value) != true)) {
                    this.ToPortalEmailAddressField = value;
                    this.RaisePropertyChanged("ToPortalEmailAddress");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<long> ToPortalUserIntID {
            get {
                return this.ToPortalUserIntIDField;
            }
            set {
                if ((this.ToPortalUserIntIDField.Equals(value) != true)) {
                    this.ToPortalUserIntIDField = value;
                    this.RaisePropertyChanged("ToPortalUserIntID");
                }
            }
        }
    }
    

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="EmailEventConfigAttach", Namespace="http://Galdalin.Net/Portal/EmailEventConfigAttach")]
    [System.SerializableAttribute()]
    public class EmailEventConfigAttach : EntityObject {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string AttachPathField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CreatedByField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime CreatedDtTmField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long EmailEventConfigAttachIntIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long EmailEventConfigurationIntIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string FileNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private byte[] FilebytesField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string LastUpdatedByField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime LastUpdatedDtTmField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private byte[] TimestampField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string AttachPath {
            get {
                return this.AttachPathField;
            }
            set {
                if ((object.ReferenceEquals(this.AttachPathField, value) != true)) {
                    this.AttachPathField = value;
                    this.RaisePropertyChanged("AttachPath");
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
        public long EmailEventConfigAttachIntID {
            get {
                return this.EmailEventConfigAttachIntIDField;
            }
            set {
                if ((this.EmailEventConfigAttachIntIDField.Equals(value) != true)) {
                    this.EmailEventConfigAttachIntIDField = value;
                    this.RaisePropertyChanged("EmailEventConfigAttachIntID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long EmailEventConfigurationIntID {
            get {
                return this.EmailEventConfigurationIntIDField;
            }
            set {
                if ((this.EmailEventConfigurationIntIDField.Equals(value) != true)) {
                    this.EmailEventConfigurationIntIDField = value;
                    this.RaisePropertyChanged("EmailEventConfigurationIntID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string FileName {
            get {
                return this.FileNameField;
            }
            set {
                if ((object.ReferenceEquals(this.FileNameField, value) != true)) {
                    this.FileNameField = value;
                    this.RaisePropertyChanged("FileName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte[] Filebytes {
            get {
                return this.FilebytesField;
            }
            set {
                if ((object.ReferenceEquals(this.FilebytesField, value) != true)) {
                    this.FilebytesField = value;
                    this.RaisePropertyChanged("Filebytes");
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
    

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="EmailEventConfigurationDetail", Namespace="http://Galdalin.Net/Portal/EmailEventConfigurationDetail")]
    [System.SerializableAttribute()]
    public class EmailEventConfigurationDetail : EntityObject {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CreatedByField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime CreatedDtTmField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Melrilix.Galdalin.Portal.Services.PortalEmailNotificationService.EmailCheckStatus DefaultStatusField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private byte DisplayOrderField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long EmailEventConfigurationDetailIntIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long EmailEventConfigurationIntIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long EmailEventTemplateDetailIntIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long EmailEventTemplateIntIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long EmailToTemplateIntIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string LastUpdatedByField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime LastUpdatedDtTmField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string MailToTemplateNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private byte[] TimestampField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ToOtherEmailAddressField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long ToUserIntIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ToUserNameField;
        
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
        public Melrilix.Galdalin.Portal.Services.PortalEmailNotificationService.EmailCheckStatus DefaultStatus {
            get {
                return this.DefaultStatusField;
            }
            set {
                if ((this.DefaultStatusField.Equals(value) != true)) {
                    this.DefaultStatusField = value;
                    this.RaisePropertyChanged("DefaultStatus");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte DisplayOrder {
            get {
                return this.DisplayOrderField;
            }
            set {
                if ((this.DisplayOrderField.Equals(value) != true)) {
                    this.DisplayOrderField = value;
                    this.RaisePropertyChanged("DisplayOrder");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public long EmailEventConfigurationDetailIntID {
            get {
                return this.EmailEventConfigurationDetailIntIDField;
            }
            set {
                if ((this.EmailEventConfigurationDetailIntIDField.Equals(value) != true)) {
                    this.EmailEventConfigurationDetailIntIDField = value;
                    this.RaisePropertyChanged("EmailEventConfigurationDetailIntID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long EmailEventConfigurationIntID {
            get {
                return this.EmailEventConfigurationIntIDField;
            }
            set {
                if ((this.EmailEventConfigurationIntIDField.Equals(value) != true)) {
                    this.EmailEventConfigurationIntIDField = value;
                    this.RaisePropertyChanged("EmailEventConfigurationIntID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long EmailEventTemplateDetailIntID {
            get {
                return this.EmailEventTemplateDetailIntIDField;
            }
            set {
                if ((this.EmailEventTemplateDetailIntIDField.Equals(value) != true)) {
                    this.EmailEventTemplateDetailIntIDField = value;
                    this.RaisePropertyChanged("EmailEventTemplateDetailIntID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long EmailEventTemplateIntID {
            get {
                return this.EmailEventTemplateIntIDField;
            }
            set {
                if ((this.EmailEventTemplateIntIDField.Equals(value) != true)) {
                    this.EmailEventTemplateIntIDField = value;
                    this.RaisePropertyChanged("EmailEventTemplateIntID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long EmailToTemplateIntID {
            get {
                return this.EmailToTemplateIntIDField;
            }
            set {
                if ((this.EmailToTemplateIntIDField.Equals(value) != true)) {
                    this.EmailToTemplateIntIDField = value;
                    this.RaisePropertyChanged("EmailToTemplateIntID");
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
        public string MailToTemplateName {
            get {
                return this.MailToTemplateNameField;
            }
            set {
                if ((object.ReferenceEquals(this.MailToTemplateNameField, value) != true)) {
                    this.MailToTemplateNameField = value;
                    this.RaisePropertyChanged("MailToTemplateName");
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
        public string ToOtherEmailAddress {
            get {
                return this.ToOtherEmailAddressField;
            }
            set {
                if ((object.ReferenceEquals(this.ToOtherEmailAddressField, value) != true)) {
                    this.ToOtherEmailAddressField = value;
                    this.RaisePropertyChanged("ToOtherEmailAddress");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long ToUserIntId {
            get {
                return this.ToUserIntIdField;
            }
            set {
                if ((this.ToUserIntIdField.Equals(value) != true)) {
                    this.ToUserIntIdField = value;
                    this.RaisePropertyChanged("ToUserIntId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ToUserName {
            get {
                return this.ToUserNameField;
            }
            set {
                if ((object.ReferenceEquals(this.ToUserNameField, value) != true)) {
                    this.ToUserNameField = value;
                    this.RaisePropertyChanged("ToUserName");
                }
            }
        }
    }
}
