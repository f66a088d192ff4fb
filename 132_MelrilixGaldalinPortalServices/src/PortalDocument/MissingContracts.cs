// Data contracts of the PortalDocument service that this part's proxies name but that were not in the tree;
// written in the form of the generated contracts beside them, with the members the callers use.
namespace Melrilix.Galdalin.Portal.Services.PortalDocument {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="EntityObject", Namespace="http://Galdalin.Net/Portal/EntityObject")]
    public partial class EntityObject : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {

        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }

        [System.Runtime.Serialization.OptionalField()]
        private EntityMode ModeField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public EntityMode Mode {
            get {
                return this.ModeField;
            }
            set {
                if ((object.Equals(this.ModeField, value) != true)) {
                    this.ModeField = value;
                    this.RaisePropertyChanged("Mode");
                }
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="AssureSignIntegration", Namespace="http://Galdalin.Net/Portal/AssureSignIntegration")]
    public partial class AssureSignIntegration : EntityObject {

        [System.Runtime.Serialization.OptionalField()]
        private long PortalIntIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public long PortalIntID {
            get {
                return this.PortalIntIDField;
            }
            set {
                if ((object.Equals(this.PortalIntIDField, value) != true)) {
                    this.PortalIntIDField = value;
                    this.RaisePropertyChanged("PortalIntID");
                }
            }
        }

        [System.Runtime.Serialization.OptionalField()]
        private System.Guid TokenGuidField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid TokenGuid {
            get {
                return this.TokenGuidField;
            }
            set {
                if ((object.Equals(this.TokenGuidField, value) != true)) {
                    this.TokenGuidField = value;
                    this.RaisePropertyChanged("TokenGuid");
                }
            }
        }

        [System.Runtime.Serialization.OptionalField()]
        private System.Guid UserGuidField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid UserGuid {
            get {
                return this.UserGuidField;
            }
            set {
                if ((object.Equals(this.UserGuidField, value) != true)) {
                    this.UserGuidField = value;
                    this.RaisePropertyChanged("UserGuid");
                }
            }
        }

    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="CheckinResult", Namespace="http://Galdalin.Net/Portal/CheckinResult")]
    public partial class CheckinResult : EntityObject {

    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="DefaultMetadata", Namespace="http://Galdalin.Net/Portal/DefaultMetadata")]
    public partial class DefaultMetadata : EntityObject {

    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="FileApprovalActionData", Namespace="http://Galdalin.Net/Portal/FileApprovalActionData")]
    public partial class FileApprovalActionData : EntityObject {

    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="FileAudit", Namespace="http://Galdalin.Net/Portal/FileAudit")]
    public partial class FileAudit : EntityObject {

    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="FileVersion", Namespace="http://Galdalin.Net/Portal/FileVersion")]
    public partial class FileVersion : EntityObject {

    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="PortalEmailEntity", Namespace="http://Galdalin.Net/Portal/PortalEmailEntity")]
    public partial class PortalEmailEntity : EntityObject {

    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
    public partial class SystemFaultContract : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {

        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="UploadCompressedDocumentResponse", Namespace="http://Galdalin.Net/Portal/UploadCompressedDocumentResponse")]
    public partial class UploadCompressedDocumentResponse : EntityObject {

    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="UploadDocumentToScanDirectoryResponse", Namespace="http://Galdalin.Net/Portal/UploadDocumentToScanDirectoryResponse")]
    public partial class UploadDocumentToScanDirectoryResponse : EntityObject {

    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="UploadInformation", Namespace="http://Galdalin.Net/Portal/UploadInformation")]
    public partial class UploadInformation : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {

        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }

        [System.Runtime.Serialization.OptionalField()]
        private UploadFileList UploadFileListField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public UploadFileList UploadFileList {
            get {
                return this.UploadFileListField;
            }
            set {
                if ((object.Equals(this.UploadFileListField, value) != true)) {
                    this.UploadFileListField = value;
                    this.RaisePropertyChanged("UploadFileList");
                }
            }
        }

        [System.Runtime.Serialization.OptionalField()]
        private CurrentUploadAction UploadActionField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public CurrentUploadAction UploadAction {
            get {
                return this.UploadActionField;
            }
            set {
                if ((object.Equals(this.UploadActionField, value) != true)) {
                    this.UploadActionField = value;
                    this.RaisePropertyChanged("UploadAction");
                }
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="UploadOptions", Namespace="http://Galdalin.Net/Portal/UploadOptions")]
    public partial class UploadOptions : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {

        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }

        [System.Runtime.Serialization.OptionalField()]
        private FileUploadActions UploadTypeField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public FileUploadActions UploadType {
            get {
                return this.UploadTypeField;
            }
            set {
                if ((object.Equals(this.UploadTypeField, value) != true)) {
                    this.UploadTypeField = value;
                    this.RaisePropertyChanged("UploadType");
                }
            }
        }

        [System.Runtime.Serialization.OptionalField()]
        private string UploadDescriptionField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string UploadDescription {
            get {
                return this.UploadDescriptionField;
            }
            set {
                if ((object.Equals(this.UploadDescriptionField, value) != true)) {
                    this.UploadDescriptionField = value;
                    this.RaisePropertyChanged("UploadDescription");
                }
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="UserAuditActivityReport", Namespace="http://Galdalin.Net/Portal/UserAuditActivityReport")]
    public partial class UserAuditActivityReport : EntityObject {

    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
    public partial class ValidationFault : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {

        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="FileAppType", Namespace="http://Galdalin.Net/Portal/FileAppType")]
    public partial class FileAppType : EntityObject {

    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="FileApprovalActionResult", Namespace="http://Galdalin.Net/Portal/FileApprovalActionResult")]
    public partial class FileApprovalActionResult : EntityObject {

    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="FileCopyDestination", Namespace="http://Galdalin.Net/Portal/FileCopyDestination")]
    public partial class FileCopyDestination : EntityObject {

    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="FileCount", Namespace="http://Galdalin.Net/Portal/FileCount")]
    public partial class FileCount : EntityObject {

    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="FileDownloadResult", Namespace="http://Galdalin.Net/Portal/FileDownloadResult")]
    public partial class FileDownloadResult : EntityObject {

    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="FileSearchResult", Namespace="http://Galdalin.Net/Portal/FileSearchResult")]
    public partial class FileSearchResult : EntityObject {

    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="LuFileAuditType", Namespace="http://Galdalin.Net/Portal/LuFileAuditType")]
    public partial class LuFileAuditType : EntityObject {

    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="PendingApprovalFile", Namespace="http://Galdalin.Net/Portal/PendingApprovalFile")]
    public partial class PendingApprovalFile : EntityObject {

    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="RecycleBin", Namespace="http://Galdalin.Net/Portal/RecycleBin")]
    public partial class RecycleBin : EntityObject {

    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="UploadedandCheckedInFile", Namespace="http://Galdalin.Net/Portal/UploadedandCheckedInFile")]
    public partial class UploadedandCheckedInFile : EntityObject {

    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="ValidationResult", Namespace="http://Galdalin.Net/Portal/ValidationResult")]
    public partial class ValidationResult : EntityObject {

    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="DeleteMode", Namespace="http://Galdalin.Net/Portal/DeleteMode")]
    public enum DeleteMode : int {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="FileUploadActions", Namespace="http://Galdalin.Net/Portal/FileUploadActions")]
    public enum FileUploadActions : short {

        [System.Runtime.Serialization.EnumMemberAttribute()]
        Cancel = 0,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        Ignore = 1,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        Rename = 2,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        Overwrite = 3,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        Append = 4,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        AppendExistingToNew = 5,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        DuplicateFileOverwrite = 6,

        // Upload as a new version of the stored file: 7, and of a different stored file: 8, numbers no other
        // member has (the tree never numbers them).
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CreateNewVersion = 7,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        NewVersionOfDifferentFile = 8,

        // Names the portal SDK (082) uses for the same actions; aliases, listed last.
        OverWrite = Overwrite,
        Appened = Append,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="FileAppTypeList", Namespace="http://Galdalin.Net/Portal/BaseList", ItemName="FileAppType")]
    public class FileAppTypeList : System.Collections.Generic.List<FileAppType> {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="FileApprovalActionResultList", Namespace="http://Galdalin.Net/Portal/BaseList", ItemName="FileApprovalActionResult")]
    public class FileApprovalActionResultList : System.Collections.Generic.List<FileApprovalActionResult> {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="FileAuditList", Namespace="http://Galdalin.Net/Portal/BaseList", ItemName="FileAudit")]
    public class FileAuditList : System.Collections.Generic.List<FileAudit> {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="FileCopyDestinationList", Namespace="http://Galdalin.Net/Portal/BaseList", ItemName="FileCopyDestination")]
    public class FileCopyDestinationList : System.Collections.Generic.List<FileCopyDestination> {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="FileCountList", Namespace="http://Galdalin.Net/Portal/BaseList", ItemName="FileCount")]
    public class FileCountList : System.Collections.Generic.List<FileCount> {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="FileDownloadResultList", Namespace="http://Galdalin.Net/Portal/BaseList", ItemName="FileDownloadResult")]
    public class FileDownloadResultList : System.Collections.Generic.List<FileDownloadResult> {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="FileSearchResultList", Namespace="http://Galdalin.Net/Portal/BaseList", ItemName="FileSearchResult")]
    public class FileSearchResultList : System.Collections.Generic.List<FileSearchResult> {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="LuFileAuditTypeList", Namespace="http://Galdalin.Net/Portal/BaseList", ItemName="LuFileAuditType")]
    public class LuFileAuditTypeList : System.Collections.Generic.List<LuFileAuditType> {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="MetadataList", Namespace="http://Galdalin.Net/Portal/BaseList", ItemName="Metadata")]
    public class MetadataList : System.Collections.Generic.List<Metadata> {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="PendingApprovalFileList", Namespace="http://Galdalin.Net/Portal/BaseList", ItemName="PendingApprovalFile")]
    public class PendingApprovalFileList : System.Collections.Generic.List<PendingApprovalFile> {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="RecycleBinList", Namespace="http://Galdalin.Net/Portal/BaseList", ItemName="RecycleBin")]
    public class RecycleBinList : System.Collections.Generic.List<RecycleBin> {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="UploadedandCheckedInFileList", Namespace="http://Galdalin.Net/Portal/BaseList", ItemName="UploadedandCheckedInFile")]
    public class UploadedandCheckedInFileList : System.Collections.Generic.List<UploadedandCheckedInFile> {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="ValidationResultList", Namespace="http://Galdalin.Net/Portal/BaseList", ItemName="ValidationResult")]
    public class ValidationResultList : System.Collections.Generic.List<ValidationResult> {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="longList", Namespace="http://Galdalin.Net/Portal/BaseList", ItemName="long")]
    public class longList : System.Collections.Generic.List<long> {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="UploadFileList", Namespace="http://Galdalin.Net/Portal/BaseList", ItemName="UploadFile")]
    public class UploadFileList : System.Collections.Generic.List<UploadFile> {
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetServiceHealth", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class GetServiceHealthRequest {

        public GetServiceHealthRequest() {
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetServiceHealthResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class GetServiceHealthResponse {

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public ServiceHealth GetServiceHealthResult;

        public GetServiceHealthResponse() {
        }

        public GetServiceHealthResponse(ServiceHealth GetServiceHealthResult) {
            this.GetServiceHealthResult = GetServiceHealthResult;
        }
    }

}
