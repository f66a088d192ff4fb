/*
 * Defines the data exchanged with a document service when files move in either direction. It has
 * contract classes for upload state, upload payload, download options and download results, plus
 * two message contracts that carry a raw stream together with header values. Each contract class
 * keeps its members in backing fields, and its setters call its own RaisePropertyChanged helper so
 * bound views refresh when a value changes. UploadFile also holds client-side state that is not
 * part of its contract: an open FileStream, duplicate-handling choices, and display text derived
 * from FileInfo. The two message contracts raise no notifications and are filled through their
 * constructors or public fields.
 */
namespace Melrilix.Galdalin.Portal.Services.PortalDocument {
    
    
    /// <summary>
    /// Tracks one file a user is uploading, for display and binding. Members marked DataMember form
    /// the contract sent to and from the service. The other fields live only on the client and
    /// reach views through PropertyChanged. FileSizeWithUnit, FileExtention and Name each
    /// dereference FileInfo without a check, so FileInfo must be set before any of them is read.
    /// DebuggerStepThrough makes the debugger step over this class's members.
    /// </summary>
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [global::System.Runtime.Serialization.DataContractAttribute(Name="UploadFile", Namespace="http://docservice.example/Portal/UploadFile")]
    [global::System.SerializableAttribute()]
    public class UploadFile : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        /// <summary>
        /// Holds contract members that this class does not define, so they survive a
        /// read-then-write round trip. NonSerialized keeps it out of the [Serializable] field
        /// snapshot.
        /// </summary>
        [global::System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        /// <summary>
        /// OptionalField lets [Serializable] deserialization succeed when the stored data lacks
        /// this field, leaving it at its default value. The same holds for every field marked this
        /// way below.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private Melrilix.Galdalin.Portal.Services.PortalDocument.MetadataList DuplicateFileListField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ErrorDescriptionField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private Melrilix.Galdalin.Portal.Services.PortalDocument.Metadata FileInfoField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool HasErrorField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool IsDuplicateField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private Melrilix.Galdalin.Portal.Services.PortalDocument.Metadata OverwriteOrAppendFileField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private Melrilix.Galdalin.Portal.Services.PortalDocument.FileUploadType UploadTypeField;
        
        /// <summary>
        /// The open local stream of the file being sent. FilePosition reads progress from it. It is
        /// not a contract member, so it never goes over the wire.
        /// </summary>
        private System.IO.FileStream _fileStream;
        
        /// <summary>
        /// Choices offered to the user when the upload matches an existing file. A BindingList lets
        /// list controls see items being added or removed, not only the whole list being replaced.
        /// </summary>
        private System.ComponentModel.BindingList<Melrilix.Galdalin.Portal.Services.PortalDocument.UploadOptions> _duplicateFileOptions;
        
        /// <summary>
        /// The duplicate-handling action chosen from DuplicateFileOptions. It is client-only and is
        /// not sent as part of the contract.
        /// </summary>
        private Melrilix.Galdalin.Portal.Services.PortalDocument.FileUploadActions _selectedDuplicateFileOption;
        
        private string _newFileNameWithOutExtension;
        
        /// <summary>
        /// Free-form status text for display. Its setter raises PropertyChanged on every
        /// assignment, even when the text is unchanged.
        /// </summary>
        private string _transferState;
        
        /// <summary>
        /// Client-side error text, kept separate from the contract's ErrorDescription. Its setter
        /// compares by string value.
        /// </summary>
        private string _errorMessage;
        
        /// <summary>
        /// Browsable(false) hides this plumbing member from property grids and designers. It is not
        /// a DataMember; the serializer fills it through IExtensibleDataObject.
        /// </summary>
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Melrilix.Galdalin.Portal.Services.PortalDocument.MetadataList DuplicateFileList {
            get {
                return this.DuplicateFileListField;
            }
            set {
                // Compares by reference. Assigning a different list instance with the same items
                // still raises DuplicateFileList, while reassigning the same instance raises
                // nothing.
                if ((object.ReferenceEquals(this.DuplicateFileListField, value) != true)) {
                    this.DuplicateFileListField = value;
                    this.RaisePropertyChanged("DuplicateFileList");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string ErrorDescription {
            get {
                return this.ErrorDescriptionField;
            }
            set {
                // For strings, ReferenceEquals means a separate string with equal text still
                // counts as a change and raises the event.
                if ((object.ReferenceEquals(this.ErrorDescriptionField, value) != true)) {
                    this.ErrorDescriptionField = value;
                    this.RaisePropertyChanged("ErrorDescription");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Melrilix.Galdalin.Portal.Services.PortalDocument.Metadata FileInfo {
            get {
                return this.FileInfoField;
            }
            set {
                if ((object.ReferenceEquals(this.FileInfoField, value) != true)) {
                    this.FileInfoField = value;
                    this.RaisePropertyChanged("FileInfo");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public bool HasError {
            get {
                return this.HasErrorField;
            }
            set {
                // A bool compares by value with Equals, so setting the flag to its current value
                // raises no event.
                if ((this.HasErrorField.Equals(value) != true)) {
                    this.HasErrorField = value;
                    this.RaisePropertyChanged("HasError");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsDuplicate {
            get {
                return this.IsDuplicateField;
            }
            set {
                if ((this.IsDuplicateField.Equals(value) != true)) {
                    this.IsDuplicateField = value;
                    this.RaisePropertyChanged("IsDuplicate");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Melrilix.Galdalin.Portal.Services.PortalDocument.Metadata OverwriteOrAppendFile {
            get {
                return this.OverwriteOrAppendFileField;
            }
            set {
                if ((object.ReferenceEquals(this.OverwriteOrAppendFileField, value) != true)) {
                    this.OverwriteOrAppendFileField = value;
                    this.RaisePropertyChanged("OverwriteOrAppendFile");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Melrilix.Galdalin.Portal.Services.PortalDocument.FileUploadType UploadType {
            get {
                return this.UploadTypeField;
            }
            set {
                // Enum values compare by value too: assigning the same upload type again is
                // silent.
                if ((this.UploadTypeField.Equals(value) != true)) {
                    this.UploadTypeField = value;
                    this.RaisePropertyChanged("UploadType");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        /// <summary>
        /// Copies the delegate to a local first. A handler that unsubscribes on another thread
        /// between the null check and the call then cannot cause a NullReferenceException. With no
        /// subscribers, nothing is raised.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
        
        /// <summary>
        /// Raises on every assignment without comparing. It also raises FileSizeWithUnit so bound
        /// size text is re-read, even though that text is computed from FileInfo.FileSize and not
        /// from the stream.
        /// </summary>
        public System.IO.FileStream FileStream {
            get {
                return this._fileStream;
            }
            set {
                this._fileStream = value;
                this.RaisePropertyChanged("FileStream");
                this.RaisePropertyChanged("FileSizeWithUnit");
            }
        }
        
        public System.ComponentModel.BindingList<Melrilix.Galdalin.Portal.Services.PortalDocument.UploadOptions> DuplicateFileOptions {
            get {
                return this._duplicateFileOptions;
            }
            // Replacing the list raises on every assignment. Changes inside the list are reported
            // by the BindingList itself, not by this class.
            set {
                this._duplicateFileOptions = value;
                this.RaisePropertyChanged("DuplicateFileOptions");
            }
        }
        
        public Melrilix.Galdalin.Portal.Services.PortalDocument.FileUploadActions SelectedDuplicateFileOption {
            get {
                return this._selectedDuplicateFileOption;
            }
            // Raises on every assignment, so re-selecting the same action still notifies views.
            set {
                this._selectedDuplicateFileOption = value;
                this.RaisePropertyChanged("SelectedDuplicateFileOption");
            }
        }
        
        public string NewFileNameWithOutExtension {
            get {
                return this._newFileNameWithOutExtension;
            }
            set {
                // String != compares text, so assigning equal text held in a different instance
                // raises nothing. This differs from the reference checks used by the contract
                // members.
                if ((value != this._newFileNameWithOutExtension)) {
                    this._newFileNameWithOutExtension = value;
                    this.RaisePropertyChanged("NewFileNameWithOutExtension");
                }
            }
        }
        
        /// <summary>
        /// Has no backing field and raises nothing by itself. Whoever advances the stream must call
        /// UpdateFilePosition so bound views re-read this value.
        /// </summary>
        public long FilePosition {
            get {
                // Returns 0 both when no stream is set and when the stream has already been
                // closed. A view that re-reads after the transfer therefore shows 0 instead of
                // failing.
                if ((this._fileStream != null)) {
                    try {
                        return this._fileStream.Position;
                    }
                    catch (global::System.ObjectDisposedException) {
                        return 0;
                    }
                }
                return 0;
            }
        }
        
        /// <summary>
        /// Raises only FilePosition. Call it after each read of the stream, since the stream gives
        /// no notice when its position moves.
        /// </summary>
        public void UpdateFilePosition() {
            this.RaisePropertyChanged("FilePosition");
        }
        
        public string TransferState {
            get {
                return this._transferState;
            }
            set {
                this._transferState = value;
                this.RaisePropertyChanged("TransferState");
            }
        }
        
        public string ErrorMessage {
            get {
                return this._errorMessage;
            }
            set {
                // Compares by string value, so assigning the same text again is silent.
                if ((this._errorMessage != value)) {
                    this._errorMessage = value;
                    this.RaisePropertyChanged("ErrorMessage");
                }
            }
        }
        
        /// <summary>
        /// Will return the size of the file in human readable format - e.g. KB or MB
        /// </summary>
        /// <returns>File size in human readable format</returns>
        public string FileSizeWithUnit {
            get {
                // Starts with the bytes unit. The checks below replace it only when the size
                // passes each threshold.
                string fileSizeWithUnit = " bytes";
                long fileSize = this.FileInfo.FileSize;
                // Uses integer division with a strict greater-than, so KB is chosen only from 2048
                // bytes up. Example: 1500 / 1024 = 1, which is not > 1, giving "1500 bytes". For
                // 3000, 3000 / 1024 = 2, giving "2 KB", with the remainder dropped.
                if (((fileSize / 1024) 
                            > 1)) {
                    fileSizeWithUnit = " KB";
                    fileSize = (fileSize / 1024);
                    // Repeats the step on the KB count. 1,500,000 bytes gives 1464 KB, then 1464 /
                    // 1024 = 1, so the result stays "1464 KB". 3,000,000 bytes gives 2929 KB, then
                    // 2, so the result is "2 MB". Values are truncated, never rounded, and no unit
                    // above MB exists, so larger files keep counting in MB.
                    if (((fileSize / 1024) 
                                > 1)) {
                        fileSizeWithUnit = " MB";
                        fileSize = (fileSize / 1024);
                    }
                }
                // Invariant culture with the default format gives plain digits without group
                // separators, whatever the user's locale.
                fileSizeWithUnit = (fileSize.ToString(global::System.Globalization.CultureInfo.InvariantCulture) + fileSizeWithUnit);
                return fileSizeWithUnit;
            }
        }

        public string FileExtention {
            get {
                // GetExtension returns only the last dotted segment, with its dot, and TrimStart
                // then removes the dot. "report.tar.gz" gives "gz", and a name without a dot gives
                // an empty string.
                return System.IO.Path.GetExtension(FileInfo.Name).TrimStart(new char[] { '.' });
            }
        }

        public string Name {
            // Drops any directory part and only the last extension. "docs/report.tar.gz" gives
            // "report.tar".
            get { return System.IO.Path.GetFileNameWithoutExtension(FileInfo.Name); }
        }
    }
    
    /// <summary>
    /// Carries one upload exchange with the service. Every public property except ExtensionData is
    /// a contract member. It adds file content, an upload action, a physical name and a
    /// multi-portal flag to the fields shared with UploadFile, but has none of UploadFile's
    /// client-only state.
    /// </summary>
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [global::System.Runtime.Serialization.DataContractAttribute(Name="UploadMetadata", Namespace="http://docservice.example/Portal/UploadFile")]
    [global::System.SerializableAttribute()]
    public class UploadMetadata : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [global::System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        /// <summary>
        /// Like every OptionalField here, it takes its default (0, false or null) when absent from
        /// [Serializable] data.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private int BytesReadField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool CopyFilesToMultiplePortalsField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private Melrilix.Galdalin.Portal.Services.PortalDocument.MetadataList DuplicateFileListField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ErrorDescriptionField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private byte[] FileContentField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private Melrilix.Galdalin.Portal.Services.PortalDocument.Metadata FileInfoField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool HasErrorField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool IsDuplicateField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private Melrilix.Galdalin.Portal.Services.PortalDocument.Metadata OverwriteOrAppendFileField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string PhysicalFileNameGuidField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private Melrilix.Galdalin.Portal.Services.PortalDocument.CurrentUploadAction UploadActionField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private Melrilix.Galdalin.Portal.Services.PortalDocument.FileUploadType UploadTypeField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int BytesRead {
            get {
                return this.BytesReadField;
            }
            set {
                // An int, so it holds values only up to int.MaxValue. The setter raises only when
                // the number actually changes.
                if ((this.BytesReadField.Equals(value) != true)) {
                    this.BytesReadField = value;
                    this.RaisePropertyChanged("BytesRead");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public bool CopyFilesToMultiplePortals {
            get {
                // Compared with Equals, so repeating the current flag value raises nothing.
                return this.CopyFilesToMultiplePortalsField;
            }
            set {
                if ((this.CopyFilesToMultiplePortalsField.Equals(value) != true)) {
                    this.CopyFilesToMultiplePortalsField = value;
                    this.RaisePropertyChanged("CopyFilesToMultiplePortals");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Melrilix.Galdalin.Portal.Services.PortalDocument.MetadataList DuplicateFileList {
            get {
                return this.DuplicateFileListField;
            }
            set {
                if ((object.ReferenceEquals(this.DuplicateFileListField, value) != true)) {
                    this.DuplicateFileListField = value;
                    this.RaisePropertyChanged("DuplicateFileList");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string ErrorDescription {
            get {
                return this.ErrorDescriptionField;
            }
            set {
                if ((object.ReferenceEquals(this.ErrorDescriptionField, value) != true)) {
                    this.ErrorDescriptionField = value;
                    this.RaisePropertyChanged("ErrorDescription");
                }
            }
        }

        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public byte[] FileContent {
            get {
                return this.FileContentField;
            }
            set {
                // Array != compares references. Any new array raises the event even if its bytes
                // are identical, and changing the existing array's bytes in place raises nothing.
                if ((this.FileContentField != value)) {
                    this.FileContentField = value;
                    this.RaisePropertyChanged("FileContent");
                }
            }
        }

        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Melrilix.Galdalin.Portal.Services.PortalDocument.Metadata FileInfo {
            get {
                return this.FileInfoField;
            }
            set {
                if ((object.ReferenceEquals(this.FileInfoField, value) != true)) {
                    this.FileInfoField = value;
                    this.RaisePropertyChanged("FileInfo");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsDuplicate {
            get {
                return this.IsDuplicateField;
            }
            set {
                if ((this.IsDuplicateField.Equals(value) != true)) {
                    this.IsDuplicateField = value;
                    this.RaisePropertyChanged("IsDuplicate");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Melrilix.Galdalin.Portal.Services.PortalDocument.Metadata OverwriteOrAppendFile {
            get {
                return this.OverwriteOrAppendFileField;
            }
            set {
                if ((object.ReferenceEquals(this.OverwriteOrAppendFileField, value) != true)) {
                    this.OverwriteOrAppendFileField = value;
                    this.RaisePropertyChanged("OverwriteOrAppendFile");
                }
            }
        }

        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string PhysicalFileNameGuid {
            get {
                return this.PhysicalFileNameGuidField;
            }
            set {
                // Reference comparison on strings, so an equal string from a different source
                // still raises PhysicalFileNameGuid.
                if ((object.ReferenceEquals(this.PhysicalFileNameGuidField, value) != true)) {
                    this.PhysicalFileNameGuidField = value;
                    this.RaisePropertyChanged("PhysicalFileNameGuid");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Melrilix.Galdalin.Portal.Services.PortalDocument.CurrentUploadAction UploadAction {
            get {
                return this.UploadActionField;
            }
            set {
                // Enum compared by value; only a different action raises UploadAction.
                if ((this.UploadActionField.Equals(value) != true)) {
                    this.UploadActionField = value;
                    this.RaisePropertyChanged("UploadAction");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Melrilix.Galdalin.Portal.Services.PortalDocument.FileUploadType UploadType {
            get {
                return this.UploadTypeField;
            }
            set {
                if ((this.UploadTypeField.Equals(value) != true)) {
                    this.UploadTypeField = value;
                    this.RaisePropertyChanged("UploadType");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        /// <summary>
        /// Same copy-then-invoke helper as in UploadFile, kept separately because each class
        /// declares its own PropertyChanged event.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    /// <summary>
    /// Options for a download request, held as four flags. Each flag is false when never set or
    /// when absent from the serialized data, so callers must set every flag they need explicitly.
    /// </summary>
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [global::System.Runtime.Serialization.DataContractAttribute(Name="FileDownloadData", Namespace="http://docservice.example/Portal/FileDownloadData")]
    [global::System.SerializableAttribute()]
    public class FileDownloadData : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [global::System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool CheckPermissionField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool DownloadUnApprovedVersionField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool UseFileNameForCompressionField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool WriteFileAuditField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public bool CheckPermission {
            get {
                return this.CheckPermissionField;
            }
            set {
                // Each flag setter raises only on a real change from its current value.
                if ((this.CheckPermissionField.Equals(value) != true)) {
                    this.CheckPermissionField = value;
                    this.RaisePropertyChanged("CheckPermission");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public bool DownloadUnApprovedVersion {
            get {
                return this.DownloadUnApprovedVersionField;
            }
            set {
                if ((this.DownloadUnApprovedVersionField.Equals(value) != true)) {
                    this.DownloadUnApprovedVersionField = value;
                    this.RaisePropertyChanged("DownloadUnApprovedVersion");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public bool UseFileNameForCompression {
            get {
                return this.UseFileNameForCompressionField;
            }
            set {
                if ((this.UseFileNameForCompressionField.Equals(value) != true)) {
                    this.UseFileNameForCompressionField = value;
                    this.RaisePropertyChanged("UseFileNameForCompression");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public bool WriteFileAudit {
            get {
                return this.WriteFileAuditField;
            }
            set {
                if ((this.WriteFileAuditField.Equals(value) != true)) {
                    this.WriteFileAuditField = value;
                    this.RaisePropertyChanged("WriteFileAudit");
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
    
    /// <summary>
    /// Holds the outcome of a download: a per-file result list, plus a flag and a path describing a
    /// combined zip file. HasZipFile and ZipFilePath are independent fields, so nothing here keeps
    /// them consistent.
    /// </summary>
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [global::System.Runtime.Serialization.DataContractAttribute(Name="FileDownloadResultInfo", Namespace="http://docservice.example/Portal/FileDownloadResultInfo")]
    [global::System.SerializableAttribute()]
    public class FileDownloadResultInfo : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [global::System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private Melrilix.Galdalin.Portal.Services.PortalDocument.FileDownloadResultList FileDownloadResultsField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool HasZipFileField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ZipFilePathField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Melrilix.Galdalin.Portal.Services.PortalDocument.FileDownloadResultList FileDownloadResults {
            get {
                return this.FileDownloadResultsField;
            }
            set {
                // Reference comparison: replacing the list with a new instance raises
                // FileDownloadResults even if its contents match.
                if ((object.ReferenceEquals(this.FileDownloadResultsField, value) != true)) {
                    this.FileDownloadResultsField = value;
                    this.RaisePropertyChanged("FileDownloadResults");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public bool HasZipFile {
            get {
                return this.HasZipFileField;
            }
            set {
                if ((this.HasZipFileField.Equals(value) != true)) {
                    this.HasZipFileField = value;
                    this.RaisePropertyChanged("HasZipFile");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string ZipFilePath {
            get {
                return this.ZipFilePathField;
            }
            set {
                // Reference check on strings, so a path with the same text built anew still raises
                // ZipFilePath.
                if ((object.ReferenceEquals(this.ZipFilePathField, value) != true)) {
                    this.ZipFilePathField = value;
                    this.RaisePropertyChanged("ZipFilePath");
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
    
    /// <summary>
    /// A message contract, not a data contract. CreateNewFile, FileName and UserIntID travel as
    /// SOAP headers, and SourceStream is the only body member. WCF requires that arrangement when a
    /// body carries a Stream, so the data can be sent in streamed mode. IsWrapped puts the body
    /// inside an element named ZipFileInfo.
    /// </summary>
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    [global::System.ServiceModel.MessageContractAttribute(WrapperName="ZipFileInfo", WrapperNamespace="http://docservice.example/Portal/IDocumentService", IsWrapped=true)]
    public class ZipFileInfo {
        
        /// <summary>
        /// Public fields with no notification or validation. Whatever is assigned is sent as-is in
        /// the header.
        /// </summary>
        [global::System.ServiceModel.MessageHeaderAttribute(Namespace="http://docservice.example/Portal/IDocumentService")]
        public bool CreateNewFile;
        
        [global::System.ServiceModel.MessageHeaderAttribute(Namespace="http://docservice.example/Portal/IDocumentService")]
        public string FileName;
        
        [global::System.ServiceModel.MessageHeaderAttribute(Namespace="http://docservice.example/Portal/IDocumentService")]
        public long UserIntID;
        
        /// <summary>
        /// Order=0 makes this the first and only body part. Adding a second body member would stop
        /// the stream from being sent as the whole body.
        /// </summary>
        [global::System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://docservice.example/Portal/IDocumentService", Order=0)]
        public System.IO.Stream SourceStream;
        
        /// <summary>
        /// The parameterless constructor lets WCF create the instance and then fill the fields
        /// while reading a message.
        /// </summary>
        public ZipFileInfo() {
        }
        
        /// <summary>
        /// Parameters share the field names, so each assignment needs this. to target the field and
        /// not the parameter itself.
        /// </summary>
        public ZipFileInfo(bool CreateNewFile, string FileName, long UserIntID, System.IO.Stream SourceStream) {
            this.CreateNewFile = CreateNewFile;
            this.FileName = FileName;
            this.UserIntID = UserIntID;
            this.SourceStream = SourceStream;
        }
    }
    
    /// <summary>
    /// Same shape as ZipFileInfo, with a single header, PhysicalName, naming the target alongside
    /// the stream in the body.
    /// </summary>
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    [global::System.ServiceModel.MessageContractAttribute(WrapperName="FileTransferInfo", WrapperNamespace="http://docservice.example/Portal/IDocumentService", IsWrapped=true)]
    public class FileTransferInfo {
        
        [global::System.ServiceModel.MessageHeaderAttribute(Namespace="http://docservice.example/Portal/IDocumentService")]
        public string PhysicalName;
        
        /// <summary>
        /// Again the sole body member, so the content can be streamed without being buffered as one
        /// array.
        /// </summary>
        [global::System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://docservice.example/Portal/IDocumentService", Order=0)]
        public System.IO.Stream SourceStream;
        
        /// <summary>
        /// Required for WCF to build the message object before assigning the fields.
        /// </summary>
        public FileTransferInfo() {
        }
        
        public FileTransferInfo(string PhysicalName, System.IO.Stream SourceStream) {
            this.PhysicalName = PhysicalName;
            this.SourceStream = SourceStream;
        }
    }
}
