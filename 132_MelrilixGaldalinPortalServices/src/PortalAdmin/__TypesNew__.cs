namespace Melrilix.Galdalin.Portal.Services.PortalAdmin {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="SFESendFile", Namespace="http://Galdalin.Net/Portal/SFESendFile")]
    public class SFESendFile : EntityObject {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int AccountIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string BodyField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CompanyNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ContactNumberField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CreatedByField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool DoNotSendFileAccessKeyField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string FileAccessKeyField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Guid FirmGUIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string FirmUserEmailIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.Guid> FirmUserGUIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string FirmUserNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string InternalUsedEmailIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool IsSystemGeneratedField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.ComponentModel.BindingList<SFEFileMetadata> MetadataListField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string NameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int NoOfDaysToExpireField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool NotificationOnDownloadFileField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool ReceivedPermissionToSendFileField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool SendCopyOfEmailField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Guid SimpleFileExchangeGUIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SubjectField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ToField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.ComponentModel.BindingList<SFERecipient> ToEmailIdsField;
        
        /// <remarks/>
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
        
        /// <remarks/>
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
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CompanyName {
            get {
                return this.CompanyNameField;
            }
            set {
                if ((object.ReferenceEquals(this.CompanyNameField, value) != true)) {
                    this.CompanyNameField = value;
                    this.RaisePropertyChanged("CompanyName");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ContactNumber {
            get {
                return this.ContactNumberField;
            }
            set {
                if ((object.ReferenceEquals(this.ContactNumberField, value) != true)) {
                    this.ContactNumberField = value;
                    this.RaisePropertyChanged("ContactNumber");
                }
            }
        }
        
        /// <remarks/>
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
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool DoNotSendFileAccessKey {
            get {
                return this.DoNotSendFileAccessKeyField;
            }
            set {
                if ((this.DoNotSendFileAccessKeyField.Equals(value) != true)) {
                    this.DoNotSendFileAccessKeyField = value;
                    this.RaisePropertyChanged("DoNotSendFileAccessKey");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string FileAccessKey {
            get {
                return this.FileAccessKeyField;
            }
            set {
                if ((object.ReferenceEquals(this.FileAccessKeyField, value) != true)) {
                    this.FileAccessKeyField = value;
                    this.RaisePropertyChanged("FileAccessKey");
                }
            }
        }
        
        /// <remarks/>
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
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string FirmUserEmailId {
            get {
                return this.FirmUserEmailIdField;
            }
            set {
                if ((object.ReferenceEquals(this.FirmUserEmailIdField, value) != true)) {
                    this.FirmUserEmailIdField = value;
                    this.RaisePropertyChanged("FirmUserEmailId");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.Guid> FirmUserGUID {
            get {
                return this.FirmUserGUIDField;
            }
            set {
                if ((this.FirmUserGUIDField.Equals(value) != true)) {
                    this.FirmUserGUIDField = value;
                    this.RaisePropertyChanged("FirmUserGUID");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string FirmUserName {
            get {
                return this.FirmUserNameField;
            }
            set {
                if ((object.ReferenceEquals(this.FirmUserNameField, value) != true)) {
                    this.FirmUserNameField = value;
                    this.RaisePropertyChanged("FirmUserName");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string InternalUsedEmailId {
            get {
                return this.InternalUsedEmailIdField;
            }
            set {
                if ((object.ReferenceEquals(this.InternalUsedEmailIdField, value) != true)) {
                    this.InternalUsedEmailIdField = value;
                    this.RaisePropertyChanged("InternalUsedEmailId");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsSystemGenerated {
            get {
                return this.IsSystemGeneratedField;
            }
            set {
                if ((this.IsSystemGeneratedField.Equals(value) != true)) {
                    this.IsSystemGeneratedField = value;
                    this.RaisePropertyChanged("IsSystemGenerated");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.ComponentModel.BindingList<SFEFileMetadata> MetadataList {
            get {
                return this.MetadataListField;
            }
            set {
                if ((object.ReferenceEquals(this.MetadataListField, value) != true)) {
                    this.MetadataListField = value;
                    this.RaisePropertyChanged("MetadataList");
                }
            }
        }
        
        /// <remarks/>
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
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int NoOfDaysToExpire {
            get {
                return this.NoOfDaysToExpireField;
            }
            set {
                if ((this.NoOfDaysToExpireField.Equals(value) != true)) {
                    this.NoOfDaysToExpireField = value;
                    this.RaisePropertyChanged("NoOfDaysToExpire");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool NotificationOnDownloadFile {
            get {
                return this.NotificationOnDownloadFileField;
            }
            set {
                if ((this.NotificationOnDownloadFileField.Equals(value) != true)) {
                    this.NotificationOnDownloadFileField = value;
                    this.RaisePropertyChanged("NotificationOnDownloadFile");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool ReceivedPermissionToSendFile {
            get {
                return this.ReceivedPermissionToSendFileField;
            }
            set {
                if ((this.ReceivedPermissionToSendFileField.Equals(value) != true)) {
                    this.ReceivedPermissionToSendFileField = value;
                    this.RaisePropertyChanged("ReceivedPermissionToSendFile");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool SendCopyOfEmail {
            get {
                return this.SendCopyOfEmailField;
            }
            set {
                if ((this.SendCopyOfEmailField.Equals(value) != true)) {
                    this.SendCopyOfEmailField = value;
                    this.RaisePropertyChanged("SendCopyOfEmail");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid SimpleFileExchangeGUID {
            get {
                return this.SimpleFileExchangeGUIDField;
            }
            set {
                if ((this.SimpleFileExchangeGUIDField.Equals(value) != true)) {
                    this.SimpleFileExchangeGUIDField = value;
                    this.RaisePropertyChanged("SimpleFileExchangeGUID");
                }
            }
        }
        
        /// <remarks/>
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
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string To {
            get {
                return this.ToField;
            }
            set {
                if ((object.ReferenceEquals(this.ToField, value) != true)) {
                    this.ToField = value;
                    this.RaisePropertyChanged("To");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.ComponentModel.BindingList<SFERecipient> ToEmailIds {
            get {
                return this.ToEmailIdsField;
            }
            set {
                if ((object.ReferenceEquals(this.ToEmailIdsField, value) != true)) {
                    this.ToEmailIdsField = value;
                    this.RaisePropertyChanged("ToEmailIds");
                }
            }
        }
    }
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="SFEFileMetadata", Namespace="http://Galdalin.Net/Portal/SFEFileDetails")]
    public class SFEFileMetadata : EntityObject {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int AccountIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ClientNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime CreatedDtTmeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CreatedDtTmeStringField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime ExpireDateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string FileAccessStateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Guid FileGUIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string FilePathField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long FileSizeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private FileSource FileSourceField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Guid FirmGUIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long FirmIntIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Guid FirmUserGUIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string FirmUserNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool IsDownloadedField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string IsEncryptedField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool IsExpiredWithinFiveDaysField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string NameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long SimpleFileExchangeDetailsIntIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Guid SimpleFileExchangeGUIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string TypeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string UniqueFileNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string UploadedByField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private FileStatus fileStatusField;
        
        /// <remarks/>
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
        
        /// <remarks/>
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
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime CreatedDtTme {
            get {
                return this.CreatedDtTmeField;
            }
            set {
                if ((this.CreatedDtTmeField.Equals(value) != true)) {
                    this.CreatedDtTmeField = value;
                    this.RaisePropertyChanged("CreatedDtTme");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CreatedDtTmeString {
            get {
                return this.CreatedDtTmeStringField;
            }
            set {
                if ((object.ReferenceEquals(this.CreatedDtTmeStringField, value) != true)) {
                    this.CreatedDtTmeStringField = value;
                    this.RaisePropertyChanged("CreatedDtTmeString");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime ExpireDate {
            get {
                return this.ExpireDateField;
            }
            set {
                if ((this.ExpireDateField.Equals(value) != true)) {
                    this.ExpireDateField = value;
                    this.RaisePropertyChanged("ExpireDate");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string FileAccessState {
            get {
                return this.FileAccessStateField;
            }
            set {
                if ((object.ReferenceEquals(this.FileAccessStateField, value) != true)) {
                    this.FileAccessStateField = value;
                    this.RaisePropertyChanged("FileAccessState");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid FileGUID {
            get {
                return this.FileGUIDField;
            }
            set {
                if ((this.FileGUIDField.Equals(value) != true)) {
                    this.FileGUIDField = value;
                    this.RaisePropertyChanged("FileGUID");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string FilePath {
            get {
                return this.FilePathField;
            }
            set {
                if ((object.ReferenceEquals(this.FilePathField, value) != true)) {
                    this.FilePathField = value;
                    this.RaisePropertyChanged("FilePath");
                }
            }
        }
        
        /// <remarks/>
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
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public FileSource FileSource {
            get {
                return this.FileSourceField;
            }
            set {
                if ((this.FileSourceField.Equals(value) != true)) {
                    this.FileSourceField = value;
                    this.RaisePropertyChanged("FileSource");
                }
            }
        }
        
        /// <remarks/>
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
        
        /// <remarks/>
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
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid FirmUserGUID {
            get {
                return this.FirmUserGUIDField;
            }
            set {
                if ((this.FirmUserGUIDField.Equals(value) != true)) {
                    this.FirmUserGUIDField = value;
                    this.RaisePropertyChanged("FirmUserGUID");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string FirmUserName {
            get {
                return this.FirmUserNameField;
            }
            set {
                if ((object.ReferenceEquals(this.FirmUserNameField, value) != true)) {
                    this.FirmUserNameField = value;
                    this.RaisePropertyChanged("FirmUserName");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsDownloaded {
            get {
                return this.IsDownloadedField;
            }
            set {
                if ((this.IsDownloadedField.Equals(value) != true)) {
                    this.IsDownloadedField = value;
                    this.RaisePropertyChanged("IsDownloaded");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string IsEncrypted {
            get {
                return this.IsEncryptedField;
            }
            set {
                if ((object.ReferenceEquals(this.IsEncryptedField, value) != true)) {
                    this.IsEncryptedField = value;
                    this.RaisePropertyChanged("IsEncrypted");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsExpiredWithinFiveDays {
            get {
                return this.IsExpiredWithinFiveDaysField;
            }
            set {
                if ((this.IsExpiredWithinFiveDaysField.Equals(value) != true)) {
                    this.IsExpiredWithinFiveDaysField = value;
                    this.RaisePropertyChanged("IsExpiredWithinFiveDays");
                }
            }
        }
        
        /// <remarks/>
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
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long SimpleFileExchangeDetailsIntID {
            get {
                return this.SimpleFileExchangeDetailsIntIDField;
            }
            set {
                if ((this.SimpleFileExchangeDetailsIntIDField.Equals(value) != true)) {
                    this.SimpleFileExchangeDetailsIntIDField = value;
                    this.RaisePropertyChanged("SimpleFileExchangeDetailsIntID");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid SimpleFileExchangeGUID {
            get {
                return this.SimpleFileExchangeGUIDField;
            }
            set {
                if ((this.SimpleFileExchangeGUIDField.Equals(value) != true)) {
                    this.SimpleFileExchangeGUIDField = value;
                    this.RaisePropertyChanged("SimpleFileExchangeGUID");
                }
            }
        }
        
        /// <remarks/>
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
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string UniqueFileName {
            get {
                return this.UniqueFileNameField;
            }
            set {
                if ((object.ReferenceEquals(this.UniqueFileNameField, value) != true)) {
                    this.UniqueFileNameField = value;
                    this.RaisePropertyChanged("UniqueFileName");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string UploadedBy {
            get {
                return this.UploadedByField;
            }
            set {
                if ((object.ReferenceEquals(this.UploadedByField, value) != true)) {
                    this.UploadedByField = value;
                    this.RaisePropertyChanged("UploadedBy");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public FileStatus fileStatus {
            get {
                return this.fileStatusField;
            }
            set {
                if ((this.fileStatusField.Equals(value) != true)) {
                    this.fileStatusField = value;
                    this.RaisePropertyChanged("fileStatus");
                }
            }
        }
    }
}
